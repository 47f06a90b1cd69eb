/*
 * Edits a bug report through an entity dialog. Most report data (product, edition, version, stack
 * trace, reporter emails, counts and dates) is exposed read-only straight from the entity. Only
 * the messages, status and comments can be changed, and they write through to the entity.
 */
using System;
using QS.DomainModel.UoW;
using BRAVEBEX.Inside.Domain.Bug;
using QS.Navigation;
using BRAVEBEX.Project.Domain;
using QS.Validation;
using QS.ViewModels.Dialog;
using System.Collections.Generic;
using BRAVEBEX.Inside.Domain.Production;

namespace ClientManager.ViewModels.Bug
{
	public class BugReportViewModel : EntityDialogViewModelBase<BugReport>
	{
		public BugReportViewModel(
			IEntityUoWBuilder uowBuilder,
			IUnitOfWorkFactory unitOfWorkFactory,
			INavigationManager navigation,
			IValidator validator = null
		) : base(uowBuilder, unitOfWorkFactory, navigation, validator)
		{
		}

		public virtual int ReportId => Entity.Id;

		public virtual DateTime Created => Entity.Created;

		public virtual Product Product => Entity.Product;

		public virtual string Edition => Entity.Edition;

		public virtual string VersionString => Entity.VersionString;

		public virtual string StackTrace => Entity.StackTrace;

		public virtual string ReportersEmails => Entity.ReportersEmails;

		public virtual string Description => Entity.Description;

		public virtual int Count => Entity.Count;

		public virtual DateTime LastUpdate => Entity.LastUpdate;

		/// <summary>
		/// Exposes the entity's Title under another name, which keeps the bound property's name
		/// apart from any title the dialog base may have.
		/// </summary>
		public virtual string ReportTitle => Entity.Title;

		/// <summary>
		/// The setter replaces the whole list on the entity rather than editing it in place.
		/// </summary>
		public virtual IList<BugReportMessage> Messages { 
			get => Entity.Messages;
			set => Entity.Messages = value;
		}

		/// <summary>
		/// Status and Comments are the only scalar fields the dialog can edit, and they write
		/// through to the entity.
		/// </summary>
		public virtual BugStatus Status { 
			get => Entity.Status;
			set => Entity.Status = value;
		}

		public virtual string Comments { 
			get => Entity.Comments;
			set => Entity.Comments = value;
		}
	}
}
