// Stand-in for the QS framework's view-model command (no registry serves it).
using System;
using System.Windows.Input;

namespace QS.Bindings
{
	public class DelegateCommand : ICommand
	{
		readonly Action execute;
		readonly Func<bool> canExecute;

		public DelegateCommand(Action execute, Func<bool> canExecute = null)
		{
			this.execute = execute;
			this.canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter) => canExecute?.Invoke() ?? true;

		public void Execute()
		{
			if(CanExecute(null))
				execute();
		}

		void ICommand.Execute(object parameter) => Execute();

		public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
	}
}
