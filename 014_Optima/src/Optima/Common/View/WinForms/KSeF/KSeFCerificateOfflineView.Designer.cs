namespace Optima.Common.View.WinForms.KSeF
{
    partial class KSeFCerificateOfflineView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KSeFCerificateOfflineView));
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel4 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel5 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxCertificatePicker = new Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker();
            this.uxPriveteKeyPicker = new Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker();
            this.uxSavePasswordInWindowsUserProfile = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCertificatePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPriveteKeyPicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordInWindowsUserProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordInWindowsUserProfile.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // 
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // opLabel4
            // 
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // opLabel5
            // 
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // uxPassword
            // 
            resources.ApplyResources(this.uxPassword, "uxPassword");
            this.uxPassword.MenuManager = this.uxRibbon;
            this.uxPassword.Name = "uxPassword";
            // 
            // uxCertificatePicker
            // 
            resources.ApplyResources(this.uxCertificatePicker, "uxCertificatePicker");
            this.uxCertificatePicker.Appearance.Options.UseBackColor = true;
            this.uxCertificatePicker.ContainerControl = this;
            this.uxCertificatePicker.ContextMode = (int)Optima.Common.View.WinForms.Controls.PickerContextMode.Private;
            this.uxCertificatePicker.DefaultPath = "";
            this.uxCertificatePicker.Filter = "Certyfikat (*.crt)|*.crt|All types(*.*)|*.*";
            this.uxCertificatePicker.Name = "uxCertificatePicker";
            this.uxCertificatePicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.uxCertificatePicker.UseDataFromTerminalClient = false;
            this.uxCertificatePicker.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
            this.uxCertificatePicker.ValidateSelectedPath = true;
            // 
            // uxPriveteKeyPicker
            // 
            resources.ApplyResources(this.uxPriveteKeyPicker, "uxPriveteKeyPicker");
            this.uxPriveteKeyPicker.Appearance.Options.UseBackColor = true;
            this.uxPriveteKeyPicker.ContainerControl = this;
            this.uxPriveteKeyPicker.ContextMode = (int)Optima.Common.View.WinForms.Controls.PickerContextMode.Private;
            this.uxPriveteKeyPicker.DefaultPath = "";
            this.uxPriveteKeyPicker.Filter = "Klucze (*.key)|*.key|All types(*.*)|*.*";
            this.uxPriveteKeyPicker.Name = "uxPriveteKeyPicker";
            this.uxPriveteKeyPicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.uxPriveteKeyPicker.UseDataFromTerminalClient = false;
            this.uxPriveteKeyPicker.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
            this.uxPriveteKeyPicker.ValidateSelectedPath = true;
            // 
            // uxSavePasswordInWindowsUserProfile
            // 
            resources.ApplyResources(this.uxSavePasswordInWindowsUserProfile, "uxSavePasswordInWindowsUserProfile");
            this.uxSavePasswordInWindowsUserProfile.MenuManager = this.uxRibbon;
            this.uxSavePasswordInWindowsUserProfile.Name = "uxSavePasswordInWindowsUserProfile";
            this.uxSavePasswordInWindowsUserProfile.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.uxSavePasswordInWindowsUserProfile.Properties.Caption = resources.GetString("uxSavePasswordInWindowsUserProfile.Properties.Caption");
            // 
            // KSeFCerificateOfflineView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxSavePasswordInWindowsUserProfile);
            this.Controls.Add(this.uxPriveteKeyPicker);
            this.Controls.Add(this.uxCertificatePicker);
            this.Controls.Add(this.uxPassword);
            this.Controls.Add(this.opLabel5);
            this.Controls.Add(this.opLabel4);
            this.Controls.Add(this.opLabel3);
            this.Controls.Add(this.opLabel2);
            this.Controls.Add(this.opLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("KSeFCerificateOfflineView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.Name = "KSeFCerificateOfflineView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            this.Controls.SetChildIndex(this.opLabel2, 0);
            this.Controls.SetChildIndex(this.opLabel3, 0);
            this.Controls.SetChildIndex(this.opLabel4, 0);
            this.Controls.SetChildIndex(this.opLabel5, 0);
            this.Controls.SetChildIndex(this.uxPassword, 0);
            this.Controls.SetChildIndex(this.uxCertificatePicker, 0);
            this.Controls.SetChildIndex(this.uxPriveteKeyPicker, 0);
            this.Controls.SetChildIndex(this.uxSavePasswordInWindowsUserProfile, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCertificatePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPriveteKeyPicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordInWindowsUserProfile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSavePasswordInWindowsUserProfile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel3;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel4;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel5;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxPassword;
        private Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker uxCertificatePicker;
        private Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker uxPriveteKeyPicker;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxSavePasswordInWindowsUserProfile;
    }
}
