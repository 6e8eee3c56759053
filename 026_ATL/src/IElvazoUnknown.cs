using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal unsafe partial struct IElvazoUnknown
{
}
