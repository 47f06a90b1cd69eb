// Stand-in for the namespace QS.Utilities.Text of the QS framework, which the program imports but uses no type of.
namespace QS.Utilities.Text
{
	internal static class NamespaceHolder
	{
	}
}
