// TelemetrySummaryFilterView imports this namespace but uses no type of it.
namespace BRAVEBEX.Cloud.Client.ViewModels
{
	internal static class NamespaceHolder
	{
	}
}
