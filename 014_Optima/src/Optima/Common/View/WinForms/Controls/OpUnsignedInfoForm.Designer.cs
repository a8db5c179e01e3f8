namespace Optima.Common.View.WinForms.Controls
{
    partial class OpUnsignedInfoForm
    {

        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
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
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpUnsignedInfoForm));
            this.opLabel1 = new OpLabel();
            this.opLabel2 = new OpLabel();
            this.opLabel3 = new OpLabel();
            this.opLabel4 = new OpLabel();
            this.uxOpisIdentyfikatora = new OpLabel();
            this.opLabel6 = new OpLabel();
            this.uxNIP = new OpTextBox();
            this.uxImie = new OpTextBox();
            this.uxNazwisko = new OpTextBox();
            this.uxDataUr = new OpDateEdit();
            this.uxKwota = new OpSpin();
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider();
            this.uxSave = new OpButton();
            this.uxCancel = new OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwisko.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataUr.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataUr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKwota.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            // 
            // uxRibbon
            // 
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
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
            // uxOpisIdentyfikatora
            // 
            resources.ApplyResources(this.uxOpisIdentyfikatora, "uxOpisIdentyfikatora");
            this.uxOpisIdentyfikatora.Name = "uxOpisIdentyfikatora";
            // 
            // opLabel6
            // 
            this.opLabel6.Appearance.ForeColor = System.Drawing.Color.Red;
            this.opLabel6.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.opLabel6, "opLabel6");
            this.opLabel6.Name = "opLabel6";
            // 
            // uxNIP
            // 
            resources.ApplyResources(this.uxNIP, "uxNIP");
            this.uxNIP.MenuManager = this.uxRibbon;
            this.uxNIP.Name = "uxNIP";
            // 
            // uxImie
            // 
            resources.ApplyResources(this.uxImie, "uxImie");
            this.uxImie.MenuManager = this.uxRibbon;
            this.uxImie.Name = "uxImie";
            // 
            // uxNazwisko
            // 
            resources.ApplyResources(this.uxNazwisko, "uxNazwisko");
            this.uxNazwisko.MenuManager = this.uxRibbon;
            this.uxNazwisko.Name = "uxNazwisko";
            // 
            // uxDataUr
            // 
            resources.ApplyResources(this.uxDataUr, "uxDataUr");
            this.uxDataUr.MenuManager = this.uxRibbon;
            this.uxDataUr.Name = "uxDataUr";
            this.uxDataUr.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDataUr.Properties.Buttons"))))});
            this.uxDataUr.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxValidationProvider.SetRequired(this.uxDataUr, true);
            // 
            // uxKwota
            // 
            resources.ApplyResources(this.uxKwota, "uxKwota");
            this.uxKwota.MenuManager = this.uxRibbon;
            this.uxKwota.Name = "uxKwota";
            this.uxKwota.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxKwota.Properties.Mask.EditMask = resources.GetString("uxKwota.Properties.Mask.EditMask");
            this.uxKwota.Properties.MaxValue = new decimal(new int[] {
            276447231,
            23283,
            0,
            262144});
            // 
            // uxSave
            // 
            this.uxSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.uxSave, "uxSave");
            this.uxSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSave.ImageOptions.Image")));
            this.uxSave.Name = "uxSave";
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.uxCancel, "uxCancel");
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.Name = "uxCancel";
            // 
            // OpUnsignedInfoForm
            // 
            this.AcceptButton = this.uxSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxSave);
            this.Controls.Add(this.uxKwota);
            this.Controls.Add(this.uxDataUr);
            this.Controls.Add(this.uxNazwisko);
            this.Controls.Add(this.uxImie);
            this.Controls.Add(this.uxNIP);
            this.Controls.Add(this.opLabel6);
            this.Controls.Add(this.uxOpisIdentyfikatora);
            this.Controls.Add(this.opLabel4);
            this.Controls.Add(this.opLabel3);
            this.Controls.Add(this.opLabel2);
            this.Controls.Add(this.opLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OpUnsignedInfoForm";
            this.Controls.SetChildIndex(this.opLabel1, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.opLabel2, 0);
            this.Controls.SetChildIndex(this.opLabel3, 0);
            this.Controls.SetChildIndex(this.opLabel4, 0);
            this.Controls.SetChildIndex(this.uxOpisIdentyfikatora, 0);
            this.Controls.SetChildIndex(this.opLabel6, 0);
            this.Controls.SetChildIndex(this.uxNIP, 0);
            this.Controls.SetChildIndex(this.uxImie, 0);
            this.Controls.SetChildIndex(this.uxNazwisko, 0);
            this.Controls.SetChildIndex(this.uxDataUr, 0);
            this.Controls.SetChildIndex(this.uxKwota, 0);
            this.Controls.SetChildIndex(this.uxSave, 0);
            this.Controls.SetChildIndex(this.uxCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwisko.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataUr.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataUr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKwota.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
