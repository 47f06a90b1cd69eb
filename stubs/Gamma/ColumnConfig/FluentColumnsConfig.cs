// Stand-in for the Gamma fluent column configuration of tree views.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Gamma.Binding;
using Gamma.GtkWidgets;
using Gamma.GtkWidgets.Cells;
using Gamma.Widgets.Additions;
using Gtk;

namespace Gamma.ColumnConfig
{
	public interface IColumnsConfig
	{
		IList<TreeViewColumn> CreateColumns(yTreeView treeView);
	}

	public static class ColumnsConfigFactory
	{
		public static FluentColumnsConfig<TNode> Create<TNode>() => new FluentColumnsConfig<TNode>(null);
	}

	public class FluentColumnsConfig<TNode> : IColumnsConfig
	{
		readonly yTreeView treeView;
		readonly List<ColumnMapping<TNode>> columns = new List<ColumnMapping<TNode>>();
		readonly List<Action<CellRenderer, TNode>> rowSetters = new List<Action<CellRenderer, TNode>>();

		internal FluentColumnsConfig(yTreeView treeView)
		{
			this.treeView = treeView;
		}

		public static FluentColumnsConfig<TNode> Create() => new FluentColumnsConfig<TNode>(null);

		public ColumnMapping<TNode> AddColumn(string title)
		{
			var column = new ColumnMapping<TNode>(this, title);
			columns.Add(column);
			return column;
		}

		public RowCellsMapping<TNode> RowCells() => new RowCellsMapping<TNode>(this);

		internal void AddRowSetter(Action<CellRenderer, TNode> setter) => rowSetters.Add(setter);

		public IColumnsConfig Finish()
		{
			if(treeView != null)
				treeView.ColumnsConfig = this;
			return this;
		}

		public IList<TreeViewColumn> CreateColumns(yTreeView view)
		{
			var result = new List<TreeViewColumn>();
			foreach(var mapping in columns) {
				var column = new TreeViewColumn { Title = mapping.Title, Resizable = mapping.IsResizable };
				foreach(var cell in mapping.Cells) {
					cell.TreeView = view;
					column.PackStart((CellRenderer)cell, true);
					column.SetCellDataFunc((CellRenderer)cell, new TreeCellDataFunc((col, renderer, model, iter) => {
						var node = (TNode)view.NodeAt(iter);
						foreach(var setter in rowSetters)
							setter(renderer, node);
						((INodeCellRenderer)renderer).RenderNode(node);
					}));
				}
				if(mapping.ToolTipFunc != null)
					view.ToolTips[column] = node => mapping.ToolTipFunc((TNode)node);
				result.Add(column);
			}
			return result;
		}
	}

	public class RowCellsMapping<TNode>
	{
		readonly FluentColumnsConfig<TNode> config;

		internal RowCellsMapping(FluentColumnsConfig<TNode> config)
		{
			this.config = config;
		}

		public RowCellsMapping<TNode> AddSetter<TCell>(Action<TCell, TNode> setter) where TCell : CellRenderer
		{
			config.AddRowSetter((cell, node) => {
				if(cell is TCell typed)
					setter(typed, node);
			});
			return this;
		}

		public IColumnsConfig Finish() => config.Finish();
	}

	public class ColumnMapping<TNode>
	{
		internal readonly FluentColumnsConfig<TNode> Config;
		internal readonly string Title;
		internal readonly List<INodeCellRenderer> Cells = new List<INodeCellRenderer>();
		internal bool IsResizable;
		internal Func<TNode, string> ToolTipFunc;

		internal ColumnMapping(FluentColumnsConfig<TNode> config, string title)
		{
			Config = config;
			Title = title;
		}

		public ColumnMapping<TNode> ToolTipText(Func<TNode, string> func)
		{
			ToolTipFunc = func;
			return this;
		}

		public ColumnMapping<TNode> Resizable()
		{
			IsResizable = true;
			return this;
		}

		public TextRendererMapping<TNode> AddTextRenderer(Expression<Func<TNode, string>> text, bool editable = false)
		{
			var cell = new NodeCellRendererText<TNode> { TextFunc = text.Compile() };
			var path = editable ? new MemberPath(text) : null;
			if(path?.CanWrite == true) {
				cell.Editable = true;
				cell.EditedSetter = (node, value) => path.Set(node, value);
			}
			return new TextRendererMapping<TNode>(this, cell);
		}

		public TextRendererMapping<TNode> AddReadOnlyTextRenderer(Func<TNode, string> text)
		{
			return new TextRendererMapping<TNode>(this, new NodeCellRendererText<TNode> { TextFunc = text });
		}

		public TextRendererMapping<TNode> AddEnumRenderer(Func<TNode, Enum> value)
		{
			return new TextRendererMapping<TNode>(this, new NodeCellRendererText<TNode> { TextFunc = node => EnumTitle.Get(value(node), false) });
		}

		public ToggleRendererMapping<TNode> AddToggleRenderer(Expression<Func<TNode, bool>> active, bool editable = false)
		{
			var path = new MemberPath(active);
			var cell = new NodeCellRendererToggle<TNode> { ActiveFunc = active.Compile(), Activatable = editable };
			if(path.CanWrite)
				cell.ToggledSetter = (node, value) => path.Set(node, value);
			return new ToggleRendererMapping<TNode>(this, cell);
		}

		public IColumnsConfig Finish() => Config.Finish();
	}

	public abstract class RendererMappingBase<TNode>
	{
		protected readonly ColumnMapping<TNode> Column;

		protected RendererMappingBase(ColumnMapping<TNode> column, INodeCellRenderer cell)
		{
			Column = column;
			column.Cells.Add(cell);
		}

		public ColumnMapping<TNode> AddColumn(string title) => Column.Config.AddColumn(title);

		public RowCellsMapping<TNode> RowCells() => Column.Config.RowCells();

		public IColumnsConfig Finish() => Column.Config.Finish();
	}

	public class TextRendererMapping<TNode> : RendererMappingBase<TNode>
	{
		readonly NodeCellRendererText<TNode> cell;

		internal TextRendererMapping(ColumnMapping<TNode> column, NodeCellRendererText<TNode> cell) : base(column, cell)
		{
			this.cell = cell;
		}

		public TextRendererMapping<TNode> SearchHighlight()
		{
			cell.SearchHighlight = true;
			return this;
		}

		public TextRendererMapping<TNode> WrapWidth(int width)
		{
			cell.WrapWidth = width;
			cell.WrapMode = Pango.WrapMode.WordChar;
			return this;
		}

		public TextRendererMapping<TNode> XAlign(float x)
		{
			cell.Xalign = x;
			return this;
		}

		public TextRendererMapping<TNode> AddSetter(Action<CellRendererText, TNode> setter)
		{
			cell.Setters.Add(setter);
			return this;
		}
	}

	public class ToggleRendererMapping<TNode> : RendererMappingBase<TNode>
	{
		readonly NodeCellRendererToggle<TNode> cell;

		internal ToggleRendererMapping(ColumnMapping<TNode> column, NodeCellRendererToggle<TNode> cell) : base(column, cell)
		{
			this.cell = cell;
		}

		public ToggleRendererMapping<TNode> Editing(bool editing)
		{
			cell.Activatable = editing;
			return this;
		}
	}
}
