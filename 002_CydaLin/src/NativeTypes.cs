// Native types of this C++/CLI part that no file declares: the plainest declarations
// (their layout lives in the native half, which runs only inside the Windows host).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial struct CPwdMng
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
public partial struct enLineType
{
}
