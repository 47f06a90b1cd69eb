// SerialNumberView imports this namespace but uses no type of it.
namespace Insider.Tools.Serial
{
	internal static class NamespaceHolder
	{
	}
}
