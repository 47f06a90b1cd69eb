namespace Stetic
{
	internal static class BinContainer
	{
		/// <summary>
		/// Makes a Gtk.Bin request and allocate its child's size. QS views already do this
		/// themselves, so they are left alone.
		/// </summary>
		internal static void Attach(Gtk.Bin bin)
		{
			for(var type = bin.GetType(); type != null; type = type.BaseType)
				if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(QS.Views.ViewBase<>))
					return;
			bin.SizeRequested += (sender, args) => {
				if(bin.Child != null)
					args.Requisition = bin.Child.SizeRequest();
			};
			bin.SizeAllocated += (sender, args) => {
				if(bin.Child != null)
					bin.Child.SizeAllocate(args.Allocation);
			};
		}
	}
}
