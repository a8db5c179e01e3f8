using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Wydruki
{
    partial class ParametrySzukaniaWydrukowView 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ParametrySzukaniaWydrukowView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.opImageListFromGlobalResource1 = new OpImageListFromGlobalResource(this.components);
            this.uxSaveButton = new OpButton();
            this.uxCancelButton = new OpButton();
            this.uxDokladnaZgodnosc = new OpCheckBox();
            this.uxUwzgledniajWielkosc = new OpCheckBox();
            this.uxUwzgledniaj_Grupa = new OpGroup();
            this.uxUwzgledniajZestawyWydrukow = new OpCheckBox();
            this.uxUwzgledniajProcedury = new OpCheckBox();
            this.uxUwzgledniajWydruki = new OpCheckBox();
            this.uxUwzgledniajKonteksty = new OpCheckBox();
            this.uxTekst = new OpTextBox();
            this.uxTekst_Prompt = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniaj_Grupa)).BeginInit();
            this.uxUwzgledniaj_Grupa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajZestawyWydrukow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajZestawyWydrukow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWydruki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWydruki.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajKonteksty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajKonteksty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            //
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDokladnaZgodnosc, resources.GetString("uxDokladnaZgodnosc.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajWielkosc, resources.GetString("uxUwzgledniajWielkosc.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajZestawyWydrukow, resources.GetString("uxUwzgledniajZestawyWydrukow.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajProcedury, resources.GetString("uxUwzgledniajProcedury.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajWydruki, resources.GetString("uxUwzgledniajWydruki.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajKonteksty, resources.GetString("uxUwzgledniajKonteksty.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekst, resources.GetString("uxTekst.StatusMessage"));
            // 
            // uxRibbon
            //
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.Images = this.opImageListFromGlobalResource1;
            this.uxRibbon.LargeImages = this.opImageListFromGlobalResource1;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            //
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // opImageListFromGlobalResource1
            //
            this.opImageListFromGlobalResource1.ContainerControl = this;
            // 
            // uxSaveButton
            //
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.Name = "uxSaveButton";
            this.uxSaveButton.Click += new System.EventHandler(this.uxSaveButton_Click);
            // 
            // uxCancelButton
            //
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Click += new System.EventHandler(this.uxCancelButton_Click);
            // 
            // uxDokladnaZgodnosc
            //
            resources.ApplyResources(this.uxDokladnaZgodnosc, "uxDokladnaZgodnosc");
            this.uxDokladnaZgodnosc.Name = "uxDokladnaZgodnosc";
            this.uxDokladnaZgodnosc.Properties.Caption = resources.GetString("uxDokladnaZgodnosc.Properties.Caption");
            // 
            // uxUwzgledniajWielkosc
            //
            resources.ApplyResources(this.uxUwzgledniajWielkosc, "uxUwzgledniajWielkosc");
            this.uxUwzgledniajWielkosc.Name = "uxUwzgledniajWielkosc";
            this.uxUwzgledniajWielkosc.Properties.Caption = resources.GetString("uxUwzgledniajWielkosc.Properties.Caption");
            // 
            // uxUwzgledniaj_Grupa
            //
            resources.ApplyResources(this.uxUwzgledniaj_Grupa, "uxUwzgledniaj_Grupa");
            this.uxUwzgledniaj_Grupa.Controls.Add(this.uxUwzgledniajZestawyWydrukow);
            this.uxUwzgledniaj_Grupa.Controls.Add(this.uxUwzgledniajProcedury);
            this.uxUwzgledniaj_Grupa.Controls.Add(this.uxUwzgledniajWydruki);
            this.uxUwzgledniaj_Grupa.Controls.Add(this.uxUwzgledniajKonteksty);
            this.uxUwzgledniaj_Grupa.Name = "uxUwzgledniaj_Grupa";
            // 
            // uxUwzgledniajZestawyWydrukow
            //
            resources.ApplyResources(this.uxUwzgledniajZestawyWydrukow, "uxUwzgledniajZestawyWydrukow");
            this.uxUwzgledniajZestawyWydrukow.Name = "uxUwzgledniajZestawyWydrukow";
            this.uxUwzgledniajZestawyWydrukow.Properties.Caption = resources.GetString("uxUwzgledniajZestawyWydrukow.Properties.Caption");
            // 
            // uxUwzgledniajProcedury
            //
            resources.ApplyResources(this.uxUwzgledniajProcedury, "uxUwzgledniajProcedury");
            this.uxUwzgledniajProcedury.Name = "uxUwzgledniajProcedury";
            this.uxUwzgledniajProcedury.Properties.Caption = resources.GetString("uxUwzgledniajProcedury.Properties.Caption");
            // 
            // uxUwzgledniajWydruki
            //
            resources.ApplyResources(this.uxUwzgledniajWydruki, "uxUwzgledniajWydruki");
            this.uxUwzgledniajWydruki.Name = "uxUwzgledniajWydruki";
            this.uxUwzgledniajWydruki.Properties.Caption = resources.GetString("uxUwzgledniajWydruki.Properties.Caption");
            // 
            // uxUwzgledniajKonteksty
            //
            resources.ApplyResources(this.uxUwzgledniajKonteksty, "uxUwzgledniajKonteksty");
            this.uxUwzgledniajKonteksty.Name = "uxUwzgledniajKonteksty";
            this.uxUwzgledniajKonteksty.Properties.Caption = resources.GetString("uxUwzgledniajKonteksty.Properties.Caption");
            // 
            // uxTekst
            //
            resources.ApplyResources(this.uxTekst, "uxTekst");
            this.uxTekst.MenuManager = this.uxRibbon;
            this.uxTekst.Name = "uxTekst";
            // 
            // uxTekst_Prompt
            //
            this.uxTekst_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTekst_Prompt.Appearance.Font")));
            this.uxTekst_Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxTekst_Prompt, "uxTekst_Prompt");
            this.uxTekst_Prompt.Name = "uxTekst_Prompt";
            // 
            // ParametrySzukaniaWydrukowView
            //
            this.AcceptButton = this.uxSaveButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancelButton;
            this.Controls.Add(this.uxDokladnaZgodnosc);
            this.Controls.Add(this.uxSaveButton);
            this.Controls.Add(this.uxUwzgledniajWielkosc);
            this.Controls.Add(this.uxUwzgledniaj_Grupa);
            this.Controls.Add(this.uxTekst);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxTekst_Prompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ParametrySzukaniaWydrukowView";
            this.Controls.SetChildIndex(this.uxTekst_Prompt, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxTekst, 0);
            this.Controls.SetChildIndex(this.uxUwzgledniaj_Grupa, 0);
            this.Controls.SetChildIndex(this.uxUwzgledniajWielkosc, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxDokladnaZgodnosc, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniaj_Grupa)).EndInit();
            this.uxUwzgledniaj_Grupa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajZestawyWydrukow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajZestawyWydrukow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWydruki.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWydruki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajKonteksty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajKonteksty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        private OpImageListFromGlobalResource opImageListFromGlobalResource1;
        private OpButton uxSaveButton;
        private OpButton uxCancelButton;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpLabel uxTekst_Prompt;
        private OpTextBox uxTekst;
        private OpCheckBox uxUwzgledniajKonteksty;
        private OpCheckBox uxUwzgledniajWydruki;
        private OpCheckBox uxUwzgledniajProcedury;
        private OpGroup uxUwzgledniaj_Grupa;
        private OpCheckBox uxDokladnaZgodnosc;
        private OpCheckBox uxUwzgledniajWielkosc;
        private OpCheckBox uxUwzgledniajZestawyWydrukow;
    }
}
