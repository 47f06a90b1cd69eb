/*
 * Loads changes.txt from the application's base directory as the dialog text, or a not-found
 * message naming the path when the file is absent.
 */
using System;
using System.IO;
using QS.Navigation;
using QS.ViewModels.Dialog;

namespace BRAVEBEX.Project.Versioning.ViewModels
{
	public class ChangeLogViewModel : DialogViewModelBase
	{
		public ChangeLogViewModel(INavigationManager navigation) : base(navigation)
		{
			Title = "История версий";
			var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "changes.txt");
			Text = File.Exists(path) ? File.ReadAllText(path) : "Файл истории версий не найден: " + path;
		}

		public string Text { get; }
	}
}
