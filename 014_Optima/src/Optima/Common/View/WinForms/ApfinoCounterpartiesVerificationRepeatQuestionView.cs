/*
 * Shows a small dialog that asks how a verification should be repeated and keeps the answer for
 * the caller to read after the form closes. Each of the two buttons stores its choice in one field
 * and closes the form, and the RepeatVerification property returns that field. If the form is
 * closed any other way, the field keeps its starting value BACK.
 */
using System;
using Optima.Common.Logic.Apfino;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms
{
    [ViewAttribute(ViewId.ApfinoCounterpartiesVerificationRepeatQuestionView)]
    [ProcedureAttribute(ProcedureId.ApfinoCounterpartiesVerificationRepeatQuestion)]
    public class ApfinoCounterpartiesVerificationRepeatQuestionView : OpForm, IApfinoCounterpartiesVerificationRepeatQuestionView
    {
        private ApfinoCounterpartiesVerificationRepeatQuestionPresenter _presenter = null;

        /// <summary>
        /// Set to BACK here and again in both constructors, and changed only by the two button
        /// handlers, so BACK means no choice was made.
        /// </summary>
        private RepeatVerification m_RepeatVerification = RepeatVerification.BACK;

        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.OpImage opImage1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTitleLabel;
        private Optima.Common.View.WinForms.Controls.OpButton uxVerifyOnlyNotVerified;
        private Optima.Common.View.WinForms.Controls.OpPanel opPanel1;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpButton uxVerifyAllButton;

        public ApfinoCounterpartiesVerificationRepeatQuestionView()
            : base()
        {
            _presenter = null;
            m_RepeatVerification = RepeatVerification.BACK;
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one also creates the presenter, passing this
        /// view, once InitializeComponent has built the controls.
        /// </summary>
        public ApfinoCounterpartiesVerificationRepeatQuestionView(ViewContext context)
            : base(context)
        {
            _presenter = null;
            m_RepeatVerification = RepeatVerification.BACK;
            InitializeComponent();

            _presenter = new ApfinoCounterpartiesVerificationRepeatQuestionPresenter(this);
        }

        #region IApfinoCounterpartiesVerificationRepeatQuestionView members
        public RepeatVerification RepeatVerification
        {
            get { return m_RepeatVerification; }
        }
        #endregion IApfinoCounterpartiesVerificationRepeatQuestionView members

        /// <summary>
        /// Both buttons also get DialogResult OK in InitializeComponent, so the dialog result
        /// cannot tell the two choices apart; only the stored value can.
        /// </summary>
        private void uxVerifyAllButton_Click(object sender, EventArgs e)
        {
            m_RepeatVerification = RepeatVerification.ALL;
            Close();
        }

        private void uxVerifyOnlyNotVerified_Click(object sender, EventArgs e)
        {
            m_RepeatVerification = RepeatVerification.ONLY_NOT_VERIFIED;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoCounterpartiesVerificationRepeatQuestionView));
            this.opImage1 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxTitleLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxVerifyOnlyNotVerified = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opPanel1 = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            this.uxVerifyAllButton = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opPanel1)).BeginInit();
            this.opPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxVerifyOnlyNotVerified, resources.GetString("uxVerifyOnlyNotVerified.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxVerifyAllButton, resources.GetString("uxVerifyAllButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // opImage1
            // 
            resources.ApplyResources(this.opImage1, "opImage1");
            this.opImage1.BackColor = System.Drawing.Color.White;
            this.opImage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.opImage1.Name = "opImage1";
            this.opImage1.TabStop = false;
            // 
            // uxTitleLabel
            // 
            this.uxTitleLabel.Appearance.BackColor = System.Drawing.Color.White;
            this.uxTitleLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTitleLabel.Appearance.Font")));
            this.uxTitleLabel.Appearance.Options.UseBackColor = true;
            this.uxTitleLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxTitleLabel, "uxTitleLabel");
            this.uxTitleLabel.Name = "uxTitleLabel";
            // 
            // uxVerifyOnlyNotVerified
            // 
            resources.ApplyResources(this.uxVerifyOnlyNotVerified, "uxVerifyOnlyNotVerified");
            this.uxVerifyOnlyNotVerified.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxVerifyOnlyNotVerified.Appearance.Font")));
            this.uxVerifyOnlyNotVerified.Appearance.Options.UseFont = true;
            this.uxVerifyOnlyNotVerified.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxVerifyOnlyNotVerified.Image = "";
            this.uxVerifyOnlyNotVerified.Name = "uxVerifyOnlyNotVerified";
            this.uxVerifyOnlyNotVerified.Click += new System.EventHandler(this.uxVerifyOnlyNotVerified_Click);
            // 
            // opPanel1
            // 
            this.opPanel1.Controls.Add(this.opLabel1);
            resources.ApplyResources(this.opPanel1, "opPanel1");
            this.opPanel1.Name = "opPanel1";
            // 
            // opLabel1
            // 
            this.opLabel1.Appearance.Options.UseTextOptions = true;
            this.opLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxVerifyAllButton
            // 
            resources.ApplyResources(this.uxVerifyAllButton, "uxVerifyAllButton");
            this.uxVerifyAllButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxVerifyAllButton.Image = "";
            this.uxVerifyAllButton.Name = "uxVerifyAllButton";
            this.uxVerifyAllButton.Click += new System.EventHandler(this.uxVerifyAllButton_Click);
            // 
            // ApfinoCounterpartiesVerificationRepeatQuestionView
            // 
            this.AutoPersistSettings = false;
            this.AutoPersistSettingsForChildren = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxVerifyAllButton);
            this.Controls.Add(this.opPanel1);
            this.Controls.Add(this.uxVerifyOnlyNotVerified);
            this.Controls.Add(this.uxTitleLabel);
            this.Controls.Add(this.opImage1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoCounterpartiesVerificationRepeatQuestionView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoCounterpartiesVerificationRepeatQuestionView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.opImage1, 0);
            this.Controls.SetChildIndex(this.uxTitleLabel, 0);
            this.Controls.SetChildIndex(this.uxVerifyOnlyNotVerified, 0);
            this.Controls.SetChildIndex(this.opPanel1, 0);
            this.Controls.SetChildIndex(this.uxVerifyAllButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opPanel1)).EndInit();
            this.opPanel1.ResumeLayout(false);
            this.opPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
