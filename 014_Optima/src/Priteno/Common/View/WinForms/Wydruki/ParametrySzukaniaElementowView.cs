/*
 * A search-parameters dialog: the caller fills the text box and two check boxes through Init,
 * shows the form, and reads the text and both flags back through read-only properties. Confirming
 * with the save button raises Saved and then closes the form. Cancel closes it without raising
 * Saved. Both constructors call InitializeComponent, which takes captions, images, status messages
 * and layout from resources.
 */
using Optima.Common.View;
using OpForm = Optima.Common.View.WinForms.OpForm;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpCheckBox = Optima.Common.View.WinForms.Controls.OpCheckBox;
using OpImageListFromGlobalResource = Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource;
using OpLabel = Optima.Common.View.WinForms.Controls.OpLabel;
using OpRibbonPageGroup = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup;
using OpTextBox = Optima.Common.View.WinForms.Controls.OpTextBox;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms.Wydruki
{
    using System;
    using Priteno.Common.View.WinForms.Controls;
    using Priteno.Common.View.WinForms.Controls.Ribbon;
    using Priteno.Common.View.WinForms.Components;

    [Optima.Common.View.WinForms.View(Optima.Common.View.ViewId.WydrukiDlgParametrySzukaniaPozycji)]
    public class ParametrySzukaniaElementowView : OpForm, IView
    {
        #region Zdarzenia i zarządzanie nimi

        /// <summary> Zdarzenie występujące po zatwierdzeniu parametrów szukania</summary>
        public event EventHandler Saved;

        #endregion

        #region Konstruktory
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ParametrySzukaniaElementowView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ParametrySzukaniaElementowView(ViewContext context) : base(context)
        {
            InitializeComponent();
        }
        #endregion

        #region Metody publiczne
        /// <summary>
        /// Copies the arguments into the controls. The properties below read the controls again, so
        /// they return whatever the user typed or ticked, not these arguments.
        /// </summary>
        public void Init(string tekst, bool uwzgledniajWielkoscLiter, bool dokladnaZgodnosc)
        {
            uxUwzgledniajWielkosc.Checked = uwzgledniajWielkoscLiter;
            uxDokladnaZgodnosc.Checked = dokladnaZgodnosc;
            uxTekst.Text = tekst;
        }
        #endregion

        #region Właściwości publiczne


        /// <summary>
        /// Określa sposób wyszukiwania elementu na liście
        /// </summary>
        public bool UwzgledniajWielkoscLiter
        {
            get
            {
                // Reads the check box's current state; no separate copy is stored.
                return uxUwzgledniajWielkosc.Checked;
            }
        }

        /// <summary>
        /// Określa sposób wyszukiwania elementu na liście
        /// </summary>
        public bool DokladnaZgodnosc
        {
            get
            {
                return uxDokladnaZgodnosc.Checked;
            }
        }

        /// <summary>
        /// Szukany tekst
        /// </summary>
        public string SzukanyTekst
        {
            get
            {
                return uxTekst.Text;
            }
        }
        #endregion

        #region Metody prywatne

        private void uxCancelButton_Click(object sender, EventArgs e)
        {
            // Closes without raising Saved, so Saved subscribers get nothing on cancel.
            this.Close();
        }

        private void uxOK_Click(object sender, EventArgs e)
        {
            // With no subscribers the dialog just closes. Saved comes before Close, so handlers
            // read the entered values while the form is still open.
            if (Saved != null)
                Saved(this, new EventArgs());
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the image list, so Dispose releases it through this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpButton uxSaveButton;
        private OpButton uxCancelButton;
        private OpLabel uxTekst_Prompt;
        private OpTextBox uxTekst;
        private OpCheckBox uxDokladnaZgodnosc;
        private OpCheckBox uxUwzgledniajWielkosc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MinimumSize is set from Size after the form's resources are applied. AcceptButton and
        /// CancelButton send Enter and Escape to the save and cancel buttons, and their Click
        /// handlers run.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ParametrySzukaniaElementowView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxImageList = new OpImageListFromGlobalResource(this.components);
            this.uxSaveButton = new OpButton();
            this.uxCancelButton = new OpButton();
            this.uxDokladnaZgodnosc = new OpCheckBox();
            this.uxUwzgledniajWielkosc = new OpCheckBox();
            this.uxTekst = new OpTextBox();
            this.uxTekst_Prompt = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDokladnaZgodnosc, resources.GetString("uxDokladnaZgodnosc.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajWielkosc, resources.GetString("uxUwzgledniajWielkosc.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekst, resources.GetString("uxTekst.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.Name = "uxSaveButton";
            this.uxSaveButton.Click += new System.EventHandler(this.uxOK_Click);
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
            // ParametrySzukaniaElementowView
            // 
            this.AcceptButton = this.uxSaveButton;
            this.AutoPersistSettings = false;
            this.AutoPersistSettingsForChildren = false;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancelButton;
            this.Controls.Add(this.uxSaveButton);
            this.Controls.Add(this.uxDokladnaZgodnosc);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxUwzgledniajWielkosc);
            this.Controls.Add(this.uxTekst);
            this.Controls.Add(this.uxTekst_Prompt);
            this.EnableUserCustomizationByDefault = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ParametrySzukaniaElementowView";
            this.Controls.SetChildIndex(this.uxTekst_Prompt, 0);
            this.Controls.SetChildIndex(this.uxTekst, 0);
            this.Controls.SetChildIndex(this.uxUwzgledniajWielkosc, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxDokladnaZgodnosc, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
