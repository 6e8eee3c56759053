using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 3364)]
internal partial struct CMainFrame
{
}
