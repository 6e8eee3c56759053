using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal partial struct LibraryManagerHandle
{
}
