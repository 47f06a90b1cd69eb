// Stand-in for the Gamma binding core (widget.Binding).
// Two-way: a widget implements INotifyPropertyChanged and raises the bound member path as written after "w." (e.g. "Text", "Buffer.Text"); the binding then writes that value back to the source.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Gamma.Binding
{
	public interface IValueConverter
	{
		object Convert(object value, Type targetType);
		object ConvertBack(object value, Type targetType);
	}

	public class BindingController<TWidget> where TWidget : class
	{
		readonly TWidget widget;
		readonly List<BindingItem> items = new List<BindingItem>();
		readonly List<object> sources = new List<object>();
		bool updatingWidget;

		public BindingController(TWidget widget)
		{
			this.widget = widget;
			if(widget is INotifyPropertyChanged notify)
				notify.PropertyChanged += OnWidgetChanged;
		}

		public BindingSource<TWidget, TSource> AddSource<TSource>(TSource source) where TSource : class
		{
			return new BindingSource<TWidget, TSource>(this, source);
		}

		public BindingController<TWidget> AddBinding<TSource, TSourceValue, TWidgetValue>(TSource source, Expression<Func<TSource, TSourceValue>> sourceProperty,
			Expression<Func<TWidget, TWidgetValue>> widgetProperty, IValueConverter converter = null) where TSource : class
		{
			Add(new BindingItem { Source = source, SourcePath = new MemberPath(sourceProperty), WidgetPath = new MemberPath(widgetProperty), Converter = converter });
			return this;
		}

		public BindingController<TWidget> AddFuncBinding<TSource, TValue, TWidgetValue>(TSource source, Func<TSource, TValue> func,
			Expression<Func<TWidget, TWidgetValue>> widgetProperty) where TSource : class
		{
			Add(new BindingItem { Source = source, Func = s => func((TSource)s), WidgetPath = new MemberPath(widgetProperty) });
			return this;
		}

		public void InitializeFromSource()
		{
			foreach(var item in items)
				UpdateWidget(item);
		}

		void Add(BindingItem item)
		{
			items.Add(item);
			var source = item.Source;
			if(source is INotifyPropertyChanged notify && !sources.Any(s => ReferenceEquals(s, source))) {
				sources.Add(source);
				notify.PropertyChanged += (sender, e) => OnSourceChanged(source, e.PropertyName);
			}
		}

		void OnSourceChanged(object source, string name)
		{
			foreach(var item in items.Where(i => ReferenceEquals(i.Source, source) && !i.WritingSource).ToList())
				if(item.Func != null || string.IsNullOrEmpty(name) || name == item.SourcePath.Name)
					UpdateWidget(item);
		}

		void UpdateWidget(BindingItem item)
		{
			var value = item.Func != null ? item.Func(item.Source) : item.SourcePath.Get(item.Source);
			value = item.Converter != null ? item.Converter.Convert(value, item.WidgetPath.Type) : ValueConvert.ChangeType(value, item.WidgetPath.Type);
			if(value == null && item.WidgetPath.Type == typeof(string))
				value = "";
			updatingWidget = true;
			try {
				item.WidgetPath.Set(widget, value);
			} finally {
				updatingWidget = false;
			}
		}

		void OnWidgetChanged(object sender, PropertyChangedEventArgs e)
		{
			if(updatingWidget)
				return;
			foreach(var item in items.Where(i => i.SourcePath != null && i.SourcePath.CanWrite && i.WidgetPath.Name == e.PropertyName)) {
				var value = item.WidgetPath.Get(widget);
				value = item.Converter != null ? item.Converter.ConvertBack(value, item.SourcePath.Type) : ValueConvert.ChangeType(value, item.SourcePath.Type);
				item.WritingSource = true;
				try {
					item.SourcePath.Set(item.Source, value);
				} finally {
					item.WritingSource = false;
				}
			}
		}

		class BindingItem
		{
			public object Source;
			public MemberPath SourcePath;
			public Func<object, object> Func;
			public MemberPath WidgetPath;
			public IValueConverter Converter;
			public bool WritingSource;
		}
	}

	public class BindingSource<TWidget, TSource> where TWidget : class where TSource : class
	{
		readonly BindingController<TWidget> controller;
		readonly TSource source;

		internal BindingSource(BindingController<TWidget> controller, TSource source)
		{
			this.controller = controller;
			this.source = source;
		}

		public BindingSource<TWidget, TSource> AddBinding<TSourceValue, TWidgetValue>(Expression<Func<TSource, TSourceValue>> sourceProperty,
			Expression<Func<TWidget, TWidgetValue>> widgetProperty, IValueConverter converter = null)
		{
			controller.AddBinding(source, sourceProperty, widgetProperty, converter);
			return this;
		}

		public void InitializeFromSource() => controller.InitializeFromSource();
	}

	internal class MemberPath
	{
		public readonly string Name;
		public readonly Type Type;
		readonly Func<object, object> get;
		readonly Func<object, object> getOwner;
		readonly MemberInfo member;

		public MemberPath(LambdaExpression lambda)
		{
			var body = lambda.Body;
			while(body.NodeType == ExpressionType.Convert)
				body = ((UnaryExpression)body).Operand;
			Type = body.Type;
			get = Compile(lambda, body);
			var names = new List<string>();
			for(var e = body as MemberExpression; e != null; e = e.Expression as MemberExpression)
				names.Insert(0, e.Member.Name);
			Name = string.Join(".", names);
			if(body is MemberExpression m && (m.Member is FieldInfo || ((PropertyInfo)m.Member).CanWrite)) {
				member = m.Member;
				getOwner = Compile(lambda, m.Expression);
			}
		}

		public bool CanWrite => member != null;

		public object Get(object target) => get(target);

		public void Set(object target, object value)
		{
			var owner = getOwner(target);
			if(member is PropertyInfo property)
				property.SetValue(owner, value);
			else
				((FieldInfo)member).SetValue(owner, value);
		}

		static Func<object, object> Compile(LambdaExpression lambda, Expression body)
		{
			var target = Expression.Parameter(typeof(object));
			var call = Expression.Invoke(Expression.Lambda(body, lambda.Parameters), Expression.Convert(target, lambda.Parameters[0].Type));
			return Expression.Lambda<Func<object, object>>(Expression.Convert(call, typeof(object)), target).Compile();
		}
	}

	internal static class ValueConvert
	{
		public static object ChangeType(object value, Type type)
		{
			if(value == null)
				return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
			if(type.IsInstanceOfType(value))
				return value;
			var target = Nullable.GetUnderlyingType(type) ?? type;
			return target.IsEnum ? Enum.ToObject(target, value) : Convert.ChangeType(value, target);
		}
	}
}
