/*
 * Dialog that shows a query in one editable box and returns the edited text through Zapytanie. The
 * caller fills the box with Init or the setter, then checks WindowAccepted after the dialog
 * closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Forms;
using Optima.Common.View.Presenters;
using DevExpress.XtraWizard;
using DevExpress.XtraScheduler;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Menu;

namespace Optima.Common.View.WinForms.Analizy
{
    [Procedure(ProcedureId.OpisyPolaPlatnosciSerii)]
    [View(ViewId.EdycjaZapytaniaAnalizyTestView)]
    public class EdycjaZapytaniaAnalizyTestView : OpEditForm, IEdycjaZapytaniaAnalizyTestView 
    {
        private System.ComponentModel.IContainer components = null;
        private OpButton uxOK;
        private OpButton uxCancel;
        private OpTextArea uxZapytanie;
        private OpLabel opLabel1;

        public EdycjaZapytaniaAnalizyTestView()
        {
            InitializeComponent();
        }

        public EdycjaZapytaniaAnalizyTestView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Same effect as setting Zapytanie.
        /// </summary>
        public void Init(string zapytanie)
        {
            uxZapytanie.Text = zapytanie;

        }
        public string Zapytanie
        {
            get
            {
                return uxZapytanie.Text;
            }
            set
            {
                uxZapytanie.Text = value;
            }
        }

        #region Event handlers
        public bool WindowAccepted
        {
            get
            {
                // Only OK counts as acceptance; uxOK carries that result, and uxCancel carries
                // Cancel.
                return DialogResult == System.Windows.Forms.DialogResult.OK;

            }
        }
        #endregion

        private void uxCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Close runs before DialogResult is set. The designer also gives uxOK DialogResult.OK.
        /// </summary>
        private void uxOK_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the OK and Cancel buttons, the query box and its label from resources, wires both
        /// click handlers and hides the ribbon tools page.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EdycjaZapytaniaAnalizyTestView));
            this.uxOK = new OpButton();
            this.uxCancel = new OpButton();
            this.uxZapytanie = new OpTextArea();
            this.opLabel1 = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZapytanie.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOK, resources.GetString("uxOK.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZapytanie, resources.GetString("uxZapytanie.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxOK
            // 
            resources.ApplyResources(this.uxOK, "uxOK");
            this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOK.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOK.ImageOptions.Image")));
            this.uxOK.Name = "uxOK";
            this.uxOK.Click += new System.EventHandler(this.uxOK_Click);
            // 
            // uxCancel
            // 
            resources.ApplyResources(this.uxCancel, "uxCancel");
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // uxZapytanie
            // 
            resources.ApplyResources(this.uxZapytanie, "uxZapytanie");
            this.uxZapytanie.MenuManager = this.uxRibbon;
            this.uxZapytanie.Name = "uxZapytanie";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // EdycjaZapytaniaAnalizyTestView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxZapytanie);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxOK);
            this.Name = "EdycjaZapytaniaAnalizyTestView";
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxOK, 0);
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxZapytanie, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxZapytanie.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
