// Stand-in for the namespace QS.NotifyChange of the QS framework, which the program imports but uses no type of.
namespace QS.NotifyChange
{
	internal static class NamespaceHolder
	{
	}
}
