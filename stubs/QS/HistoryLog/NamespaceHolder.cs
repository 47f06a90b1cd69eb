// Stand-in for the namespace QS.HistoryLog of the QS framework, which the program imports but uses no type of.
namespace QS.HistoryLog
{
	internal static class NamespaceHolder
	{
	}
}
