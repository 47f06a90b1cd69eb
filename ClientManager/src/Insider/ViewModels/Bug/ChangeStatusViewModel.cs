/*
 * Dialog that sets one status, and can append a comment, on a batch of bug reports given by id.
 * Confirm stays disabled until a status is chosen. It then loads the reports in a fresh unit of
 * work, saves each one, commits once and closes the dialog.
 */
using System;
using BRAVEBEX.Inside.Domain.Bug;
using QS.Bindings;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.ViewModels.Dialog;

namespace Insider.ViewModels.Bug
{
	public class ChangeStatusViewModel : DialogViewModelBase
	{
		readonly int[] bugReportIds;
		readonly IUnitOfWorkFactory unitOfWorkFactory;

		public ChangeStatusViewModel(int[] bugReportIds, IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(navigation)
		{
			this.bugReportIds = bugReportIds ?? throw new ArgumentNullException(nameof(bugReportIds));
			this.unitOfWorkFactory = unitOfWorkFactory ?? throw new ArgumentNullException(nameof(unitOfWorkFactory));
			Title = "Изменение статуса";
			ConfirmCommand = new DelegateCommand(Confirm, () => Status != null);
			CancelCommand = new DelegateCommand(() => Close(false, CloseSource.Cancel));
		}

		public int BugCount => bugReportIds.Length;

		BugStatus? status;
		public BugStatus? Status {
			get => status;
			set {
				// Raising this only on a real change is what re-enables Confirm once Status stops
				// being null.
				if(SetField(ref status, value, () => Status))
					ConfirmCommand.RaiseCanExecuteChanged();
			}
		}

		string comment;
		public string Comment {
			get => comment;
			set => SetField(ref comment, value, () => Comment);
		}

		public DelegateCommand ConfirmCommand { get; }
		public DelegateCommand CancelCommand { get; }

		void Confirm()
		{
			using(var uow = unitOfWorkFactory.CreateWithoutRoot(Title)) {
				foreach(var report in uow.GetById<BugReport>(bugReportIds)) {
					report.Status = Status.Value;
					// A blank comment leaves Comments untouched. Otherwise the comment becomes the
					// whole text, or goes on a new line after the existing text.
					if(!String.IsNullOrWhiteSpace(Comment))
						report.Comments = String.IsNullOrEmpty(report.Comments) ? Comment : report.Comments + Environment.NewLine + Comment;
					uow.Save(report);
				}
				uow.Commit();
			}
			Close(false, CloseSource.Save);
		}
	}
}
