using System;
using System.Runtime.InteropServices;

namespace Syritia.Utilities
{
    /// <summary>
    /// The COM structured storage (compound file) interface; its methods are not called here.
    /// </summary>
    [ComImport]
    [Guid("0000000b-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage
    {
    }

    /// <summary>
    /// The COM storage access mode flags.
    /// </summary>
    [Flags]
    public enum STGM
    {
        Read = 0x0,
        Write = 0x1,
        ReadWrite = 0x2,
        ShareExclusive = 0x10,
        ShareDenyWrite = 0x20,
        ShareDenyNone = 0x40
    }
}
