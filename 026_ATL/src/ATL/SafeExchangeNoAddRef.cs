using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal partial struct SafeExchangeNoAddRef
    {
    }
}
