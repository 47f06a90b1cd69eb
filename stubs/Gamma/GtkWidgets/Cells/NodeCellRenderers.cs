// Stand-in for the Gamma tree view cell renderers (one row object per tree row).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Gtk;

namespace Gamma.GtkWidgets.Cells
{
	public interface INodeCellRenderer
	{
		yTreeView TreeView { get; set; }
		void RenderNode(object node);
	}

	public class NodeCellRendererText<TNode> : CellRendererText, INodeCellRenderer
	{
		public yTreeView TreeView { get; set; }
		internal Func<TNode, string> TextFunc;
		internal Action<TNode, string> EditedSetter;
		internal bool SearchHighlight;
		internal readonly List<Action<CellRendererText, TNode>> Setters = new List<Action<CellRendererText, TNode>>();

		public void RenderNode(object node)
		{
			var text = TextFunc((TNode)node) ?? "";
			if(SearchHighlight)
				Markup = Highlight(text, TreeView?.SearchHighlightTexts);
			else
				Text = text;
			foreach(var setter in Setters)
				setter(this, (TNode)node);
		}

		protected override void OnEdited(string path, string new_text)
		{
			base.OnEdited(path, new_text);
			EditedSetter?.Invoke((TNode)TreeView.NodeAt(path), new_text);
			TreeView.QueueDraw();
		}

		static string Highlight(string text, string[] words)
		{
			var marked = new bool[text.Length];
			foreach(var word in (words ?? new string[0]).Where(w => !string.IsNullOrEmpty(w)))
				for(int i = text.IndexOf(word, StringComparison.OrdinalIgnoreCase); i >= 0; i = text.IndexOf(word, i + 1, StringComparison.OrdinalIgnoreCase))
					for(int j = i; j < i + word.Length; j++)
						marked[j] = true;
			var result = new StringBuilder();
			for(int start = 0, end; start < text.Length; start = end) {
				for(end = start; end < text.Length && marked[end] == marked[start]; end++) ;
				var part = GLib.Markup.EscapeText(text.Substring(start, end - start));
				result.Append(marked[start] ? "<b>" + part + "</b>" : part);
			}
			return result.ToString();
		}
	}

	public class NodeCellRendererToggle<TNode> : CellRendererToggle, INodeCellRenderer
	{
		public yTreeView TreeView { get; set; }
		internal Func<TNode, bool> ActiveFunc;
		internal Action<TNode, bool> ToggledSetter;

		public void RenderNode(object node)
		{
			Active = ActiveFunc((TNode)node);
		}

		protected override void OnToggled(string path)
		{
			base.OnToggled(path);
			var node = (TNode)TreeView.NodeAt(path);
			ToggledSetter?.Invoke(node, !ActiveFunc(node));
			TreeView.QueueDraw();
		}
	}
}
