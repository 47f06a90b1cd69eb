/*
 * Dialog that marks a batch of bug reports as done in a given version and can mail chosen
 * reporters. The constructor reads the reports once to list reporter addresses, each ticked by
 * default. Confirm reloads the reports in a new unit of work, sets status and version, commits and
 * closes. Only after that does it mail the addresses still ticked.
 */
using System;
using System.Linq;
using BRAVEBEX.Inside.Domain.Bug;
using QS.Bindings;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.ViewModels.Control;
using QS.ViewModels.Dialog;

namespace Insider.ViewModels.Bug
{
	public class MarkAsFixedViewModel : DialogViewModelBase
	{
		readonly int[] bugReportIds;
		readonly IUnitOfWorkFactory unitOfWorkFactory;

		public MarkAsFixedViewModel(int[] bugReportIds, IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(navigation)
		{
			this.bugReportIds = bugReportIds ?? throw new ArgumentNullException(nameof(bugReportIds));
			this.unitOfWorkFactory = unitOfWorkFactory ?? throw new ArgumentNullException(nameof(unitOfWorkFactory));
			Title = "Отметить как исправленные";
			// This unit of work only reads addresses and is disposed here; Confirm opens its own.
			using(var uow = unitOfWorkFactory.CreateWithoutRoot(Title))
				RecipientsViewModel = new ChoiceListViewModel(
					ReportersMail.Addresses(uow.GetById<BugReport>(bugReportIds)).Select(a => new ChoiceItem(a, a, true)));
			ConfirmCommand = new DelegateCommand(Confirm, () => !String.IsNullOrWhiteSpace(FixedInVersion));
			CancelCommand = new DelegateCommand(() => Close(false, CloseSource.Cancel));
		}

		string fixedInVersion;
		public string FixedInVersion {
			get => fixedInVersion;
			set {
				if(SetField(ref fixedInVersion, value, () => FixedInVersion))
					ConfirmCommand.RaiseCanExecuteChanged();
			}
		}

		string problemDescription;
		public string ProblemDescription {
			get => problemDescription;
			set => SetField(ref problemDescription, value, () => ProblemDescription);
		}

		public ChoiceListViewModel RecipientsViewModel { get; }
		/// <summary>
		/// False when none of the reports yields an address.
		/// </summary>
		public bool CanNotifyUsers => RecipientsViewModel.Items.Any();

		public DelegateCommand ConfirmCommand { get; }
		public DelegateCommand CancelCommand { get; }

		void Confirm()
		{
			using(var uow = unitOfWorkFactory.CreateWithoutRoot(Title)) {
				foreach(var report in uow.GetById<BugReport>(bugReportIds)) {
					report.Status = BugStatus.Done;
					report.FixedInVersion = FixedInVersion;
					uow.Save(report);
				}
				uow.Commit();
			}
			Close(false, CloseSource.Save);
			// Mail goes out after the commit, so a sending failure cannot undo the saved status.
			// Nothing is sent when no address is ticked.
			var recipients = RecipientsViewModel.Items.Where(x => x.Selected).Select(x => (string)x.Value).ToList();
			if(recipients.Any())
				ReportersMail.Send(recipients,
					$"Ошибка исправлена в версии {FixedInVersion}",
					$"Ошибка, о которой вы сообщали, исправлена в версии {FixedInVersion}.\n\n{ProblemDescription}");
		}
	}
}
