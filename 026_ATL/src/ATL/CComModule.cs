using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal partial struct CComModule
    {
    }
}
