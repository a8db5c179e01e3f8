/*
 * Lets a filter name be edited next to its previous value: the old name is shown in uxSStaraNazwa
 * and the new one is typed into uxSNowaNazwa. Both are exposed to a ZmienNazweFiltraPresenter
 * through IZmienNazweFiltraView. The new name is required and at most 255 characters long. A
 * NotEquals rule against the old-name box makes it differ from the old name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components.Validation;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Filters;

[View(ViewId.ZmienNazweFiltraView), Procedure(ProcedureId.FilterListSettings)]
public class ZmienNazweFiltraView : OpEditForm, IZmienNazweFiltraView
{
#pragma warning disable 0108
        private ZmienNazweFiltraPresenter presenter;
#pragma warning restore 0108
        /// <summary>
        /// Backs LastFilterName, so the stored value stays as it was set even if the text box is
        /// edited.
        /// </summary>
        private string lastFilterName;
        /// <summary>
        /// These explicit interface events forward to the form's own Shown and Load events, so
        /// presenter handlers attach to the real form events.
        /// </summary>
        event EventHandler IEditView.Shown
        {
            add => this.Shown += value;
            remove => this.Shown -= value;
        }

        event EventHandler IView.Load
        {
            add => this.Load += value;
            remove => this.Load -= value;
        }

        bool IView.Visible => this.Visible;

        void IView.Close()
        {
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned here beyond null, so only the base class disposal does
            // work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Window Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ZmienNazweFiltraView));
            Optima.Common.View.WinForms.Components.Validation.Rule.OpCompareAgainstControlValidationRule opCompareAgainstControlValidationRule1 = new Optima.Common.View.WinForms.Components.Validation.Rule.OpCompareAgainstControlValidationRule();
            this.uxSStaraNazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxSheet1 = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTab1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxName__Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSNowaNazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.opImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSStaraNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSheet1)).BeginInit();
            this.uxSheet1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTab1)).BeginInit();
            this.uxTab1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSNowaNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImageListFromGlobalResource1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            this.uxRibbonToolsPage.Visible = false;
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSNowaNazwa, resources.GetString("uxSNowaNazwa.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.opImageListFromGlobalResource1;
            this.uxRibbon.LargeImages = this.opImageListFromGlobalResource1;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxSStaraNazwa
            // 
            resources.ApplyResources(this.uxSStaraNazwa, "uxSStaraNazwa");
            this.uxSStaraNazwa.MenuManager = this.uxRibbon;
            this.uxSStaraNazwa.Name = "uxSStaraNazwa";
            // 
            // uxSheet1
            // 
            resources.ApplyResources(this.uxSheet1, "uxSheet1");
            this.uxSheet1.Name = "uxSheet1";
            this.uxSheet1.SelectedTabPage = this.uxTab1;
            this.uxSheet1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTab1});
            // 
            // uxTab1
            // 
            this.uxTab1.Controls.Add(this.uxName__Prompt);
            this.uxTab1.Controls.Add(this.uxSNowaNazwa);
            this.uxTab1.Controls.Add(this.uxSStaraNazwa);
            this.uxTab1.Name = "uxTab1";
            resources.ApplyResources(this.uxTab1, "uxTab1");
            // 
            // uxName__Prompt
            // 
            this.uxName__Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxName__Prompt.Appearance.Font")));
            this.uxName__Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxName__Prompt, "uxName__Prompt");
            this.uxName__Prompt.Name = "uxName__Prompt";
            // 
            // uxSNowaNazwa
            // 
            resources.ApplyResources(this.uxSNowaNazwa, "uxSNowaNazwa");
            this.uxSNowaNazwa.Name = "uxSNowaNazwa";
            this.uxSNowaNazwa.Properties.MaxLength = 255;
            this.uxValidationProvider.SetRequired(this.uxSNowaNazwa, true);
            opCompareAgainstControlValidationRule1.CompareControlOperator = DevExpress.XtraEditors.DXErrorProvider.CompareControlOperator.NotEquals;
            opCompareAgainstControlValidationRule1.Control = this.uxSStaraNazwa;
            resources.ApplyResources(opCompareAgainstControlValidationRule1, "opCompareAgainstControlValidationRule1");
            this.uxValidationProvider.SetValidationRule(this.uxSNowaNazwa, opCompareAgainstControlValidationRule1);
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // ZmienNazweFiltraView
            // 
            this.AcceptButton = null;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxSheet1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ZmienNazweFiltraView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSheet1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSStaraNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSheet1)).EndInit();
            this.uxSheet1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTab1)).EndInit();
            this.uxTab1.ResumeLayout(false);
            this.uxTab1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSNowaNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImageListFromGlobalResource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private OpTabControl uxSheet1;
        private OpTabPage uxTab1;
        private OpLabel uxName__Prompt;
        private OpTextBox uxSNowaNazwa;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource opImageListFromGlobalResource1;
        private OpTextBox uxSStaraNazwa;
        /// <summary>
        /// This constructor is used by the designer: controls are built, but no presenter is
        /// attached.
        /// </summary>
        public ZmienNazweFiltraView()
        {
            this.presenter = null;
            this.lastFilterName = String.Empty;
            this.components = null;
            this.InitializeComponent();
        }

        public ZmienNazweFiltraView(ViewContext context)
            : base(context)
        {
            this.presenter = null;
            this.lastFilterName = String.Empty;
            this.components = null;
            this.InitializeComponent();

            // The presenter is attached only after InitializeComponent, so the controls already
            // exist. Analysis and printing are switched off for this dialog.
            this.presenter = new ZmienNazweFiltraPresenter(this);
            this.AttachPresenter(this.presenter);
            this.SupportAnalyses = false;
            this.SupportPrinting = PrintingModes.DoNotSupport;
        }

        /// <summary>
        /// Reads and writes the editable box directly, so the value reflects whatever the user
        /// typed.
        /// </summary>
        public string CurrentFilterName
        {
            get
            {
                return this.uxSNowaNazwa.Text;
            }
            set
            {
                this.uxSNowaNazwa.Text = value;
            }
        }

        public string LastFilterName
        {
            get
            {
                return this.lastFilterName;
            }
            set
            {
                // Setting the old name also fills the box that the NotEquals validation rule
                // compares the new name against.
                this.lastFilterName = value;
                this.uxSStaraNazwa.Text = value;
            }
        }
    }
