// Native types of this part whose members the code names (nested enums); the rest are in
// NativeTypes.cs. Their layout lives in the native half, which runs only inside the Windows host.
namespace Gdiplus
{
    internal enum Status
    {
        Ok,
    }
}
