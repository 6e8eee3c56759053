// FWUpdateAfterUpdateCtrl imports these namespaces and uses none of their types.
namespace Syritia.ST.CommonServices
{
}

namespace NORLAVAN.OSD.NetAPI.OSDAPI
{
}
