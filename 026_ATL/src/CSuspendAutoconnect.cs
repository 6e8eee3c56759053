using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal partial struct CSuspendAutoconnect
{
}
