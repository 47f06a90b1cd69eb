// Stand-in for the namespace QS.Navigation.Services of the QS framework, which the program imports but uses no type of.
namespace QS.Navigation.Services
{
	internal static class NamespaceHolder
	{
	}
}
