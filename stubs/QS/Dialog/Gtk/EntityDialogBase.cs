// Stand-in for the QS framework's old-style dialog tabs (no registry serves it).
using System;
using System.Reflection;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using QS.Tdi;

namespace QS.Dialog.Gtk
{
	public abstract class TdiTabBase : global::Gtk.Bin, ITdiTab
	{
		/// <summary>Set by AutofacTdiPageFactory from the page's scope before the tab is built.</summary>
		public static IUnitOfWorkFactory UnitOfWorkFactory { get; set; }

		string tabName;
		public string TabName {
			get => tabName;
			set {
				if(tabName == value)
					return;
				tabName = value;
				TabNameChanged?.Invoke(this, new TdiTabNameChangedEventArgs(value));
			}
		}

		public event EventHandler<TdiTabNameChangedEventArgs> TabNameChanged;
		public event EventHandler CloseTab;
		public virtual bool CompareHashName(string hashName) => false;

		protected void OnCloseTab() => CloseTab?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>An old-style entity dialog. Setting UoWGeneric (after Build) names the tab and wires its buttonSave/buttonCancel if it has them.</summary>
	public abstract class EntityDialogBase<TEntity> : TdiTabBase, ITdiDialog
		where TEntity : class, IDomainObject, new()
	{
		IUnitOfWorkGeneric<TEntity> uowGeneric;

		public IUnitOfWorkGeneric<TEntity> UoWGeneric {
			get => uowGeneric;
			set {
				uowGeneric = value;
				TabName = value.IsNew ? "Новый: " + DomainHelper.GetSubjectNames(typeof(TEntity))?.Nominative : DomainHelper.GetTitle(Entity);
				WireButtons();
			}
		}

		public TEntity Entity => UoWGeneric.Root;
		public bool HasChanges => UoWGeneric != null && UoWGeneric.HasChanges;

		public abstract bool Save();

		public override bool CompareHashName(string hashName) => hashName == GetType().FullName + "#" + Entity.Id;

		void WireButtons()
		{
			if(FindButton("buttonSave") is global::Gtk.Button buttonSave)
				buttonSave.Clicked += (sender, e) => {
					if(Save())
						OnCloseTab();
				};
			if(FindButton("buttonCancel") is global::Gtk.Button buttonCancel)
				buttonCancel.Clicked += (sender, e) => OnCloseTab();
		}

		object FindButton(string name)
			=> GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(this);

		protected override void OnDestroyed()
		{
			uowGeneric?.Dispose();
			base.OnDestroyed();
		}
	}
}
