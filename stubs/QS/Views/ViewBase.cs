// Stand-in for the QS framework's GTK view bases (no registry serves it).
using System.Reflection;
using QS.DomainModel.Entity;
using QS.Navigation;
using QS.ViewModels;
using QS.ViewModels.Dialog;

namespace QS.Views
{
	public abstract class ViewBase<TViewModel> : Gtk.Bin where TViewModel : ViewModelBase
	{
		public TViewModel ViewModel { get; }

		protected ViewBase(TViewModel viewModel)
		{
			ViewModel = viewModel;
		}

		protected override void OnSizeRequested(ref Gtk.Requisition requisition)
		{
			if(Child != null)
				requisition = Child.SizeRequest();
		}

		protected override void OnSizeAllocated(Gdk.Rectangle allocation)
		{
			base.OnSizeAllocated(allocation);
			if(Child != null)
				Child.SizeAllocate(allocation);
		}
	}
}

namespace QS.Views.Dialog
{
	public abstract class DialogViewBase<TViewModel> : ViewBase<TViewModel> where TViewModel : DialogViewModelBase
	{
		protected DialogViewBase(TViewModel viewModel) : base(viewModel)
		{
		}
	}

	public abstract class EntityDialogViewBase<TViewModel, TEntity> : DialogViewBase<TViewModel>
		where TViewModel : EntityDialogViewModelBase<TEntity>
		where TEntity : class, IDomainObject, new()
	{
		public TEntity Entity => ViewModel.Entity;

		protected EntityDialogViewBase(TViewModel viewModel) : base(viewModel)
		{
		}

		protected void CommonButtonSubscription()
		{
			if(FindButton("buttonSave") is Gtk.Button save)
				save.Clicked += (sender, e) => ViewModel.SaveAndClose();
			if(FindButton("buttonCancel") is Gtk.Button cancel)
				cancel.Clicked += (sender, e) => ViewModel.Close(true, CloseSource.Cancel);
		}

		object FindButton(string name)
			=> GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(this);
	}
}
