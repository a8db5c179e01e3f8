using DevExpress.Utils;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using OpTreeListOptionsSelectionBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsSelectionBase;
using TreeListColumn = DevExpress.XtraTreeList.Columns.TreeListColumn;
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	/// <summary>
	/// Node drzewa
	/// </summary>
	public class OpTreeListNode : TreeListNode
	{
		private bool pendingChange;
		private bool available = true;
		/// <summary>
		/// Obiekt wiążący
		/// </summary>
		private object nodeBindingKey = null;

		private bool showToolTips = true;
		private DevExpress.Utils.SuperToolTip superTip = null;
		private string toolTipTitle = string.Empty;
		private DevExpress.Utils.ToolTipIconType toolTipIconType = DevExpress.Utils.ToolTipIconType.None;
		private string toolTip = string.Empty;
		private bool expanded = false;
		private OpTreeListOptionsSelectionBase optionsSelection;
		/// <summary>
		/// Set last in the constructor. OnCheckedChanged checks it so the initial CheckState load
		/// is not written back to the data source.
		/// </summary>
		private readonly bool IsInitializeFinished = false;
		private bool hiddenByFilter = false;

		/// <summary>
		/// Konstruktor tworzący nowy node
		/// </summary>
		/// <param name="id"></param>
		/// <param name="owner"></param>
		public OpTreeListNode(int id, TreeListNodes owner)
			: base(id, owner)
		{
			// Through the ImageIndex override this also sets SelectImageIndex.
			ImageIndex = -1;
			SelectImageIndex = -1;

			// The OptionsSelection getter reads TreeList.OptionsSelection, so the owner must
			// already be an OpTreeListBase at this point.
			if (OptionsSelection.CheckBoxBinding)
			{
				// This reads base.GetValue directly, so the date check in the GetValue override is
				// skipped here.
				CheckState = ConvertToCheckState(base.GetValue(OptionsSelection.CheckBoxFieldName));
			}
			IsInitializeFinished = true;
		}

		/// <summary>
		/// Indeks obrazka przypisanego do danego Node'a
		/// </summary>
		public override int ImageIndex
		{
			get { return base.ImageIndex; }
			set
			{
				// This keeps the selected image equal to the normal image. Setting
				// SelectImageIndex on its own afterwards breaks that pairing.
				base.ImageIndex = value;
				SelectImageIndex = value;
			}
		}

		/// <summary>
		/// Logika służąca do obsłużenia zwijania i rozwijania drzewa
		/// </summary>
		public override bool Expanded
		{
			get
			{
				// A node hidden by the filter reports itself as expanded, even when the base node
				// is collapsed.
				return (base.Expanded || IsHiddenByFilter());
			}
			set
			{
				// This must run before base.Expanded changes, because it reads the previous state.
				// From collapsed with the flag false, setting true makes the flag true. Every
				// other set clears it.
				expanded = !base.Expanded && value && !expanded;
				base.Expanded = value;
			}
		}

		/// <summary>
		/// Czy węzeł został ukryty przez filtr
		/// </summary>
		internal bool IsHiddenByFilter()
		{
			return hiddenByFilter;
		}

		/// <summary>
		/// Ustawia znacznik ukrycia węzła przez filtr
		/// </summary>
		internal void SetHiddenByFilter(bool value)
		{
			hiddenByFilter = value;
		}

		/// <summary>
		/// Widoczność węzła, po zmianie wartości aktualizuje znacznik ukrycia przez filtr
		/// </summary>
		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;

				// In server mode the filter flag is left unchanged.
				if (!TreeList.ServerMode)
				{
					if (Visible && IsHiddenByFilter())
					{
						SetHiddenByFilter(false);
					}

					// Expanded already includes hiddenByFilter, so only a collapsed node that is
					// not yet flagged gets marked here.
					if (!Visible && !Expanded)
					{
						SetHiddenByFilter(true);
					}
				}
			}
		}

		protected override void OnCheckedChanged(CheckState prevState, CheckState newState)
		{
			base.OnCheckedChanged(prevState, newState);
			// The checkbox is written to the bound field only after construction, and only when
			// checkbox binding is on.
			if (IsInitializeFinished && OptionsSelection.CheckBoxBinding)
			{
				TreeList.SetNodeValueCore(this, OptionsSelection.CheckBoxFieldName, ConvertFromCheckState(newState));
			}
		}

		/// <summary>
		/// Instancja listy OptimaTreeList, obiektu w którym przechowywany jest dany Node
		/// </summary>
		public OpTreeListBase TreeList
		{
			get { return base.TreeList as OpTreeListBase; }
		}

		private OpTreeListOptionsSelectionBase OptionsSelection
		{
			// Cached on first access, so replacing TreeList.OptionsSelection afterwards is not
			// seen by this node.
			get => optionsSelection ?? (optionsSelection = TreeList.OptionsSelection);

		}

		public override object GetValue(object columnID)
		{
			object result = base.GetValue(columnID);

			// Date normalisation applies only while cell editing or row moving is enabled.
			// Otherwise the raw value is returned.
			if( (TreeList != null && (TreeList.IsCellEditingEnabled() || TreeList.IsRowMoveEnabled())))
			{
				result = DateTimeHelper.CheckValidDateTime(result);
			}

			return result;
		}

		/// <summary>
		/// Zwraca rodzica obiektu
		/// </summary>
		public TreeListNodes Owner
		{
			get
			{
				return owner;
			}
		}

		/// <summary>
		/// Tekst tooltipa
		/// </summary>
		[DefaultValue("")]
		[Category("Tooltip")]
		[Description("Tooltip")]
		[Localizable(true)]
		public string ToolTip
		{
			get { return toolTip; }
			set { toolTip = value; }
		}

		/// <summary>
		/// Typ ikony tooltipa
		/// </summary>
		[DefaultValue(DevExpress.Utils.ToolTipIconType.None)]
		[Category("Tooltip")]
		[Description("Typ ikony tooltipu")]
		public DevExpress.Utils.ToolTipIconType ToolTipIconType
		{
			get { return toolTipIconType; }
			set { toolTipIconType = value; }
		}

		/// <summary>
		/// Tytuł tooltipu
		/// </summary>
		[DefaultValue("")]
		[Category("Tooltip")]
		[Description("Tytuł tooltipu")]
		[Localizable(true)]
		public string ToolTipTitle
		{
			get { return toolTipTitle; }
			set { toolTipTitle = value; }
		}

		/// <summary>
		/// Suptertip
		/// </summary>
		[DefaultValue(null)]
		[Category("Tooltip")]
		[Description("Supertip")]
		[Editor("DevExpress.XtraEditors.Design.ToolTipContainerUITypeEditor, DevExpress.XtraEditors.v24.2.Design", typeof(UITypeEditor))]
		[Localizable(true)]
		public DevExpress.Utils.SuperToolTip SuperTip
		{
			get { return superTip; }
			set { superTip = value; }
		}

		/// <summary>
		/// Zwraca informacje o tooltipie
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public DevExpress.Utils.ToolTipControlInfo GetObjectInfo(Point point)
		{
			// A title or icon alone shows nothing. Text or a SuperTip is required, and
			// ShowToolTips must be true.
			if (ShowToolTips && (!string.IsNullOrEmpty(ToolTip) || SuperTip != null))
			{
				DevExpress.Utils.ToolTipControlInfo info = new DevExpress.Utils.ToolTipControlInfo();
				info.Object = this;
				info.IconType = ToolTipIconType;
				info.Text = ToolTip;
				info.SuperTip = SuperTip;
				info.Title = ToolTipTitle;

				return info;
			}
			return null;
		}

		/// <summary>
		/// Czy pokazywać tooltipy
		/// </summary>
		[DefaultValue(true)]
		[Category("Tooltip")]
		[Description("Czy pokazywać tooltipy")]
		public bool ShowToolTips
		{
			get { return showToolTips; }
			set { showToolTips = value; }
		}

		/// <summary>
		/// Obiekt wiążący
		/// </summary>
		internal object Key
		{
			get
			{
				return nodeBindingKey;
			}
			set
			{
				nodeBindingKey = value;
			}
		}

		/// <summary>
		/// Czy węzeł jest dostępny
		/// </summary>
		internal bool GetAvailable()
		{
			return available;
		}

		/// <summary>
		/// Ustawia dostępność węzła
		/// </summary>
		internal void SetAvailable(bool value)
		{
			available = value;
		}

		/// <summary>
		/// Czy węzeł oczekuje na zmianę
		/// </summary>
		internal bool GetPendingChange()
		{
			return pendingChange;
		}

		/// <summary>
		/// Ustawia znacznik oczekującej zmiany, przy ustawieniu powiadamia drzewo o zmianie węzła
		/// </summary>
		internal void SetPendingChange(bool value)
		{
			pendingChange = value;
			if (value)
			{
				// Only setting the flag to true raises a User3 change. Clearing it does not notify
				// the tree.
				Changed(NodeChangeTypeEnum.User3);
			}
		}

		/// <summary>
		/// Czy węzeł został rozwinięty przez użytkownika
		/// </summary>
		internal bool GetExpandedByUser()
		{
			return expanded;
		}

		protected override TreeListNodes CreateNodes(TreeList treeList)
		{
			// Keeps child collections as OpTreeListNodes, with this node as their parent.
			return new OpTreeListNodes(treeList, this);
		}

		public override string GetDisplayText(object columnID)
		{
			string result = base.GetDisplayText(columnID);

			// Group separators are stripped only when node drag is enabled and the column type is
			// numeric. With an en-US culture, "1,234.50" becomes "1234.50".
			if (TreeList != null && TreeList.IsNodeDragEnabled())
			{
				TreeListColumn column = TreeList.GetColumnByColumnId(columnID);
				if (column != null && column.ColumnType.IsNumber())
				{
					result = result.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, string.Empty);
				}
			}
			return result;
		}
		/// <summary>
		/// Any state outside the three enum cases maps to null.
		/// </summary>
		private object ConvertFromCheckState(CheckState state)
		{
			switch (state)
			{
				case CheckState.Unchecked:
					return OptionsSelection.CheckBoxUncheckedValue;
				case CheckState.Checked:
					return OptionsSelection.CheckBoxCheckedValue;
				case CheckState.Indeterminate:
					return OptionsSelection.CheckBoxUnIndeterminateValue;
			}
			return null;
		}

		/// <summary>
		/// Checked is tested first, so if the checked and unchecked values are equal the result is
		/// Checked. A value matching neither, null included unless configured, gives Indeterminate.
		/// </summary>
		private CheckState ConvertToCheckState(object state)
		{
			if (Equals(state, OptionsSelection.CheckBoxCheckedValue))
			{
				return CheckState.Checked;
			}
			else if (Equals(state, OptionsSelection.CheckBoxUncheckedValue))
			{
				return CheckState.Unchecked;
			}

			return CheckState.Indeterminate;
		}
	}
}
