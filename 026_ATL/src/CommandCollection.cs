using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal partial struct CommandCollection
{
}
