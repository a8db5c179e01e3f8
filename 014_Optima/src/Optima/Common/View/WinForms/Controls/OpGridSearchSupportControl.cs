/*
 * Shows a search bar above a grid and passes the typed text to the grid through
 * ISearchSupportListControl.SearchText. Showing the bar moves the grid down and shrinks it by the
 * bar's height plus margins, and hiding the bar restores those bounds. The Grid setter subscribes
 * to the grid's visibility changes: a hidden grid hides the bar, and a show request made while the
 * grid was hidden is replayed when the grid reappears. Tab stops follow whether searching is
 * possible, Alt+F or Ctrl+Alt+F opens the bar, and data refreshes lock the search and show buttons
 * while the list is empty.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Controls
{
	[Designer(typeof(Optima.Common.View.WinForms.Design.Designers.OpGridSearchSupportDesigner))]
	[ToolboxItem(true)]
	public class OpGridSearchSupportControl : OpUserControl, IReadOnlySupport, ICaptureKeyControl, INonFilterableControl
	{
		/// <summary>
		/// Holds the same object as m_SearchList, or null, because the Grid setter keeps a
		/// container only when it implements ISearchSupportListControl.
		/// </summary>
		private EditorContainer m_Grid;
		private ISearchSupportListControl m_SearchList;
		private OpButton m_ShowButton;
		/// <summary>
		/// Set only by ShowSearchPanel, so HideSearchPanel restores the grid bounds only if they
		/// were actually shifted.
		/// </summary>
		private bool m_IsVisible;
		/// <summary>
		/// Marks that a show request arrived while the grid was hidden, so m_Grid_VisibleChanged
		/// can show the bar once the grid becomes visible.
		/// </summary>
		private bool m_BefoureGridWasHidden;
		private bool m_ReadOnly;
		/// <summary>
		/// When false, the grid's bounds are never touched and CanSearch follows Visible instead of
		/// m_IsVisible.
		/// </summary>
		private bool m_AllowManageGridSize;
		private static readonly object EventReadOnlyChangedKey = new object();
		private IContainer components;
		private OpInnerFlowLayoutPanel uxFlowLayoutPanel;
		private OpInnerButton uxCloseButton;
		private OpInnerButton uxSearchButton;
		private OpInnerTextBox uxSearchEditor;
		private OpInnerPanel uxPanel;

		public OpGridSearchSupportControl()
		{
			m_Grid = null;
			m_SearchList = null;
			m_ShowButton = null;
			m_IsVisible = false;
			m_BefoureGridWasHidden = false;
			m_ReadOnly = false;
			m_AllowManageGridSize = true;
			components = null;
			InitializeComponent();
			AutoSize = true;
			uxSearchButton.Click += uxSearchButton_Click;
			uxCloseButton.Click += uxCloseButton_Click;
			uxSearchButton.DefaultText = CommonViewResources.Search;
			uxCloseButton.DefaultText = CommonViewResources.Close;
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OpInnerButton SearchButton
		{
			get { return uxSearchButton; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OpInnerButton CloseButton
		{
			get { return uxCloseButton; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public OpInnerTextBox SearchEditor
		{
			get { return uxSearchEditor; }
		}

		[Category("Search"), Description("Grid w którym przeprowadzone będzie wyszukiwanie"), DefaultValue(null)]
		public EditorContainer Grid
		{
			get { return m_Grid; }
			// Handlers are removed from the previous grid first, so a replaced grid no longer
			// drives this bar; the final call syncs the bar and the show button with the new
			// grid's visibility.
			set
			{
				if (m_Grid != null)
				{
					m_Grid.VisibleChanged -= m_Grid_VisibleChanged;
				}
				if (m_SearchList != null)
				{
					m_SearchList.DataRefreshed -= OnDataRefreshed;
				}
				m_SearchList = value as ISearchSupportListControl;
				if (m_SearchList != null)
				{
					m_Grid = value;
					m_Grid.VisibleChanged += m_Grid_VisibleChanged;
					m_SearchList.DataRefreshed += OnDataRefreshed;
				}
				else
				{
					m_Grid = null;
				}
				m_Grid_VisibleChanged();
			}
		}

		[Category("Search"), Description("Przycisk pokazujący panel wyszukiwania"), DefaultValue(null)]
		public OpButton ShowButton
		{
			get { return m_ShowButton; }
			// Moves the Click handler to the new button, then enables it only while the grid is
			// visible.
			set
			{
				if (m_ShowButton != null)
				{
					m_ShowButton.Click -= Button_Click;
				}
				m_ShowButton = value;
				if (m_ShowButton != null)
				{
					m_ShowButton.Click += Button_Click;
				}
				ShowButton_LockedEnabled();
			}
		}

		private void Button_Click(object sender, EventArgs e)
		{
			ShowSearchPanel();
		}

		[DefaultValue(true), Category("Search"), Description("Czy kontrolka zmienia rozmiar grida")]
		public bool AllowManageGridSize
		{
			get { return m_AllowManageGridSize; }
			set { m_AllowManageGridSize = value; }
		}

		internal OpInnerFlowLayoutPanel FlowLayoutPanel
		{
			get { return uxFlowLayoutPanel; }
		}

		public void ShowSearchPanel()
		{
			// Does nothing without a grid or when the bar is already shown; with a hidden grid it
			// only records the pending request.
			if (Grid != null && !m_IsVisible)
			{
				if (!Grid.Visible)
				{
					m_BefoureGridWasHidden = true;
				}
				else
				{
					m_BefoureGridWasHidden = false;
					m_IsVisible = true;
					Visible = true;
					if (m_AllowManageGridSize)
					{
						RegulateGridBounds();
					}
					uxSearchEditor.Focus();
					uxSearchEditor.SelectAll();
					SetLockedTabStops(true);
				}
			}
		}

		public void HideSearchPanel()
		{
			// Clearing the pending flag first keeps a later grid reappearance from reopening a bar
			// that was closed explicitly.
			m_BefoureGridWasHidden = false;
			if (Grid != null)
			{
				// Restoring only when m_IsVisible is true keeps repeated hides from moving the
				// grid up twice.
				if (m_AllowManageGridSize && m_IsVisible)
				{
					FallbackGridBounds();
				}
				m_IsVisible = false;
				Visible = false;
				SetLockedTabStops(false);
			}
		}

		public void Search()
		{
			// Typing or Enter has no effect until the bar counts as shown.
			if (CanSearch && m_SearchList != null)
			{
				m_SearchList.SearchText(uxSearchEditor.Text);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanSearch
		{
			get
			{
				if (m_AllowManageGridSize)
				{
					return m_IsVisible;
				}
				else return Visible;
			}
		}

		[DefaultValue(true)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set
			{
				base.AutoSize = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
				if (m_Grid != null)
				{
					m_Grid.VisibleChanged -= m_Grid_VisibleChanged;
				}
				if (m_SearchList != null)
				{
					m_SearchList.DataRefreshed -= OnDataRefreshed;
				}
			}
			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			SetLockedTabStops(CanSearch);
			base.OnLoad(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// KeyData is compared exactly, so additional modifiers such as Shift do not match.
			if (e.KeyData == (Keys.Alt | Keys.F) || e.KeyData == (Keys.Control | Keys.Alt | Keys.F))
			{
				if (!m_IsVisible)
				{
					ShowSearchPanel();
				}
				uxSearchEditor.Select();
				e.Handled = true;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Rechecking the grid first means a bar made visible over a hidden grid is hidden
			// again right away.
			m_Grid_VisibleChanged();
			SetLockedTabStops(CanSearch);
			base.OnVisibleChanged(e);
		}

		[Category("Behavior"), Description("Tryb tylko do odczytu został zmieniony.")]
		public event EventHandler ReadOnlyChanged
		{
			add { Events.AddHandler(EventReadOnlyChangedKey, value); }
			remove { Events.RemoveHandler(EventReadOnlyChangedKey, value); }
		}

		protected void OnReadOnlyChanged(EventArgs e)
		{
			EventHandler onReadOnlyChanged = Events[EventReadOnlyChangedKey] as EventHandler;
			if (onReadOnlyChanged != null) onReadOnlyChanged(this, e);
		}

		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			set
			{
				// Acts only on a real change; read-only turns tab stops off and raises
				// ReadOnlyChanged.
				if (ReadOnly != value)
				{
					m_ReadOnly = value;
					if (ShowButton != null)
					{
						ShowButton.IsAlwaysEnabled = true;
					}
					SetLockedTabStops(!value);
					OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		bool ICaptureKeyControl.SupportProcessKey(KeyEventArgs e)
		{
			// Claims the key only when there is no show button or it is visible, so a hidden show
			// button also disables the shortcut.
			bool showButtonSupport = ShowButton == null || ShowButton.Visible;
			return showButtonSupport && Enabled && e.KeyData.IsAltSearch();
		}

		void ICaptureKeyControl.ProcessKey(KeyEventArgs e)
		{
			// Routes captured keys through the same Alt+F handling as direct key presses.
			OnKeyDown(e);
		}

		private void OnDataRefreshed(object sender, EventArgs e)
		{
			// An empty list locks both the search button and the show button; the next refresh
			// with data unlocks them.
			bool isEmpty = m_SearchList.IsEmpty;
			uxSearchButton.Lock(isEmpty);
			if (ShowButton != null)
			{
				ShowButton.Lock(isEmpty);
			}
		}

		private void m_Grid_VisibleChanged(object sender, EventArgs e)
		{
			m_Grid_VisibleChanged();
		}

		/// <summary>
		/// Shared by the grid's VisibleChanged event, the Grid setter and this control's own
		/// OnVisibleChanged.
		/// </summary>
		private void m_Grid_VisibleChanged()
		{
			if (Grid != null)
			{
				if (!Grid.Visible)
				{
					HideSearchPanel();
				}
				else if (m_BefoureGridWasHidden)
				{
					ShowSearchPanel();
				}
				ShowButton_LockedEnabled();
			}
		}

		private void ShowButton_LockedEnabled()
		{
			if (Grid != null && ShowButton != null)
			{
				ShowButton.Enabled = Grid.Visible;
			}
		}

		/// <summary>
		/// Example: Height 30, Margin.Bottom 3 and grid Margin.Top 3 give delta 36, so a grid at Y
		/// 10 with height 200 moves to Y 46 with height 164.
		/// </summary>
		private void RegulateGridBounds()
		{
			if (m_Grid != null)
			{
				Point oldLocation = m_Grid.Location;
				Size oldSize = m_Grid.Size;
				int delta = Height + Margin.Bottom + m_Grid.Margin.Top;
				Point newLocation = new Point(oldLocation.X, oldLocation.Y + delta);
				Size newSize = new Size(oldSize.Width, oldSize.Height - delta);
				m_Grid.Size = newSize;
				m_Grid.Location = newLocation;
			}
		}

		/// <summary>
		/// Applies the inverse of RegulateGridBounds with the same formula, so the grid returns
		/// exactly only if the heights and margins are unchanged in between.
		/// </summary>
		private void FallbackGridBounds()
		{
			if (m_Grid != null)
			{
				Point oldLocation = m_Grid.Location;
				Size oldSize = m_Grid.Size;
				int delta = Height + Margin.Bottom + m_Grid.Margin.Top;
				Point newLocation = new Point(oldLocation.X, oldLocation.Y - delta);
				Size newSize = new Size(oldSize.Width, oldSize.Height + delta);
				m_Grid.Size = newSize;
				m_Grid.Location = newLocation;
			}
		}

		private void uxSearchEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// Only a plain Enter runs the search; marking it handled keeps the key from reaching
			// other handlers.
			if (e.KeyData == Keys.Enter)
			{
				Search();
				e.Handled = true;
			}
		}

		private void uxSearchButton_Click(object sender, EventArgs e)
		{
			Search();
		}

		private void uxCloseButton_Click(object sender, EventArgs e)
		{
			HideSearchPanel();
		}

		/// <summary>
		/// Applies the same flag to the control and to the editor and both buttons, so none of them
		/// can be tabbed into while searching is unavailable.
		/// </summary>
		private void SetLockedTabStops(bool canSearch)
		{
			TabStop = canSearch;
			uxSearchEditor.TabStop = canSearch;
			uxSearchButton.TabStop = canSearch;
			uxCloseButton.TabStop = canSearch;
		}

		protected override bool LazyScale
		{
			get { return true; }
		}

		/// <summary>
		/// Places the editor, search button and close button in a flow panel inside an inner panel,
		/// with texts and status messages loaded from resources.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpGridSearchSupportControl));
			uxFlowLayoutPanel = new OpInnerFlowLayoutPanel();
			uxSearchEditor = new OpInnerTextBox();
			uxSearchButton = new OpInnerButton();
			uxCloseButton = new OpInnerButton();
			uxPanel = new OpInnerPanel();
			((ISupportInitialize)uxStatusMessageProvider).BeginInit();
			uxFlowLayoutPanel.SuspendLayout();
			((ISupportInitialize)uxSearchEditor.Properties).BeginInit();
			((ISupportInitialize)uxPanel).BeginInit();
			uxPanel.SuspendLayout();
			((ISupportInitialize)this).BeginInit();
			SuspendLayout();
			uxStatusMessageProvider.SetStatusMessage(uxSearchEditor, resources.GetString("uxSearchEditor.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxSearchButton, resources.GetString("uxSearchButton.StatusMessage"));
			uxStatusMessageProvider.SetStatusMessage(uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
			resources.ApplyResources(uxFlowLayoutPanel, "uxFlowLayoutPanel");
			uxFlowLayoutPanel.Controls.Add(uxSearchEditor);
			uxFlowLayoutPanel.Controls.Add(uxSearchButton);
			uxFlowLayoutPanel.Controls.Add(uxCloseButton);
			uxFlowLayoutPanel.Name = "uxFlowLayoutPanel";
			uxSearchEditor.EnterProcess = true;
			resources.ApplyResources(uxSearchEditor, "uxSearchEditor");
			uxSearchEditor.Name = "uxSearchEditor";
			uxSearchEditor.Properties.ValidateOnEnterKey = true;
			uxSearchEditor.KeyDown += uxSearchEditor_KeyDown;
			resources.ApplyResources(uxSearchButton, "uxSearchButton");
			uxSearchButton.Name = "uxSearchButton";
			resources.ApplyResources(uxCloseButton, "uxCloseButton");
			uxCloseButton.Name = "uxCloseButton";
			resources.ApplyResources(uxPanel, "uxPanel");
			uxPanel.Controls.Add(uxFlowLayoutPanel);
			uxPanel.Name = "uxPanel";
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(uxPanel);
			Name = "OpGridSearchSupportControl";
			((ISupportInitialize)uxStatusMessageProvider).EndInit();
			uxFlowLayoutPanel.ResumeLayout(false);
			((ISupportInitialize)uxSearchEditor.Properties).EndInit();
			((ISupportInitialize)uxPanel).EndInit();
			uxPanel.ResumeLayout(false);
			uxPanel.PerformLayout();
			((ISupportInitialize)this).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
