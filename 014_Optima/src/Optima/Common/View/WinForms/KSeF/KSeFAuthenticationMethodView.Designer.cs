namespace Optima.Common.View.WinForms.KSeF
{
    partial class KSeFAuthenticationMethodView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KSeFAuthenticationMethodView));
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAuthenticationMethod = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.itemKSeFCertificate = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.itemQualifiedSignature = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.itemToken = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxToken = new Optima.Common.View.WinForms.Controls.OpTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAuthenticationMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxToken.Properties)).BeginInit();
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
            // uxAuthenticationMethod
            // 
            resources.ApplyResources(this.uxAuthenticationMethod, "uxAuthenticationMethod");
            this.uxAuthenticationMethod.Name = "uxAuthenticationMethod";
            this.uxAuthenticationMethod.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxAuthenticationMethod.Properties.Appearance.Options.UseBackColor = true;
            this.uxAuthenticationMethod.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxAuthenticationMethod.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.itemKSeFCertificate,
            this.itemQualifiedSignature,
            this.itemToken});
            // 
            // itemKSeFCertificate
            // 
            resources.ApplyResources(this.itemKSeFCertificate, "itemKSeFCertificate");
            this.itemKSeFCertificate.Value = 1;
            // 
            // itemQualifiedSignature
            // 
            resources.ApplyResources(this.itemQualifiedSignature, "itemQualifiedSignature");
            this.itemQualifiedSignature.Value = 2;
            // 
            // itemToken
            // 
            resources.ApplyResources(this.itemToken, "itemToken");
            this.itemToken.Value = 3;
            // 
            // uxToken
            // 
            resources.ApplyResources(this.uxToken, "uxToken");
            this.uxToken.MenuManager = this.uxRibbon;
            this.uxToken.Name = "uxToken";
            // 
            // KSeFAuthenticationMethodView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxToken);
            this.Controls.Add(this.uxAuthenticationMethod);
            this.Controls.Add(this.opLabel2);
            this.Controls.Add(this.opLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("KSeFAuthenticationMethodView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.Name = "KSeFAuthenticationMethodView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            this.Controls.SetChildIndex(this.opLabel2, 0);
            this.Controls.SetChildIndex(this.uxAuthenticationMethod, 0);
            this.Controls.SetChildIndex(this.uxToken, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAuthenticationMethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxToken.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpRadioGroup uxAuthenticationMethod;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem itemKSeFCertificate;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem itemQualifiedSignature;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem itemToken;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxToken;
    }
}
