using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal partial struct NativePointerBox
    {
    }
}
