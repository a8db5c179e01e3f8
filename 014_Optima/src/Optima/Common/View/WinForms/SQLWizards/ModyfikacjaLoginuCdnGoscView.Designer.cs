using System.ComponentModel;
using DevExpress.Utils;
using Optima.Common.Enums;
using Optima.Common.View.SQLWizards;
using Optima.Common.View.SQLWizards.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common;

namespace Optima.Common.View.WinForms.SQLWizards
{
	public partial class ModyfikacjaLoginuCdnGoscView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
		private OpImageListFromGlobalResource uxImageListFromGlobalResource;
		private OpButton uxCancelButton;
		private SQLSaConnection uxSqlSaConnection;
		private OpLabel uxInfoLabel;
		private OpButton uxAcceptButton;
		private OpRadioGroup uxRadioGroupOnOff;
		private OpRadioGroupItem uxRadioGroupItemOn;
		private OpRadioGroupItem uxRadioGroupItemOff;


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Kod generowany przez Projektanta składników

		/// <summary> 
		/// Wymagana metoda obsługi projektanta — nie należy modyfikować 
		/// zawartość tej metody z edytorem kodu.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(Optima.Common.View.WinForms.SQLWizards.ModyfikacjaLoginuCdnGoscView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageListFromGlobalResource = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxCancelButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxSqlSaConnection = new Optima.Common.View.WinForms.SQLWizards.SQLSaConnection();
            this.uxInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAcceptButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxRadioGroupOnOff = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxRadioGroupItemOn = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxRadioGroupItemOff = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupOnOff.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // StatusMessage on OpRibbonForm1 component
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            // 
            // StatusMessage on uxCancelButton
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            // 
            // StatusMessage on uxAcceptButton
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAcceptButton, resources.GetString("uxAcceptButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageListFromGlobalResource;
            this.uxRibbon.LargeImages = this.uxImageListFromGlobalResource;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxImageListFromGlobalResource
            // 
            resources.ApplyResources(this.uxImageListFromGlobalResource, "uxImageListFromGlobalResource");
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.Name = "uxCancelButton";
            // 
            // uxSqlSaConnection
            // 
            resources.ApplyResources(this.uxSqlSaConnection, "uxSqlSaConnection");
            this.uxSqlSaConnection.Name = "uxSqlSaConnection";
            // 
            // uxInfoLabel
            // 
            resources.ApplyResources(this.uxInfoLabel, "uxInfoLabel");
            this.uxInfoLabel.Name = "uxInfoLabel";
            // 
            // uxAcceptButton
            // 
            resources.ApplyResources(this.uxAcceptButton, "uxAcceptButton");
            this.uxAcceptButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAcceptButton.ImageOptions.Image")));
            this.uxAcceptButton.Name = "uxAcceptButton";
            this.uxAcceptButton.Click += new System.EventHandler(this.uxAcceptButton_Click);
            // 
            // uxRadioGroupOnOff
            // 
            resources.ApplyResources(this.uxRadioGroupOnOff, "uxRadioGroupOnOff");
            this.uxRadioGroupOnOff.Name = "uxRadioGroupOnOff";
            this.uxRadioGroupOnOff.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxRadioGroupOnOff.Properties.Appearance.Options.UseBackColor = true;
            this.uxRadioGroupOnOff.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxRadioGroupItemOn,
            this.uxRadioGroupItemOff});
            this.uxRadioGroupOnOff.SelectedIndexChanged += new System.EventHandler(this.uxRadioGroupOnOff_SelectedIndexChanged);
            // 
            // uxRadioGroupItemOn
            // 
            resources.ApplyResources(this.uxRadioGroupItemOn, "uxRadioGroupItemOn");
            this.uxRadioGroupItemOn.Value = true;
            // 
            // uxRadioGroupItemOff
            // 
            resources.ApplyResources(this.uxRadioGroupItemOff, "uxRadioGroupItemOff");
            this.uxRadioGroupItemOff.Value = false;
            // 
            // ModyfikacjaLoginuCdnGoscView
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancelButton;
            this.Controls.Add(this.uxRadioGroupOnOff);
            this.Controls.Add(this.uxAcceptButton);
            this.Controls.Add(this.uxInfoLabel);
            this.Controls.Add(this.uxSqlSaConnection);
            this.Controls.Add(this.uxCancelButton);
            this.MinimumSize = this.Size;
            this.Name = "ModyfikacjaLoginuCdnGoscView";
            this.SupportAnalyses = false;
            this.SupportPrinting = Optima.Common.View.PrintingModes.None;
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxSqlSaConnection, 0);
            this.Controls.SetChildIndex(this.uxInfoLabel, 0);
            this.Controls.SetChildIndex(this.uxAcceptButton, 0);
            this.Controls.SetChildIndex(this.uxRadioGroupOnOff, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupOnOff.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
