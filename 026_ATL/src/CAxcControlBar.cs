using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal partial struct CAxcControlBar
{
}
