/*
 * Edits the API tokens of the database shown by the parent dialog. It adds and removes items in
 * that entity's token collection, and the removal button is enabled only while a token is
 * selected.
 */
using System;
using QS.ViewModels;
using BRAVEBEX.Inside.Domain.Cloud;
using QS.DomainModel.Entity;
using Insider.ViewModels.Cloud;

namespace ClientManager.ViewModels.Cloud
{
	public class DatabaseTokensViewModel : ViewModelBase
	{
		readonly DatabaseViewModel databaseViewModel;

		public DatabaseTokensViewModel(DatabaseViewModel databaseViewModel)
		{
			this.databaseViewModel = databaseViewModel ?? throw new ArgumentNullException(nameof(databaseViewModel));
		}

		public Database Entity => databaseViewModel.Entity;

		public void CreateToken()
		{
			// Each token is a new random GUID in its default text form and is linked back to the
			// parent database.
			Entity.Tokens.Add(new ApiToken{
				Database = Entity,
				Token = Guid.NewGuid().ToString(),
			});
		}

		public void DeleteToken()
		{
			Entity.Tokens.Remove(SelectedToken);
		}

		public bool SensitiveRemoveToken => SelectedToken != null;

		ApiToken selectedToken;
		[PropertyChangedAlso (nameof(SensitiveRemoveToken))]
		public virtual ApiToken SelectedToken {
			get => selectedToken;
			set => SetField(ref selectedToken, value, () => SelectedToken);
		}
	}
}
