using System.Drawing;
using System.Windows.Forms;

namespace Syritia.Utilities
{
    /// <summary>
    /// The utility service of the framework: CRC-32, special folders, UI language, window and
    /// process helpers, the simulation and the device tool access.
    /// </summary>
    public interface IUtility
    {
        IEasySim Simulation { get; }

        string CurrentUICulture { get; set; }

        uint ActualCrc32 { get; }

        IWin32Window ProcessMainWindow { get; }

        ITsFlashAccess TsFlashAccess { get; }

        void CloseUIProcess(int processId);

        void BringApplicationToFront();

        void NewCrc32(uint startValue);

        void CalculateCrc32FromAsciiString(string data, uint length);

        void CalculateCrc32FromUnicodeString(string data);

        void CalculateCrc32FromInt(int data);

        void CalculateCrc32FromUInt(uint data);

        void CalculateCrc32FromUShort(ushort data);

        void CalculateCrc32FromBytes(byte[] data);

        string GetSpecialPath(DataPath path);

        Icon GetIconUIAdaption(int resourceId, int iconWidth, int iconHeight);
    }
}
