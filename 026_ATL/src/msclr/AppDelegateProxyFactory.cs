using System.Runtime.InteropServices;

namespace msclr
{
    namespace delegate_map
    {
        namespace @internal
        {
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal partial struct AppDelegateProxyFactory
            {
            }
        }
    }
}
