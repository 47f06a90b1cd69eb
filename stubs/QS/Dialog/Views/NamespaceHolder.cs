// Stand-in for the namespace QS.Dialog.Views of the QS framework, which the program imports but uses no type of.
namespace QS.Dialog.Views
{
	internal static class NamespaceHolder
	{
	}
}
