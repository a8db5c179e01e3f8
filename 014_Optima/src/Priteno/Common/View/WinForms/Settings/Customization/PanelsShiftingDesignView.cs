/*
 * Hosts a customizable view in design mode so that shiftable controls can be moved within flow
 * layout panels whose settings can be persisted. IsEditable registers each such OpFlowLayoutPanel
 * as a key in panelToClone. PrepareCloneForCustomization then pairs that key with its clone by
 * matching Name, so pairing happens only if the panel was registered first. Shiftable clones can
 * be moved but not resized. Save closes with DialogResult.OK, while Cancel just closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Settings.Common;
using Priteno.Common.View.WinForms.ViewResources;

using OpPanel = Optima.Common.View.WinForms.Controls.OpPanel;
using OpForm = Optima.Common.View.WinForms.OpForm;
using ICustomizableCommonView = Optima.Common.View.WinForms.Settings.Customization.ICustomizableCommonView;
using IShiftableOnDesignSurface = Optima.Common.View.WinForms.Settings.Customization.IShiftableOnDesignSurface;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpLabel = Optima.Common.View.WinForms.Controls.OpLabel;
using OpRibbon = Optima.Common.View.WinForms.Controls.OpRibbon;
using SettingsControlManager = Optima.Common.View.WinForms.Settings.Common.SettingsControlManager;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms.Settings.Customization
{
	public class PanelsShiftingDesignView : BaseDesignView
	{
		private readonly SettingsControlManager settingsManager = new SettingsControlManager();
		/// <summary>
		/// Keys are original panels judged able to hold objects; each value starts null and becomes
		/// the clone with the same Name once that clone is prepared.
		/// </summary>
		private readonly Dictionary<OpFlowLayoutPanel, OpFlowLayoutPanel> panelToClone = new Dictionary<OpFlowLayoutPanel, OpFlowLayoutPanel>();

		/// <summary>
		/// Null until the first IsEditable call reads it from that control's form; the value is
		/// then reused for every later check.
		/// </summary>
		private bool? _autoPersistSettingsForChildren = null;
		
		private readonly SettingsControlManager flowPanelSettingsManager = new SettingsControlManager();

		public PanelsShiftingDesignView(ICustomizableCommonView customizableView, ViewContext context) : base(customizableView, context)
		{
			InitializeComponent();

			MoveViewIntoDesignMode();

			Text = $"{viewCaption} - {PanelShiftingDesignViewResources.Title}";
			Controls.Add(viewInDesignMode);
			viewInDesignMode.Location = new System.Drawing.Point(7, 7);
			// Width is the wider of the toolbox and the view plus 14, a 7px margin on each side;
			// for example, a view 500 wide and a toolbox 400 wide give 514. Height stacks both
			// heights plus 21.
			Size = new System.Drawing.Size(
				(uxToolBoxPanel.Width > viewInDesignMode.Width ? uxToolBoxPanel.Width : viewInDesignMode.Width) + 14,
				viewInDesignMode.Height + uxToolBoxPanel.Height + 21
				);
			uxInfo.Text = PanelShiftingDesignViewResources.Info;
		}

		public PanelsShiftingDesignView()
		{
			InitializeComponent();
		}

		protected override bool IsEditable(Control control)
		{
			string name = control.Name;

			// A control named like a registered panel passes at once, which is how a panel's clone
			// counts as editable.
			foreach (OpFlowLayoutPanel panelClone in panelToClone.Keys)
			{
				if (panelClone.Name == name)
				{
					return true;
				}
			}
			
			if (!_autoPersistSettingsForChildren.HasValue)
			{
				_autoPersistSettingsForChildren = (control.FindForm() as OpForm).AutoPersistSettingsForChildren;
			}

			// A shiftable control qualifies only when its direct parent is a registered panel, so
			// the parent must be checked before its children.
			bool isEditable = control is IShiftableOnDesignSurface && control.Parent != null && control.Parent is OpFlowLayoutPanel &&
			                  panelToClone.ContainsKey(control.Parent as OpFlowLayoutPanel);

			bool canHoldObjects = control is OpFlowLayoutPanel && this.flowPanelSettingsManager.SetControlAndGetSettingsManager(control).IsPersistable(_autoPersistSettingsForChildren.Value);

			if (canHoldObjects)
			{
				// The indexer overwrites, so checking the same panel again resets its recorded
				// clone to null.
				this.panelToClone[control as OpFlowLayoutPanel] = null;
			}

			return isEditable || canHoldObjects;
		}

		protected override bool CanClone(Control control)
		{
			// Ribbons are never cloned, and neither are controls whose settings say they cannot be
			// visible.
			return settingsManager.SetControlAndGetSettingsManager(control).CanBeVisible() && !(control is OpRibbon);
		}

		protected override void PrepareCloneForCustomization(Control clone)
		{
			base.PrepareCloneForCustomization(clone);

			if (clone is IShiftableOnDesignSurface)
			{
				settingsManager.SetControl(clone);
				// The clone is unlocked for moving but locked against resizing, so it keeps its
				// size.
				settingsManager.SetLocked(false);
				(clone as IShiftableOnDesignSurface).SetResizeLocked(true);
			}

			if (clone is OpFlowLayoutPanel)
			{
				SetCloneOfPanel(clone as OpFlowLayoutPanel);
			}
		}

		/// <summary>
		/// Matching is by Name because the clone is a different object; the first match wins, and a
		/// clone with no matching key is not recorded.
		/// </summary>
		private void SetCloneOfPanel(OpFlowLayoutPanel clone)
		{
			string name = clone.Name;

			foreach (OpFlowLayoutPanel panelClone in panelToClone.Keys)
			{
				if (panelClone.Name == name)
				{
					panelToClone[panelClone] = clone;
					return;
				}
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(PanelsShiftingDesignView));
			this.uxReset = new OpButton();
			this.uxSave = new OpButton();
			this.uxCancel = new OpButton();
			this.uxToolBoxPanel = new OpPanel();
			this.uxInfo = new OpLabel();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxToolBoxPanel)).BeginInit();
			this.uxToolBoxPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// uxSaveButton
			// 
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.ImageOptions.Location = ImageLocation.MiddleLeft;
			// 
			// uxCancelButton
			// 
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.ImageOptions.Location = ImageLocation.MiddleLeft;
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = ((int)(0));
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxReset
			// 
			resources.ApplyResources(this.uxReset, "uxReset");
			this.uxReset.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxReset.ImageOptions.Image")));
			this.uxReset.Name = "uxReset";
			this.uxReset.Click += new System.EventHandler(this.Reset);
			// 
			// uxSave
			// 
			resources.ApplyResources(this.uxSave, "uxSave");
			this.uxSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSave.ImageOptions.Image")));
			this.uxSave.Name = "uxSave";
			this.uxSave.Click += new System.EventHandler(this.Save);
			// 
			// uxCancel
			// 
			resources.ApplyResources(this.uxCancel, "uxCancel");
			this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Click += new System.EventHandler(this.Cancel);
			// 
			// uxToolBoxPanel
			// 
			resources.ApplyResources(this.uxToolBoxPanel, "uxToolBoxPanel");
			this.uxToolBoxPanel.BorderStyle = BorderStyles.NoBorder;
			this.uxToolBoxPanel.Controls.Add(this.uxInfo);
			this.uxToolBoxPanel.Controls.Add(this.uxCancel);
			this.uxToolBoxPanel.Controls.Add(this.uxSave);
			this.uxToolBoxPanel.Controls.Add(this.uxReset);
			this.uxToolBoxPanel.Name = "uxToolBoxPanel";
			// 
			// uxInfo
			// 
			resources.ApplyResources(this.uxInfo, "uxInfo");
			this.uxInfo.Name = "uxInfo";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxToolBoxPanel);
			this.Name = "PanelsShiftingDesignView";
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxToolBoxPanel, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxToolBoxPanel)).EndInit();
			this.uxToolBoxPanel.ResumeLayout(false);
			this.uxToolBoxPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void Cancel(object sender, EventArgs e)
		{
			Close();
		}

		private void Save(object sender, EventArgs e)
		{
			// OK lets the caller tell a save apart from Cancel, which leaves the default result.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void Reset(object sender, EventArgs e)
		{
			ClearSelection();
			Reset();
		}

		private void Reset()
		{
		}

		protected override void Dispose(bool disposing)
		{
			// components is only disposed when it was assigned; otherwise only the base disposal
			// runs.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private OpButton uxReset;
		private OpButton uxSave;
		private OpButton uxCancel;
		private OpPanel uxToolBoxPanel;
		private OpLabel uxInfo;
		private System.ComponentModel.IContainer components = null;
	}
}
