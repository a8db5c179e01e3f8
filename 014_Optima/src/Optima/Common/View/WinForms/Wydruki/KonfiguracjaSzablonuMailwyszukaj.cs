/*
 * Dialog that collects a search phrase and four switches: templates, procedures, case sensitivity
 * and exact match. A caller fills the controls through Init or the Tekst and UwzgledniajProcedury
 * setters, then shows the form. It reads the values back through the properties, which read the
 * controls directly instead of keeping copies. The save button carries DialogResult.OK and raises
 * Saved before closing. The cancel button carries Cancel, so WindowAccepted tells the caller which
 * one ended the dialog.
 */
using System;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Logic;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;

namespace Optima.Common.View.WinForms.Wydruki
{
    [Procedure(ProcedureId.Load_MailingKonfSzablon)]
    [View(ViewId.Load_MailingKonfSzablonsz)]
    public class KonfiguracjaSzablonuMailwyszukaj : OpForm
    {
        #region Private Events

        #endregion

        #region Public Events

        /// <summary>
        /// Przy informuje o zamknięciu formy
        /// </summary>
        public event EventHandler Saved;

        #endregion
        #region Konstruktor

        /// <summary>
        /// Builds the controls without a view context.
        /// </summary>
        public KonfiguracjaSzablonuMailwyszukaj()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the view context to the base form before the controls are built.
        /// </summary>
        public KonfiguracjaSzablonuMailwyszukaj(ViewContext context) : base(context)
        {
            InitializeComponent();
        }

        #endregion

        #region Metody

        #region Publiczne
        /// <summary>
        /// Okno przyjmuje przekazane wartości.
        /// </summary>
        /// <param name="tekst">Wprowadzony tekst</param>
        /// <param name="uwzgledniajSzablony">Przy włączniu tej opcji wyszukiwane będą szablony</param>
        /// <param name="uwzgledniajProcedury">Przy włączniu tej opcji wyszukiwane będą procedury</param>
        /// <param name="uwzgledniajWielkoscLiter">Przy włączniu tej opcji wyszukiwanie będzie z poszanowaniem wielkości liter</param>
        /// <param name="dokladnaZgodnosc">Włączony przełącznik wpłynie na to czy będą wyszukiwane wyrazy o podanej frazie czy tylko ta fraza</param>
        public void Init(string tekst, bool uwzgledniajSzablony, bool uwzgledniajProcedury, bool uwzgledniajWielkoscLiter, bool dokladnaZgodnosc)
        {
            // Only copies the arguments into the controls; nothing is checked, so the form opens
            // showing exactly what the caller passed.
            uxUwzgledniajSzablony.Checked = uwzgledniajSzablony;
            uxUwzgledniajProcedury.Checked = uwzgledniajProcedury;
            uxUwzgledniajWielkoscLiter.Checked = uwzgledniajWielkoscLiter;
            uxDokladnaZgodnosc.Checked = dokladnaZgodnosc;
            uxTekst.Text = tekst;
        }

        #endregion

        #region Prywatne
        #endregion

        #endregion

        #region Właściwości

        /// <summary>
        /// Uzyskuje ustawioną wartość<see cref="uxTekst"/>. Ustawia wartość <see cref="uxTekst"/>.
        /// </summary>
        public string Tekst
        {
            // Reads and writes the text box itself, so the value includes any edit the user made.
            get
            {
                return uxTekst.Text;
            }
            set
            {
                uxTekst.Text = value;
            }
        }

