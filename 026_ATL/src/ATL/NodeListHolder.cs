using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal partial struct NodeListHolder
    {
    }
}
