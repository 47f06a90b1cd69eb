// Stand-in for the namespace QS.Services of the QS framework, which the program imports but uses no type of.
namespace QS.Services
{
	internal static class NamespaceHolder
	{
	}
}
