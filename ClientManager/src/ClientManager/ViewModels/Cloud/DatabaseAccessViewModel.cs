/*
 * Manages which cloud users can reach a database, as a sub-view of the database dialog. It reads
 * and edits the parent entity's access list directly and has no save of its own. Users are picked
 * from a journal limited to the database's account and added without admin rights. The selected
 * row controls whether removal is allowed.
 */
using System;
using System.Linq;
using Insider.Journal.ViewModels.Cloud;
using QS.ViewModels;
using BRAVEBEX.Inside.Domain.Cloud;
using QS.Navigation;
using QS.Extensions.Observable.Collections.List;
using BRAVEBEX.Project.Journal;
using QS.DomainModel.Entity;
using Insider.ViewModels.Cloud;

namespace ClientManager.ViewModels.Cloud
{
	public class DatabaseAccessViewModel : ViewModelBase
	{
		readonly DatabaseViewModel databaseViewModel;
		private readonly INavigationManager navigation;


		public DatabaseAccessViewModel(DatabaseViewModel databaseViewModel, INavigationManager navigation)
		{
			this.databaseViewModel = databaseViewModel ?? throw new ArgumentNullException(nameof(databaseViewModel));
			this.navigation = navigation ?? throw new ArgumentNullException(nameof(navigation));
		}

		/// <summary>
		/// This is the same list object as the parent entity's, so changes here show in the parent
		/// dialog at once.
		/// </summary>
		public IObservableList<BaseAccess> AccessList => databaseViewModel.Entity.Accesses;

		public Database Entity => databaseViewModel.Entity;

		public void AddUser()
		{
			var dialogPage = navigation.OpenViewModel<CloudUserJournalViewModel>(databaseViewModel, OpenPageOptions.AsSlave);
			dialogPage.ViewModel.SelectionMode = JournalSelectionMode.Multiple;
			dialogPage.ViewModel.OnSelectResult += ViewModel_OnSelectResult;
			dialogPage.ViewModel.Filter.Account = Entity.Account;
		}

		void ViewModel_OnSelectResult(object sender, JournalSelectedEventArgs e)
		{
			// Users are loaded through the parent's unit of work, so the new accesses reference
			// entities from the session that will save them.
			var cloudUsers = databaseViewModel.UoW.GetById<CloudUser>(e.SelectedObjects.GetIds());

			foreach(var user in cloudUsers) {
				// A user who already has an access to this database is skipped, which avoids
				// duplicate rows when picking again.
				if(AccessList.Any(x => x.User.IsSame(user)))
					continue;
				AccessList.Add(new BaseAccess { 
					Database = Entity,
					IsAdmin = false,
					User = user 
				});
			}
		}

		public void RemoveUser()
		{
			AccessList.Remove(SelectedAccess);
		}

		/// <summary>
		/// Removal is enabled only while a row is selected. The attribute on SelectedAccess raises
		/// its change notice too.
		/// </summary>
		public bool SensitiveRemoveUser => SelectedAccess != null;

		BaseAccess selectedAccess;
		[PropertyChangedAlso(nameof(SensitiveRemoveUser))]
		public virtual BaseAccess SelectedAccess {
			get => selectedAccess;
			set => SetField(ref selectedAccess, value, () => SelectedAccess);
		}
	}
}
