// Stand-in for the namespace QS.Bindings of the QS framework, which the program imports but uses no type of.
namespace QS.Bindings
{
	internal static class NamespaceHolder
	{
	}
}
