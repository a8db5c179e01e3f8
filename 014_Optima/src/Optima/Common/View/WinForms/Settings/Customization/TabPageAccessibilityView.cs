/*
 * Shows a TabPageNode tree as a tree list with one check box per node and, on Save, gathers every
 * shown node's checked state into Values, keyed by node name. The constructor fills the tree from
 * the root's children and defaults the result to Cancel. Save walks the tree depth-first, sets OK
 * and closes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Settings.Customization {
	[SuppressMessage("ReSharper", "UsePatternMatching")]
	public partial class TabPageAccessibilityView : OpForm {
		private TabPageNode m_root;

		public TabPageAccessibilityView(ViewContext context, TabPageNode root) : base(context) {
			InitializeComponent();

			m_root = root;
			RefreshData();
			// Any close other than Save leaves the result at Cancel and Values empty.
			DialogResult = DialogResult.Cancel;
			Values = new System.Collections.Generic.Dictionary<string, bool>();
		}

		public System.Collections.Generic.Dictionary<string, bool> Values { get; private set; }

		private void RefreshData() {
			uxTree.BeginUnboundLoad();
			uxTree.ClearNodes();

			foreach (var n in m_root.Nodes) {
				// A parent id of -1 appends at top level, so the root itself is neither shown nor
				// written to Values.
				AddNode(n, -1);
			}

			uxTree.EndUnboundLoad();
			uxTree.ExpandAll();
		}

		private void AddNode(TabPageNode info, int parentId) {
			// The row order is description, value, name: column 0 shows the description, column 1
			// holds the check state and column 2 carries the key used on Save.
			var id = uxTree.AppendNode(info.Values, parentId).Id;

			foreach (var n in info.Nodes) {
				AddNode(n, id);
			}
		}

		private void uxCancel_Click(object sender, System.EventArgs e) {
			Close();
		}

		private void uxSave_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.OK;
			foreach (TreeListNode node in uxTree.Nodes) {
				SaveState(node);
			}

			Close();
		}

		private void SaveState(TreeListNode node) {
			// If two nodes share a name, the one visited later overwrites the earlier entry.
			Values[(string)node.GetValue(2)] = (bool)node.GetValue(1);

			foreach (TreeListNode nn in node.Nodes) {
				SaveState(nn);
			}
		}

		private void uxFavoritesCancel_Click(object sender, System.EventArgs e) {
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
