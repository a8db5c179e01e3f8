/*
 * Collects a search text and several on/off options from a text box and checkboxes in a fixed-size
 * dialog. Init preloads the controls. The caller reads the values back through properties after
 * the dialog closes. Saved fires from the save button before the form closes, and WindowAccepted
 * reports whether the dialog's result is OK, the result the save button carries.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using JetBrains.Annotations;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View;
using Optima.Common;

namespace Optima.Common.View.WinForms.Wydruki
{
    [View(ViewId.ParametrySzukaniaWydrukow)]
    [Procedure(ProcedureId.ParametrySzukaniaWydruki)]
    public partial class ParametrySzukaniaWydrukowView: OpForm, IParametrySzukaniaAnalizView
    {
        /// <summary>
        ///     Prezenter.
        /// </summary>
        private ParametrySzukaniaAnalizPresenter _presenter;

        /// <summary>
        /// Raised by the save handler just before the form closes, while the controls still hold
        /// the entered values; it stays null when nothing subscribed.
        /// </summary>
        public EventHandler Saved;

        #region Konstruktory

        public ParametrySzukaniaWydrukowView()
            :
                base()
        {
            InitializeComponent();
            // Only the context constructor creates a presenter; here it stays null.
            _presenter = null;
        }

        public ParametrySzukaniaWydrukowView([NotNull] ViewContext context)
            :
                base(context)
        {
            InitializeComponent();
            // Created after InitializeComponent, so every control already exists when the
            // presenter receives this view.
            _presenter = new ParametrySzukaniaAnalizPresenter(this);
        }

        /// <summary>
        /// The first flag drives the printouts checkbox; the print-set checkbox in the group is not
        /// set here and keeps its designer state.
        /// </summary>
        public void Init(String tekst, Boolean uwzgledniajAnalizy, Boolean uwzgledniajKonteksty, Boolean uwzgledniajProcedury, Boolean uwzgledniajWielkoscLiter, Boolean dokladnaZgodnosc)
        {
            uxUwzgledniajWydruki.Checked = uwzgledniajAnalizy;
            uxUwzgledniajKonteksty.Checked = uwzgledniajKonteksty;
            uxUwzgledniajProcedury.Checked = uwzgledniajProcedury;
            uxUwzgledniajWielkosc.Checked = uwzgledniajWielkoscLiter;
            uxDokladnaZgodnosc.Checked = dokladnaZgodnosc;
            uxTekst.Text = tekst;
        }

        protected override void OnShown([NotNull] EventArgs e)
        {
            base.OnShown(e);
            // Runs after the base handling, so the form is visible and typing goes straight into
            // the search text.
            uxTekst.Focus();
        }

        #endregion

        #region IParametrySzukaniaAnalizView Members

        /// <summary>
        ///     Tekst wejściowy z kratki TextBox.
        /// </summary>
        public string Tekst
        {
            get { return uxTekst.Text; }
            set { uxTekst.Text = value; }
        }

        public bool UwzgledniajProcedury
        {
            get { return uxUwzgledniajProcedury.Checked; }
            set { uxUwzgledniajProcedury.Checked = value; }
        }

        /// <summary>
        ///     Czy użytkownik zaakceptował okno przez kliknięcie na przycisk ‘Zapisz’.
        /// </summary>
        public bool WindowAccepted
        {
            get
            {
                // The save button carries DialogResult.OK and the cancel button
                // DialogResult.Cancel, so this is true after save and false after cancel.
                if (DialogResult == System.Windows.Forms.DialogResult.OK)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        ///     Czy uwzględniać wydruki.
        /// </summary>
        public bool UwzgledniajWydruki
        {
            get { return uxUwzgledniajWydruki.Checked; }
        }

        /// <summary>
        ///     Czy uwzględniać konteksty definicji.
        /// </summary>
        public bool UwzgledniajKonteksty
        {
            get { return uxUwzgledniajKonteksty.Checked; }
        }

        /// <summary>
        ///     Czy uwzględniać wielkość liter.
        /// </summary>
        public bool UwzgledniajWielkoscLiter
        {
            get { return uxUwzgledniajWielkosc.Checked; }
        }

        /// <summary>
        ///     Czy sprawdzać dokładną zgodność analiz z tekstem wyszukiwania
        /// </summary>
        public bool DokladnaZgodnosc
        {
            get { return uxDokladnaZgodnosc.Checked; }
        }
        #endregion

        #region Obsługa zdarzeń

        void uxCancelButton_Click(object sender, EventArgs e) 
        {
            // Saved is not raised on this path, and the button's Cancel result makes
            // WindowAccepted false.
            Close();
        }

        void uxSaveButton_Click(object sender, EventArgs e) 
        {
            // Subscribers run before Close, so they can still read Tekst and the checkbox
            // properties from live controls.
            if (Saved != null)
                Saved(this, new EventArgs());
            this.Close();
        }

        #endregion
    }
}
