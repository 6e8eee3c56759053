using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal partial struct tagMSG
{
}
