// ErrorStateDialog imports this namespace and uses none of its types.
namespace Syritia.ST.CommonServices.ReportApplication
{
}
