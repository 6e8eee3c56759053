// Native types of this part whose members the code names (fields it reads by name); the rest are in
// NativeTypes.cs. The editor window's types live in GE_WRAPPER, where the code also names them bare.
// Their layout lives in the native half, which runs only inside the Windows host.
global using GE_WRAPPER;
using System.Runtime.InteropServices;

namespace GE_WRAPPER
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal unsafe partial struct GeWindow
    {
        internal void* vdde_window;
        internal int hwndView;
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GeDocument
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GeGraficData
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GeIndexManager
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal partial struct GeSplitter
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal unsafe partial struct CGeWrapper
{
    internal void* vdde_window;
}
