namespace Optima.Common.View.WinForms.iKsiegowosc24
{
    partial class iKsg24ChatNowyWatekView
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(iKsg24ChatNowyWatekView));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.uxHeaderHtmlControl = new DevExpress.XtraEditors.HtmlContentControl();
            this.uxRecipientClientHtmlControl = new DevExpress.XtraEditors.HtmlContentControl();
            this.uxRecipientClientDropDown = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxSubject = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxSubjectHtmlContentControl = new DevExpress.XtraEditors.HtmlContentControl();
            this.uxContentHtmlContentControl = new DevExpress.XtraEditors.HtmlContentControl();
            this.uxContent = new DevExpress.XtraEditors.MemoEdit();
            this.uxContentPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            this.uxOKGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxErrorPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegistrationCodeBottomLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage2 = new Optima.Common.View.WinForms.Controls.OpImage();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHeaderHtmlControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRecipientClientHtmlControl)).BeginInit();
            this.uxRecipientClientHtmlControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRecipientClientDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSubjectHtmlContentControl)).BeginInit();
            this.uxSubjectHtmlContentControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxContentHtmlContentControl)).BeginInit();
            this.uxContentHtmlContentControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxContent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxContentPanel)).BeginInit();
            this.uxContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOKGroup)).BeginInit();
            this.uxOKGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).BeginInit();
            this.uxErrorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // uxHeaderHtmlControl
            // 
            resources.ApplyResources(this.uxHeaderHtmlControl, "uxHeaderHtmlControl");
            this.uxHeaderHtmlControl.AutoScroll = false;
            this.uxHeaderHtmlControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxHeaderHtmlControl.HtmlTemplate.Styles = resources.GetString("uxHeaderHtmlControl.HtmlTemplate.Styles");
            this.uxHeaderHtmlControl.HtmlTemplate.Template = resources.GetString("uxHeaderHtmlControl.HtmlTemplate.Template");
            this.uxHeaderHtmlControl.Name = "uxHeaderHtmlControl";
            this.uxHeaderHtmlControl.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.UxHeaderHtmlControl_ElementMouseClick);
            // 
            // uxRecipientClientHtmlControl
            // 
            resources.ApplyResources(this.uxRecipientClientHtmlControl, "uxRecipientClientHtmlControl");
            this.uxRecipientClientHtmlControl.AutoScroll = false;
            this.uxRecipientClientHtmlControl.Controls.Add(this.uxRecipientClientDropDown);
            this.uxRecipientClientHtmlControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxRecipientClientHtmlControl.HtmlTemplate.Styles = resources.GetString("uxRecipientClientHtmlControl.HtmlTemplate.Styles");
            this.uxRecipientClientHtmlControl.HtmlTemplate.Template = resources.GetString("uxRecipientClientHtmlControl.HtmlTemplate.Template");
            this.uxRecipientClientHtmlControl.Name = "uxRecipientClientHtmlControl";
            this.uxRecipientClientHtmlControl.TabStop = false;
            // 
            // uxRecipientClientDropDown
            // 
            resources.ApplyResources(this.uxRecipientClientDropDown, "uxRecipientClientDropDown");
            this.uxRecipientClientDropDown.Name = "uxRecipientClientDropDown";
            this.uxRecipientClientDropDown.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxRecipientClientDropDown.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxRecipientClientDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxRecipientClientDropDown.Properties.Buttons"))))});
            this.uxRecipientClientDropDown.Properties.DropDownRows = 10;
            this.uxRecipientClientDropDown.Properties.NullText = resources.GetString("uxRecipientClientDropDown.Properties.NullText");
            this.uxValidationProvider.SetRequired(this.uxRecipientClientDropDown, true);
            // 
            // uxSubject
            // 
            resources.ApplyResources(this.uxSubject, "uxSubject");
            this.uxSubject.MenuManager = this.uxRibbon;
            this.uxSubject.Name = "uxSubject";
            this.uxSubject.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxSubject.Properties.MaxLength = 100;
            this.uxSubject.Properties.NullText = resources.GetString("uxSubject.Properties.NullText");
            this.uxValidationProvider.SetRequired(this.uxSubject, true);
            // 
            // uxSubjectHtmlContentControl
            // 
            resources.ApplyResources(this.uxSubjectHtmlContentControl, "uxSubjectHtmlContentControl");
            this.uxSubjectHtmlContentControl.AutoScroll = false;
            this.uxSubjectHtmlContentControl.Controls.Add(this.uxSubject);
            this.uxSubjectHtmlContentControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxSubjectHtmlContentControl.HtmlTemplate.Styles = resources.GetString("uxSubjectHtmlContentControl.HtmlTemplate.Styles");
            this.uxSubjectHtmlContentControl.HtmlTemplate.Template = resources.GetString("uxSubjectHtmlContentControl.HtmlTemplate.Template");
            this.uxSubjectHtmlContentControl.Name = "uxSubjectHtmlContentControl";
            this.uxSubjectHtmlContentControl.TabStop = false;
            // 
            // uxContentHtmlContentControl
            // 
            this.uxContentHtmlContentControl.AutoScroll = false;
            this.uxContentHtmlContentControl.Controls.Add(this.uxContent);
            this.uxContentHtmlContentControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.uxContentHtmlContentControl, "uxContentHtmlContentControl");
            this.uxContentHtmlContentControl.HtmlTemplate.Styles = resources.GetString("uxContentHtmlContentControl.HtmlTemplate.Styles");
            this.uxContentHtmlContentControl.HtmlTemplate.Template = resources.GetString("uxContentHtmlContentControl.HtmlTemplate.Template");
            this.uxContentHtmlContentControl.Name = "uxContentHtmlContentControl";
            this.uxContentHtmlContentControl.TabStop = false;
            this.uxContentHtmlContentControl.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.OnElementMouseClick);
            // 
            // uxContent
            // 
            resources.ApplyResources(this.uxContent, "uxContent");
            this.uxContent.Name = "uxContent";
            this.uxContent.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxContent.Properties.Appearance.Font")));
            this.uxContent.Properties.Appearance.Options.UseFont = true;
            this.uxContent.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxContent.Properties.NullValuePrompt = resources.GetString("uxContent.Properties.NullValuePrompt");
            this.uxContent.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.uxContent.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
            this.uxValidationProvider.SetRequired(this.uxContent, true);
            // 
            // uxContentPanel
            // 
            resources.ApplyResources(this.uxContentPanel, "uxContentPanel");
            this.uxContentPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxContentPanel.Controls.Add(this.uxContentHtmlContentControl);
            this.uxContentPanel.Name = "uxContentPanel";
            // 
            // uxOKGroup
            // 
            this.uxOKGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxOKGroup.Controls.Add(this.uxHeaderHtmlControl);
            this.uxOKGroup.Controls.Add(this.uxSubjectHtmlContentControl);
            this.uxOKGroup.Controls.Add(this.uxRecipientClientHtmlControl);
            this.uxOKGroup.Controls.Add(this.uxContentPanel);
            resources.ApplyResources(this.uxOKGroup, "uxOKGroup");
            this.uxOKGroup.Name = "uxOKGroup";
            // 
            // uxErrorPanel
            // 
            resources.ApplyResources(this.uxErrorPanel, "uxErrorPanel");
            this.uxErrorPanel.Controls.Add(this.opLabel2);
            this.uxErrorPanel.Controls.Add(this.uxRegistrationCodeBottomLabel1);
            this.uxErrorPanel.Controls.Add(this.opImage2);
            this.uxErrorPanel.Name = "uxErrorPanel";
            // 
            // opLabel2
            // 
            this.opLabel2.AllowHtmlString = true;
            this.opLabel2.Appearance.Options.UseTextOptions = true;
            this.opLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // uxRegistrationCodeBottomLabel1
            // 
            this.uxRegistrationCodeBottomLabel1.AllowHtmlString = true;
            this.uxRegistrationCodeBottomLabel1.Appearance.Options.UseTextOptions = true;
            this.uxRegistrationCodeBottomLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRegistrationCodeBottomLabel1, "uxRegistrationCodeBottomLabel1");
            this.uxRegistrationCodeBottomLabel1.Name = "uxRegistrationCodeBottomLabel1";
            // 
            // opImage2
            // 
            this.opImage2.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            resources.ApplyResources(this.opImage2, "opImage2");
            this.opImage2.Name = "opImage2";
            this.opImage2.TabStop = false;
            // 
            // iKsg24ChatNowyWatekView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxOKGroup);
            this.Controls.Add(this.uxErrorPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("iKsg24ChatNowyWatekView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.Name = "iKsg24ChatNowyWatekView";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.Controls.SetChildIndex(this.uxErrorPanel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxOKGroup, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHeaderHtmlControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRecipientClientHtmlControl)).EndInit();
            this.uxRecipientClientHtmlControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxRecipientClientDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSubjectHtmlContentControl)).EndInit();
            this.uxSubjectHtmlContentControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxContentHtmlContentControl)).EndInit();
            this.uxContentHtmlContentControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxContent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxContentPanel)).EndInit();
            this.uxContentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOKGroup)).EndInit();
            this.uxOKGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).EndInit();
            this.uxErrorPanel.ResumeLayout(false);
            this.uxErrorPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraEditors.HtmlContentControl uxHeaderHtmlControl;
        private DevExpress.XtraEditors.HtmlContentControl uxRecipientClientHtmlControl;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxRecipientClientDropDown;
        private DevExpress.XtraEditors.HtmlContentControl uxSubjectHtmlContentControl;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxSubject;
        private DevExpress.XtraEditors.HtmlContentControl uxContentHtmlContentControl;
        private DevExpress.XtraEditors.MemoEdit uxContent;
        private Optima.Common.View.WinForms.Controls.OpPanel uxContentPanel;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
        private Optima.Common.View.WinForms.Controls.OpGroup uxOKGroup;
        private Optima.Common.View.WinForms.Controls.OpPanel uxErrorPanel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxRegistrationCodeBottomLabel1;
        private Optima.Common.View.WinForms.Controls.OpImage opImage2;
    }
}
