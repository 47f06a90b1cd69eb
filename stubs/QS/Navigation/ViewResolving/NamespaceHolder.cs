// Stand-in for the namespace QS.Navigation.ViewResolving of the QS framework, which the program imports but uses no type of.
namespace QS.Navigation.ViewResolving
{
	internal static class NamespaceHolder
	{
	}
}