        /// <summary>
        /// Właściwość umożliwiająca otrzymać ustawioną wartość <see cref="uxUwzgledniajProcedury"/>. Właściwość umożliwiająca ustawienie wartości dla <see cref="uxUwzgledniajProcedury"/>.
        /// </summary>
        public bool UwzgledniajProcedury
        {
            // Unlike the other three switches, this one can also be changed after Init.
            get { return uxUwzgledniajProcedury.Checked; }
            set { uxUwzgledniajProcedury.Checked = value; }
        }
        /// <summary>
        /// Przyjmuje informację czy formularz został zatwierdzony
        /// </summary>
        public bool WindowAccepted
        {
            get
            {
                // True only for OK, which the save button sets. That button is also the
                // AcceptButton, so Enter counts too. Cancel or Escape leaves this false.
                if (DialogResult == System.Windows.Forms.DialogResult.OK)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Uzyskuje ustawioną wartość<see cref="uxUwzgledniajSzablony"/>.
        /// </summary>
        public bool UwzgledniajSzablony
        {
            get
            {
                return uxUwzgledniajSzablony.Checked;
            }
        }

        /// <summary>
        /// Uzyskuje ustawioną wartość<see cref="uxUwzgledniajWielkoscLiter"/>.
        /// </summary>
        public bool UwzgledniajWielkoscLiter
        {
            get
            {
                return uxUwzgledniajWielkoscLiter.Checked;
            }
        }

        /// <summary>
        /// Uzyskuje ustawioną wartość<see cref="uxDokladnaZgodnosc"/>.
        /// </summary>
        public bool DokladnaZgodnosc
        {
            get
            {
                return uxDokladnaZgodnosc.Checked;
            }
        }

        #endregion
        #region Metody zdarzeniowe
        /// <summary>
        /// Subscribers run while the form is still open, so they can read the control values. The
        /// null check skips raising when no one subscribed.
        /// </summary>
        private void uxSaveButton_Click(object sender, EventArgs e)
        {
            if (Saved != null)
                Saved(this, new EventArgs());
            Close();
        }

        /// <summary>
        /// Closes without raising Saved; the button's Cancel DialogResult makes WindowAccepted
        /// false.
        /// </summary>
        private void uxCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        
        #endregion

        #region Designer

        /// <summary>
        /// Container for components such as the image list, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpLabel uxTekst_Prompt;
        private OpTextBox uxTekst;
        private OpCheckBox uxUwzgledniajProcedury;
        private OpCheckBox uxUwzgledniajSzablony;
        private OpCheckBox uxDokladnaZgodnosc;
        /// <summary>
        /// This control's Name and resource keys use uxUwzgledniajWielkosc rather than the field
        /// name, so resource entries must keep that key.
        /// </summary>
        private OpCheckBox uxUwzgledniajWielkoscLiter;
        private OpButton uxCancelButton;
        private OpButton uxSaveButton;

        /// <summary>
        /// Releases the component container only on explicit disposal, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and loads captions, images, status messages and layout from the
        /// form's resources. It also wires both click handlers. The status message, hot key and
        /// ribbon objects are not created here but come from the base form. MinimumSize is taken
        /// from Size after the resources set it, so the window cannot shrink below its designed
        /// size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KonfiguracjaSzablonuMailwyszukaj));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxImageList = new OpImageListFromGlobalResource(this.components);
            this.uxSaveButton = new OpButton();
            this.uxCancelButton = new OpButton();
            this.uxDokladnaZgodnosc = new OpCheckBox();
            this.uxUwzgledniajWielkoscLiter = new OpCheckBox();
            this.uxUwzgledniajProcedury = new OpCheckBox();
            this.uxUwzgledniajSzablony = new OpCheckBox();
            this.uxTekst = new OpTextBox();
            this.uxTekst_Prompt = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkoscLiter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkoscLiter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajSzablony)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajSzablony.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDokladnaZgodnosc, resources.GetString("uxDokladnaZgodnosc.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajWielkoscLiter, resources.GetString("uxUwzgledniajWielkosc.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajProcedury, resources.GetString("uxUwzgledniajProcedury.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUwzgledniajSzablony, resources.GetString("uxUwzgledniajSzablony.StatusMessage"));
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
            // uxUwzgledniajWielkoscLiter
            // 
            resources.ApplyResources(this.uxUwzgledniajWielkoscLiter, "uxUwzgledniajWielkosc");
            this.uxUwzgledniajWielkoscLiter.Name = "uxUwzgledniajWielkosc";
            this.uxUwzgledniajWielkoscLiter.Properties.Caption = resources.GetString("uxUwzgledniajWielkosc.Properties.Caption");
            // 
            // uxUwzgledniajProcedury
            // 
            resources.ApplyResources(this.uxUwzgledniajProcedury, "uxUwzgledniajProcedury");
            this.uxUwzgledniajProcedury.Name = "uxUwzgledniajProcedury";
            this.uxUwzgledniajProcedury.Properties.Caption = resources.GetString("uxUwzgledniajProcedury.Properties.Caption");
            // 
            // uxUwzgledniajSzablony
            // 
            resources.ApplyResources(this.uxUwzgledniajSzablony, "uxUwzgledniajSzablony");
            this.uxUwzgledniajSzablony.Name = "uxUwzgledniajSzablony";
            this.uxUwzgledniajSzablony.Properties.Caption = resources.GetString("uxUwzgledniajSzablony.Properties.Caption");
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
            // KonfiguracjaSzablonuMailwyszukaj
            // 
            this.AcceptButton = this.uxSaveButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancelButton;
            this.Controls.Add(this.uxUwzgledniajProcedury);
            this.Controls.Add(this.uxSaveButton);
            this.Controls.Add(this.uxUwzgledniajSzablony);
            this.Controls.Add(this.uxUwzgledniajWielkoscLiter);
            this.Controls.Add(this.uxDokladnaZgodnosc);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxTekst);
            this.Controls.Add(this.uxTekst_Prompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "KonfiguracjaSzablonuMailwyszukaj";
            this.Controls.SetChildIndex(this.uxTekst_Prompt, 0);
            this.Controls.SetChildIndex(this.uxTekst, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxDokladnaZgodnosc, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxUwzgledniajWielkoscLiter, 0);
            this.Controls.SetChildIndex(this.uxUwzgledniajSzablony, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxUwzgledniajProcedury, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDokladnaZgodnosc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkoscLiter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajWielkoscLiter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajProcedury)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajSzablony.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUwzgledniajSzablony)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
