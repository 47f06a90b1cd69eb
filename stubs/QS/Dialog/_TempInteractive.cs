// TEMPORARY until h-qsgui lands: stand-in for the QS framework's interactive questions.
namespace QS.Dialog
{
	public interface IInteractiveQuestion
	{
		bool Question(string message, string title = null);
	}
}
