// Stand-in for the QS framework's view resolving for GTK (no registry serves it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using QS.ViewModels;

namespace QS.Views.Resolve
{
	public interface IGtkViewResolver
	{
		global::Gtk.Widget Resolve(ViewModelBase viewModel);
	}

	public interface IGtkViewFactory
	{
		global::Gtk.Widget Create(Type viewType, ViewModelBase viewModel);
	}

	/// <summary>Builds a view through its largest constructor: the view model goes to the parameter it fits, the others come from Autofac.</summary>
	public class GtkViewFactory : IGtkViewFactory
	{
		readonly ILifetimeScope scope;

		public GtkViewFactory(ILifetimeScope scope)
		{
			this.scope = scope;
		}

		public global::Gtk.Widget Create(Type viewType, ViewModelBase viewModel)
		{
			var ctor = viewType.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
			var args = ctor.GetParameters()
				.Select(p => p.ParameterType.IsInstanceOfType(viewModel) ? viewModel : scope.Resolve(p.ParameterType))
				.ToArray();
			return (global::Gtk.Widget)ctor.Invoke(args);
		}
	}

	/// <summary>Finds X.Views.Y.ZView for X.ViewModels.Y.ZViewModel in the assemblies of the given types.</summary>
	public class ClassNamesBaseGtkViewResolver : IGtkViewResolver
	{
		readonly IGtkViewFactory viewFactory;
		readonly Assembly[] assemblies;

		public ClassNamesBaseGtkViewResolver(IGtkViewFactory viewFactory, params Type[] typesFromViewAssemblies)
		{
			this.viewFactory = viewFactory;
			assemblies = typesFromViewAssemblies.Select(t => t.Assembly).Distinct().ToArray();
		}

		public global::Gtk.Widget Resolve(ViewModelBase viewModel)
		{
			var viewName = ViewName(viewModel.GetType().FullName);
			var viewType = assemblies.Select(a => a.GetType(viewName)).FirstOrDefault(t => t != null)
				?? throw new InvalidOperationException($"Не найдено представление {viewName} для {viewModel.GetType().FullName}");
			return viewFactory.Create(viewType, viewModel);
		}

		static string ViewName(string viewModelName)
		{
			var parts = viewModelName.Split('.').Select(p => p == "ViewModels" ? "Views" : p).ToArray();
			var last = parts.Length - 1;
			if(parts[last].EndsWith("ViewModel"))
				parts[last] = parts[last].Substring(0, parts[last].Length - "Model".Length);
			return string.Join(".", parts);
		}
	}

	/// <summary>Views registered for a view-model type (or interface); any other view model goes to the next resolver.</summary>
	public class RegisteredGtkViewResolver : IGtkViewResolver
	{
		readonly IGtkViewFactory viewFactory;
		readonly IGtkViewResolver next;
		readonly List<KeyValuePair<Type, Type>> views = new List<KeyValuePair<Type, Type>>();

		public RegisteredGtkViewResolver(IGtkViewFactory viewFactory, IGtkViewResolver next)
		{
			this.viewFactory = viewFactory;
			this.next = next;
		}

		public RegisteredGtkViewResolver RegisterView<TViewModel, TView>() where TView : global::Gtk.Widget
		{
			views.Add(new KeyValuePair<Type, Type>(typeof(TViewModel), typeof(TView)));
			return this;
		}

		public global::Gtk.Widget Resolve(ViewModelBase viewModel)
		{
			var viewType = views.FirstOrDefault(x => x.Key.IsInstanceOfType(viewModel)).Value;
			return viewType != null ? viewFactory.Create(viewType, viewModel) : next.Resolve(viewModel);
		}
	}
}
