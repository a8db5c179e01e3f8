 using System.ComponentModel;
 using Optima.Common.View.WinForms.Controls;

 namespace Optima.Common.View.WinForms
 {
     partial class MessageView
     {
         protected override void Dispose(bool disposing)
         {
             if (disposing && (components != null))
             {
                 components.Dispose();
             }
             base.Dispose(disposing);
         }

         #region Windows Form Designer generated code

         /// <summary>
         /// Required method for Designer support - do not modify
         /// the contents of this method with the code editor.
         /// </summary>
         private void InitializeComponent()
         {
             System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(MessageView));
             this.xMessage = new Optima.Common.View.WinForms.Controls.OpTextArea();
             this.xButton1 = new Optima.Common.View.WinForms.Controls.OpButton();
             this.xShowDetails = new Optima.Common.View.WinForms.Controls.OpCheckButton();
             this.xDetails = new Optima.Common.View.WinForms.Controls.OpTabControl();
             this.xReasonTabPage = new Optima.Common.View.WinForms.Controls.OpTabPage();
             this.xReason = new Optima.Common.View.WinForms.Controls.OpTextArea();
             this.xRemedyTabPage = new Optima.Common.View.WinForms.Controls.OpTabPage();
             this.xRemedy = new Optima.Common.View.WinForms.Controls.OpTextArea();
             this.xAdvancedTabPage = new Optima.Common.View.WinForms.Controls.OpTabPage();
             this.xAdvanced = new Optima.Common.View.WinForms.Controls.OpTextArea();
             this.xIcon = new Optima.Common.View.WinForms.Controls.OpImage();
             this.xButton3 = new Optima.Common.View.WinForms.Controls.OpButton();
             this.xButton2 = new Optima.Common.View.WinForms.Controls.OpButton();
             this.buttonFaq = new Optima.Common.View.WinForms.Controls.OpButton();
             this.xButtonsPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
             this.buttonSendMail = new Optima.Common.View.WinForms.Controls.OpButton();
             this.xRememberAnswerCheckBox = new Optima.Common.View.WinForms.Controls.OpCheckBox();
             ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.xMessage.Properties)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.xDetails)).BeginInit();
             this.xDetails.SuspendLayout();
             ((System.ComponentModel.ISupportInitialize)(this.xReasonTabPage)).BeginInit();
             this.xReasonTabPage.SuspendLayout();
             ((System.ComponentModel.ISupportInitialize)(this.xReason.Properties)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.xRemedyTabPage)).BeginInit();
             this.xRemedyTabPage.SuspendLayout();
             ((System.ComponentModel.ISupportInitialize)(this.xRemedy.Properties)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.xAdvancedTabPage)).BeginInit();
             this.xAdvancedTabPage.SuspendLayout();
             ((System.ComponentModel.ISupportInitialize)(this.xAdvanced.Properties)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.xIcon)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.xButtonsPanel)).BeginInit();
             this.xButtonsPanel.SuspendLayout();
             ((System.ComponentModel.ISupportInitialize)(this.xRememberAnswerCheckBox)).BeginInit();
             ((System.ComponentModel.ISupportInitialize)(this.xRememberAnswerCheckBox.Properties)).BeginInit();
             this.SuspendLayout();
             // 
             // uxRibbon
             // 
             this.uxRibbon.ExpandCollapseItem.Id = 0;
             resources.ApplyResources(this.uxRibbon, "uxRibbon");
             // 
             // xMessage
             // 
             resources.ApplyResources(this.xMessage, "uxMessage");
             this.xMessage.Name = "uxMessage";
             this.xMessage.Properties.ReadOnly = true;
             this.xMessage.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
             this.xMessage.TabStop = false;
             // 
             // xButton1
             // 
             resources.ApplyResources(this.xButton1, "uxButton1");
             this.xButton1.Name = "uxButton1";
             this.xButton1.Click += new System.EventHandler(this.buttonX_Click);
             // 
             // xShowDetails
             // 
             resources.ApplyResources(this.xShowDetails, "uxShowDetails");
             this.xShowDetails.Name = "uxShowDetails";
             this.xShowDetails.CheckedChanged += new System.EventHandler(this.xShowDetails_CheckedChanged);
             // 
             // xDetails
             // 
             resources.ApplyResources(this.xDetails, "uxDetails");
             this.xDetails.MoveFocusToFirstEditableChild = false;
             this.xDetails.Name = "uxDetails";
             this.xDetails.SelectedTabPage = this.xReasonTabPage;
             this.xDetails.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
             this.xReasonTabPage,
             this.xRemedyTabPage,
             this.xAdvancedTabPage});
             // 
             // xReasonTabPage
             // 
             this.xReasonTabPage.Controls.Add(this.xReason);
             this.xReasonTabPage.Name = "uxReasonTabPage";
             resources.ApplyResources(this.xReasonTabPage, "uxReasonTabPage");
             // 
             // xReason
             // 
             resources.ApplyResources(this.xReason, "uxReason");
             this.xReason.Name = "uxReason";
             this.xReason.Properties.ReadOnly = true;
             this.xReason.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
             this.xReason.TabStop = false;
             // 
             // xRemedyTabPage
             // 
             this.xRemedyTabPage.Controls.Add(this.xRemedy);
             this.xRemedyTabPage.Name = "uxRemedyTabPage";
             resources.ApplyResources(this.xRemedyTabPage, "uxRemedyTabPage");
             // 
             // xRemedy
             // 
             resources.ApplyResources(this.xRemedy, "uxRemedy");
             this.xRemedy.Name = "uxRemedy";
             this.xRemedy.Properties.ReadOnly = true;
             this.xRemedy.TabStop = false;
             // 
             // xAdvancedTabPage
             // 
             this.xAdvancedTabPage.Controls.Add(this.xAdvanced);
             this.xAdvancedTabPage.Name = "uxAdvancedTabPage";
             resources.ApplyResources(this.xAdvancedTabPage, "uxAdvancedTabPage");
             // 
             // xAdvanced
             // 
             resources.ApplyResources(this.xAdvanced, "uxAdvanced");
             this.xAdvanced.Name = "uxAdvanced";
             this.xAdvanced.Properties.ReadOnly = true;
             this.xAdvanced.TabStop = false;
             // 
             // xIcon
             // 
             resources.ApplyResources(this.xIcon, "uxIcon");
             this.xIcon.Name = "uxIcon";
             this.xIcon.TabStop = false;
             // 
             // xButton3
             // 
             resources.ApplyResources(this.xButton3, "uxButton3");
             this.xButton3.Name = "uxButton3";
             this.xButton3.Click += new System.EventHandler(this.buttonX_Click);
             // 
             // xButton2
             // 
             resources.ApplyResources(this.xButton2, "uxButton2");
             this.xButton2.Name = "uxButton2";
             this.xButton2.Click += new System.EventHandler(this.buttonX_Click);
             // 
             // buttonFaq
             // 
             resources.ApplyResources(this.buttonFaq, "uxFaqButton");
             this.buttonFaq.Name = "uxFaqButton";
             this.buttonFaq.Click += new System.EventHandler(this.buttonFaq_Click);
             // 
             // xButtonsPanel
             // 
             this.xButtonsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
             this.xButtonsPanel.Controls.Add(this.xButton2);
             this.xButtonsPanel.Controls.Add(this.xButton3);
             this.xButtonsPanel.Controls.Add(this.xButton1);
             resources.ApplyResources(this.xButtonsPanel, "uxButtonsPanel");
             this.xButtonsPanel.Name = "uxButtonsPanel";
             // 
             // buttonSendMail
             // 
             resources.ApplyResources(this.buttonSendMail, "uxSendMailButton");
             this.buttonSendMail.Appearance.Options.UseTextOptions = true;
             this.buttonSendMail.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
             this.buttonSendMail.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSendMailButton.ImageOptions.Image")));
             this.buttonSendMail.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
             this.buttonSendMail.Name = "uxSendMailButton";
             this.buttonSendMail.Click += new System.EventHandler(this.buttonSendMail_Click);
             // 
             // xRememberAnswerCheckBox
             // 
             resources.ApplyResources(this.xRememberAnswerCheckBox, "uxRememberAnswerCheckBox");
             this.xRememberAnswerCheckBox.MenuManager = this.uxRibbon;
             this.xRememberAnswerCheckBox.Name = "uxRememberAnswerCheckBox";
             this.xRememberAnswerCheckBox.Properties.Caption = resources.GetString("uxRememberAnswerCheckBox.Properties.Caption");
             // 
             // $this
             // 
             this.AutoPersistSettings = false;
             resources.ApplyResources(this, "$this");
             this.ControlBox = false;
             this.Controls.Add(this.buttonSendMail);
             this.Controls.Add(this.buttonFaq);
             this.Controls.Add(this.xIcon);
             this.Controls.Add(this.xDetails);
             this.Controls.Add(this.xShowDetails);
             this.Controls.Add(this.xMessage);
             this.Controls.Add(this.xButtonsPanel);
             this.Controls.Add(this.xRememberAnswerCheckBox);
             this.Customizable = false;
             this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
             this.MaximizeBox = false;
             this.MinimizeBox = false;
             this.Name = "MessageView";
             this.Controls.SetChildIndex(this.xRememberAnswerCheckBox, 0);
             this.Controls.SetChildIndex(this.xButtonsPanel, 0);
             this.Controls.SetChildIndex(this.xMessage, 0);
             this.Controls.SetChildIndex(this.xShowDetails, 0);
             this.Controls.SetChildIndex(this.xDetails, 0);
             this.Controls.SetChildIndex(this.xIcon, 0);
             this.Controls.SetChildIndex(this.uxRibbon, 0);
             this.Controls.SetChildIndex(this.buttonFaq, 0);
             this.Controls.SetChildIndex(this.buttonSendMail, 0);
             ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.xMessage.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.xDetails)).EndInit();
             this.xDetails.ResumeLayout(false);
             ((System.ComponentModel.ISupportInitialize)(this.xReasonTabPage)).EndInit();
             this.xReasonTabPage.ResumeLayout(false);
             ((System.ComponentModel.ISupportInitialize)(this.xReason.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.xRemedyTabPage)).EndInit();
             this.xRemedyTabPage.ResumeLayout(false);
             ((System.ComponentModel.ISupportInitialize)(this.xRemedy.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.xAdvancedTabPage)).EndInit();
             this.xAdvancedTabPage.ResumeLayout(false);
             ((System.ComponentModel.ISupportInitialize)(this.xAdvanced.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.xIcon)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.xButtonsPanel)).EndInit();
             this.xButtonsPanel.ResumeLayout(false);
             ((System.ComponentModel.ISupportInitialize)(this.xRememberAnswerCheckBox.Properties)).EndInit();
             ((System.ComponentModel.ISupportInitialize)(this.xRememberAnswerCheckBox)).EndInit();
             this.ResumeLayout(false);
             this.PerformLayout();

         }

         #endregion

         private Controls.OpTextArea xMessage;
         private Controls.OpButton xButton3;
         private Controls.OpButton xButton2;
         private Controls.OpButton xButton1;
         private Controls.OpCheckButton xShowDetails;
         private Controls.OpTabControl xDetails;
         private Controls.OpTabPage xReasonTabPage;
         private Controls.OpTextArea xReason;
         private Controls.OpTabPage xRemedyTabPage;
         private Controls.OpTextArea xRemedy;
         private Controls.OpTabPage xAdvancedTabPage;
         private Controls.OpTextArea xAdvanced;
         private Controls.OpImage xIcon;
         private Controls.OpButton buttonFaq;
         private OpPanel xButtonsPanel;
         private OpButton buttonSendMail;
         
         private IContainer components = null;
         private OpCheckBox xRememberAnswerCheckBox;
     }
 }
