using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 216)]
internal partial struct ElvazoShortcutDlg
{
}
