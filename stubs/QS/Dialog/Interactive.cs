// Stand-in for the QS framework's dialog service contracts (no registry serves it).
namespace QS.Dialog
{
	public enum ImportanceLevel
	{
		Info,
		Warning,
		Error
	}

	public interface IInteractiveMessage
	{
		void ShowMessage(ImportanceLevel level, string message, string title = null);
	}

	public interface IInteractiveQuestion
	{
		bool Question(string message, string title = null);
	}

	public interface IInteractiveService : IInteractiveMessage, IInteractiveQuestion
	{
	}

	public interface IProgressBarDisplayable
	{
		void Start(double maxValue = 1, double minValue = 0, string text = null);
		void Add(double addValue = 1, string text = null);
		void Update(string text);
		void Close();
	}

	public interface IClipboardService
	{
	}
}
