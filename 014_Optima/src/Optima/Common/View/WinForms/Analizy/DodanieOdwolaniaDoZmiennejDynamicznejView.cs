/*
 * Shows a dialog where the user picks a dynamic variable from a multi-column dropdown and gets
 * back the reference text to put into a host text. The caller first passes the host text and its
 * selection through ZaznaczonyTekst. If the selection is empty, the brace-enclosed reference
 * around the caret is located and remembered, so that loading the form can preselect that
 * variable. On load the dropdown is filled from the variable dictionary, and every change of its
 * text rewrites the read-only preview. After the dialog closes, TekstWyjsciowy splices the preview
 * into the host text over the remembered span, and PozycjaKursora gives the caret position just
 * after it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;
using DevExpress.XtraBars.Ribbon;

namespace Optima.Common.View.WinForms.Analizy
{
    [Procedure(ProcedureId.ZmienneDynamiczne)]
    [View(ViewId.DodanieOdwolaniaDoZmiennejDynamicznej)]
    public class DodanieOdwolaniaDoZmiennejDynamicznejView : OpEditForm, IDodanieOdwolaniaDoZmiennejDynamicznejView, IWstawEdytujTekst
    {
        DodanieOdwolaniaDoZmiennejDynamicznejPresenter _presenter;
        /// <summary>
        /// Variables offered in the dropdown; rows are built from the values, and each value's
        /// OrgName is the name shown and inserted.
        /// </summary>
        IDictionary<string, DynamicVariable> _zmienneDynamiczne;
        /// <summary>
        /// Reference text taken from the host selection or found at the caret by ZaznaczonyTekst;
        /// if it equals "{OrgName}" for some variable, that variable is preselected during loading.
        /// </summary>
        string strOdowolanie = "";
        /// <summary>
        /// When true, the preview wraps the chosen name in braces.
        /// </summary>
        bool _forFileName = false;

        /// <summary>
        /// Host text, start of the span to replace, and its length; after an empty selection the
        /// start and length describe the reference found at the caret, if any.
        /// </summary>
        string Odstronki = "";
        int WskaznikNaTekst = 0;
        int WskaznikZaznaczenia = 0;

        private IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpLabel uxPodglad_Prompt;
        private OpLabel uxLista_Prompt;
        private OpTextBox uxPodglad;
        private OpMultiColumnDropDown uxZmienneDynamiczne;

        /// <summary>
        /// Builds the controls only and sets neither a presenter nor the variable dictionary.
        /// </summary>
        public DodanieOdwolaniaDoZmiennejDynamicznejView() : base()
        {
            _presenter = null;
            UtworzFormatki();
        }

        public DodanieOdwolaniaDoZmiennejDynamicznejView(ViewContext context, 
            IDictionary<string, DynamicVariable> zmienneDynamiczne, 
            bool _forFileName = false): base(context)
        {
            _presenter = null;

            UtworzFormatki();

            // The presenter is created after the controls exist because it receives this view.
            _presenter = new DodanieOdwolaniaDoZmiennejDynamicznejPresenter(this);
            this.AttachPresenter(_presenter);

            _zmienneDynamiczne = zmienneDynamiczne;
            this._forFileName = _forFileName;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The handler is attached before the fill step, so the preselection made there already
            // updates the preview.
            this.uxZmienneDynamiczne.TextChanged += UxZmienneDynamiczne_TextChanged;
            WypelnijLookupZmiennyhDynamicznych();
        }

        private void UxZmienneDynamiczne_TextChanged(object sender, EventArgs e)
        {
          // Example: a chosen name Rok gives the preview "{Rok}" when _forFileName is set,
          // otherwise just "Rok".
          if(_forFileName)
            this.uxPodglad.Text = "{" + this.uxZmienneDynamiczne.Text + "}";
          else
            this.uxPodglad.Text = this.uxZmienneDynamiczne.Text;
        }

        /// <summary>
        /// Returns the reference of the form {name} that contains the caret position, together with
        /// its start and length. Example: for input "a {X1} b" and pos 4, the match at index 2 with
        /// length 4 passes 2&lt;4 and 6&gt;4, so the result is "{X1}" with selStart 2 and selLength
        /// 4. With no such match, it returns "" with selStart=pos and selLength 0.
        /// </summary>
        public string PobierzOdwolanie(string input, int pos, out int selStart, out int selLength)
        {
          string retVal = "";

          selStart = pos;
          selLength = 0;

          // Matches one or more ASCII letters, digits or underscores between braces; names
          // containing other characters are not found.
          Regex r = new Regex("[{]([a-z]|[A-Z]|[0-9]|[_])+[}]");
          MatchCollection mc = r.Matches(input);

          foreach (Match m in mc)
          {
            // Both comparisons are strict, so a caret placed right before the opening brace or
            // right after the closing brace does not count as inside the reference.
            if (m.Index < pos && (m.Index + m.Length) > pos)
            {
              try
              {
                selLength = m.Length;
                selStart = m.Index;
                retVal = m.Value;
              }
              catch (Exception)
              {}
            }
          }

          return retVal;
        }

        private void WypelnijLookupZmiennyhDynamicznych()
        {
            List<string> lista = new List<string>();
            foreach (var k in _zmienneDynamiczne.Keys)
            {
                lista.Add(_zmienneDynamiczne[k].OrgName);
            }

            // Four string columns; Nazwa is the display member, so the dropdown text is the
            // variable's OrgName.
            DataTable dataTable = new DataTable();
            DataColumn c = dataTable.Columns.Add("Nazwa", typeof(string));
            DataColumn rodzaj = dataTable.Columns.Add("Rodzaj", typeof(string));
            DataColumn numeryczna = dataTable.Columns.Add("Numeryczna", typeof(string));
            DataColumn wartosc = dataTable.Columns.Add("Wartość", typeof(string));

            LookUpEdit l = this.uxZmienneDynamiczne;
            LookUpEditBase edit = l;
            edit.Properties.DataSource = dataTable;
            edit.Properties.DisplayMember = "Nazwa";

            foreach (var v in _zmienneDynamiczne.Values)
            {
                string rodzajTekst = "";
                // A range other than Global or Local leaves the Rodzaj cell empty.
                if (v.Range == DynamicVariableValueRange.Global)
                    rodzajTekst = Analizy_Resources.DodanieOdwolaniaDoZmiennejDynamicznejView_Globalna;
                if (v.Range == DynamicVariableValueRange.Local)
                    rodzajTekst = Analizy_Resources.DodanieOdwolaniaDoZmiennejDynamicznejView_Lokalna;

                string numerycznaTekst = "";
                // Only Double and Int values are shown as numeric.
                if ((v.ValueType == DynamicVariableValueType.Double) || (v.ValueType == DynamicVariableValueType.Int))
                    numerycznaTekst = Optima.Common.View.WinForms.Properties.Resources.yes;
                else
                    numerycznaTekst = Optima.Common.View.WinForms.Properties.Resources.no;

                dataTable.Rows.Add(new object[] {
            v.OrgName,
            rodzajTekst,
            numerycznaTekst,
            v.Value
            }
                );

                // An exact, case-sensitive match against the remembered reference selects this
                // variable.
                if (("{" + v.OrgName + "}") == this.strOdowolanie)
                {
                    this.uxZmienneDynamiczne.Text = v.OrgName;
                }
            }

            // If nothing was preselected and the editor still shows its empty-value placeholder,
            // the first row added is chosen. That is the first dictionary value, not the first row
            // in sorted order.
            if (this.uxZmienneDynamiczne.Text == ("[" + Optima.Common.View.WinForms.Properties.Resources.Wartosc_jest_pusta + "]") && dataTable.Rows.Count > 0)
                this.uxZmienneDynamiczne.Text = dataTable.Rows[0]["Nazwa"].ToString();

            // Columns are generated from the data table in the order they were added, so indexes 0
            // to 3 are Nazwa, Rodzaj, Numeryczna and Wartość; the list is then sorted ascending by
            // name.
            l.Properties.PopulateColumns();
            l.Properties.Columns[0].Width = 1200;
            l.Properties.Columns[1].Width = 500;
            l.Properties.Columns[2].Width = 600;
            l.Properties.Columns[3].Width = 1200;
            this.uxZmienneDynamiczne.Properties.Columns[0].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// Text to insert, read straight from the preview box.
        /// </summary>
        public string Odwolanie
        {
            get { return    uxPodglad.Text;}
        }

        public bool WindowAccepted
        {
            get 
            { 
                // OK comes from the save button, whose DialogResult is set to OK.
                if (DialogResult == DialogResult.OK)
                    return true; 
                else 
                    return false; 
            }
        }

        /// <summary>
        /// Stores the host text and its selection. Substring throws if the start plus the length
        /// runs past the text. A non-empty selection is kept as it is, even when it is not a
        /// reference. An empty one is widened to the reference around the caret: for "a {X1} b"
        /// with start 4 and length 0, the span becomes 2..6 and "{X1}" is remembered.
        /// </summary>
        public void ZaznaczonyTekst(string Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia)
        {
            Odstronki = Tekst;
            WskaznikNaTekst = PoczatekZaznaczenia;
            WskaznikZaznaczenia = DlugoscZaznaczenia;

            string zaznaczony = Odstronki.Substring(WskaznikNaTekst, WskaznikZaznaczenia);

            if (zaznaczony.Length == 0)
            {
                int selStart;
                int selLength;

                zaznaczony = PobierzOdwolanie(Odstronki, WskaznikNaTekst, out selStart, out selLength);
                WskaznikNaTekst = selStart;
                WskaznikZaznaczenia = selLength;
            }

            strOdowolanie = zaznaczony;
        }

        /// <summary>
        /// Host text with the remembered span replaced by the preview. Example: "a {X1} b" with
        /// start 2, length 4 and preview "{Y}" gives "a " + "{Y}" + " b" = "a {Y} b".
        /// </summary>
        public string TekstWyjsciowy
        {
            get 
            {
                var w = WskaznikNaTekst;
                var z = WskaznikZaznaczenia;
                string odstronka = Odstronki.Substring(0, WskaznikNaTekst) + Odwolanie + Odstronki.Substring(WskaznikNaTekst + WskaznikZaznaczenia);
                return odstronka;
            }
        }

        /// <summary>
        /// Caret just after the inserted text; in the example above, 2 + 3 = 5.
        /// </summary>
        public int PozycjaKursora
        {
            get 
            {
                return WskaznikNaTekst + Odwolanie.Length;
            }
        }

        /// <summary>
        /// Length of the replaced span, which may have been widened by ZaznaczonyTekst.
        /// </summary>
        public int DlugoscZaznaczenia
        {
            get
            {
                return WskaznikZaznaczenia;
            }
        }

        public int PoczatekZaznaczenia
        {
            get
            {
                return WskaznikNaTekst;
            }
        }

        #region IView Members

        /// <summary>
        /// Explicit interface events forward to the form's own Shown and Load events.
        /// </summary>
        event EventHandler IEditView.Shown
        {
            add { Shown += value; }
            remove { Shown -= value; }
        }

        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return this.Visible; }
        }

        void IView.Close()
        {
            this.Close();
        }

        #endregion


        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Creates the controls, applies the localized resources, and wires the ribbon, status
        /// messages and layout. BeginInit and EndInit calls bracket the setup, and layout stays
        /// suspended until the end.
        /// </summary>
        private void UtworzFormatki()
        {
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DodanieOdwolaniaDoZmiennejDynamicznejView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxImageList = new OpImageListFromGlobalResource();
            this.uxZmienneDynamiczne = new OpMultiColumnDropDown();
            this.uxPodglad_Prompt = new OpLabel();
            this.uxLista_Prompt = new OpLabel();
            this.uxPodglad = new OpTextBox();
            ((ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((ISupportInitialize)(this.uxImageList)).BeginInit();
            ((ISupportInitialize)(this.uxZmienneDynamiczne.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxPodglad.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            // Makes the save button close the dialog with OK, which WindowAccepted reports as
            // true.
            this.uxSaveButton.DialogResult = DialogResult.OK;
            this.uxSaveButton.ImageOptions.Image = ((Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = ImageLocation.MiddleLeft;
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // The ribbon tools page holds only an empty group and is hidden.
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodglad, resources.GetString("uxPodglad.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxZmienneDynamiczne
            // 
            resources.ApplyResources(this.uxZmienneDynamiczne, "uxZmienneDynamiczne");
            this.uxZmienneDynamiczne.MenuManager = this.uxRibbon;
            this.uxZmienneDynamiczne.Name = "uxZmienneDynamiczne";
            this.uxZmienneDynamiczne.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxZmienneDynamiczne.Properties.Buttons"))))});
            // The dropdown list shows up to 16 rows at once.
            this.uxZmienneDynamiczne.Properties.DropDownRows = 16;
            // 
            // uxPodglad_Prompt
            // 
            resources.ApplyResources(this.uxPodglad_Prompt, "uxPodglad_Prompt");
            this.uxPodglad_Prompt.Name = "uxPodglad_Prompt";
            // 
            // uxLista_Prompt
            // 
            resources.ApplyResources(this.uxLista_Prompt, "uxLista_Prompt");
            this.uxLista_Prompt.Name = "uxLista_Prompt";
            // 
            // uxPodglad
            // 
            resources.ApplyResources(this.uxPodglad, "uxPodglad");
            this.uxPodglad.MenuManager = this.uxRibbon;
            this.uxPodglad.Name = "uxPodglad";
            // Read-only, so the preview changes only through the dropdown's TextChanged handler.
            this.uxPodglad.Properties.ReadOnly = true;
            // 
            // DodanieOdwolaniaDoZmiennejDynamicznejView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxZmienneDynamiczne);
            this.Controls.Add(this.uxPodglad_Prompt);
            this.Controls.Add(this.uxLista_Prompt);
            this.Controls.Add(this.uxPodglad);
            // Taken after the resources have set the size, so the form cannot be shrunk below that
            // size.
            this.MinimumSize = this.Size;
            this.Name = "DodanieOdwolaniaDoZmiennejDynamicznejView";
            // Each call moves a control to index 0, so the control set last, the save button, ends
            // up frontmost and the order is the reverse of the calls.
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxPodglad, 0);
            this.Controls.SetChildIndex(this.uxLista_Prompt, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxPodglad_Prompt, 0);
            this.Controls.SetChildIndex(this.uxZmienneDynamiczne, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            ((ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((ISupportInitialize)(this.uxRibbon)).EndInit();
            ((ISupportInitialize)(this.uxImageList)).EndInit();
            ((ISupportInitialize)(this.uxZmienneDynamiczne.Properties)).EndInit();
            ((ISupportInitialize)(this.uxPodglad.Properties)).EndInit();
            // Layout resumes without an immediate pass, then PerformLayout lays out all the added
            // controls once.
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
