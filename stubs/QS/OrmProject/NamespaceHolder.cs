// Stand-in for the namespace QSOrmProject of the QS framework, which the program imports but uses no type of.
namespace QSOrmProject
{
	internal static class NamespaceHolder
	{
	}
}
