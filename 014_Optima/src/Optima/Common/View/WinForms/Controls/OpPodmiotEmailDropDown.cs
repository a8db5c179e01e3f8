/*
 * A user control for typing several e-mail addresses separated by semicolons, with a server-mode
 * lookup grid that suggests addresses from several lists of subjects. Keys typed at the end of the
 * editor text are forwarded to the hidden grid. The grid's auto-search text is then copied back
 * after the already completed entries, and closing the popup normally appends the chosen address
 * followed by ";". The deleteLastChar flag is set in KeyDown and consumed in the KeyPress for the
 * same key. The grid gets its data source only in InitializeDropDown, and the view is handed to
 * the initializer in Init.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.ViewResources;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Optima.Common.DataAccess.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Validation;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Kontrolka do wyboru kontrahenta
    /// </summary>
    [ToolboxItem(true)]
    public partial class OpPodmiotEmailDropDown : OpUserControl, IPodmiotEmailDropDownView, IReadOnlySupport
    {
        /// <summary>
        /// Set by KeyDown when Backspace is pressed with the caret right after a ';' at the end of
        /// the text. The KeyPress for that same key then reopens the last entry for searching and
        /// clears the flag.
        /// </summary>
        private bool deleteLastChar;
        /// <summary>
        /// Key into the inherited Events list under which ReadOnlyChanged handlers are stored.
        /// </summary>
        private static readonly object eventReadOnlyChanged = new object();
        private bool readOnly;

        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public OpPodmiotEmailDropDown()
        {
            #region "zmienne"
            deleteLastChar = false;
            readOnly = false;
            #endregion
            
            InitializeComponent();
        }


        #region IPodmiotEmailDropDownView
        /// <summary>
        /// Inicjowanie glownego grida
        /// </summary>
        /// <param name="dataContext"></param>
        void IPodmiotEmailDropDownView.InitializeDropDown(Optima.Common.DataAccess.IDataContext dataContext)
        {
            // Four lookup contexts: contractors, employees, tax offices and banks. Each yields the
            // obligatory filter that its FilterManager builds.
            FilterContext kntContext = new FilterContext(OptimaContext.Instance, ProcedureId.Context_KntLookUp, 100, "Kontrahenci", "Kontrahenci");
            FilterContext praContext = new FilterContext(OptimaContext.Instance, ProcedureId.Context_PracownicyLookUp, 100, "Pracownicy", "PracKod,PracEtaty");
            FilterContext urzContext = new FilterContext(OptimaContext.Instance, ProcedureId.Context_UrzedyPodatkoweLookUp, 100, "Urzędy", "Urzedy");
            FilterContext bnkContext = new FilterContext(OptimaContext.Instance, ProcedureId.Context_BankiLookUp, 100, "Banki", "BnkNazwy");
            //tworzenie filtra bazowego dla kontekstu
            FilterManager kntManager = new FilterManager(kntContext);
            FilterManager praManager = new FilterManager(praContext);
            FilterManager urzManager = new FilterManager(urzContext);
            FilterManager bnkManager = new FilterManager(bnkContext);
            //pobranie filtra bazowego
            string kntFilter = kntManager.ObligatoryFilterExpression;
            string praFilter = praManager.ObligatoryFilterExpression;
            string urzFilter = urzManager.ObligatoryFilterExpression;
            string bnkFilter = bnkManager.ObligatoryFilterExpression;
            //dodanie do naszego filtra dolaczonych relacji
            if (kntFilter.Length > 0) kntFilter = kntFilter + " AND ";
            kntFilter = kntFilter + "Knt_Nieaktywny = 0";
            if (praFilter.Length > 0) praFilter = praFilter + " AND ";
            praFilter = praFilter + "Pra_Archiwalny=0";
            //wiazanie danych
            uxDropDownGrid.DataSource = new PodmiotEmailDataProvider(dataContext, kntFilter, praFilter, urzFilter, bnkFilter);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text associated with the control.
        /// </summary>
        /// <value></value>
        /// <returns>The text associated with this control.</returns>
        [Bindable(true), Category("Data")]
        [Description("Wpisany tekst")]
        [DefaultValue("")]
        public string EditValue
        {
            // Raw editor text, separators and spaces included. Emails gives the parsed list.
            get { return uxButtonEdit.Text; }
            set { uxButtonEdit.Text = value; }
        }

        /// <summary>
        /// Wybrane adresy e-mail
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Data")]
        [Description("Wybrane adresy e-mail")]
        public string[] Emails
        {
            get { return uxButtonEdit.Text.Split(';').Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToArray(); }
            set
            {
                string text = string.Empty;
                if (value != null)
                {
                    // The setter normalises the list: ["a ", "", "b"] becomes "a; b;". A null
                    // array or one with only blank items gives an empty text, without a trailing
                    // ';'.
                    string[] strings = value.Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s)).ToArray();
                    text = string.Join("; ", strings);
                    if (!string.IsNullOrEmpty(text))
                    {
                        text = text + ";";
                    }
                }
                uxButtonEdit.Text = text;
            }
        }
        #endregion


        #region Methods
        public void RefreshData()
        {
            // Reloads the lookup grid's data source.
            uxDropDownGrid.RefreshData();
        }

        /// <summary>
        /// Initializes the component. Should be called directly after creating the component. 
        /// Do not initialize data until this method has been called.
        /// </summary>
        /// <param name="initializer">Initializer.</param>
        public override void Init(IInitializer initializer)
        {
            base.Init(initializer);
            // The base initialisation runs first; then the control passes itself to the
            // initializer as IPodmiotEmailDropDownView.
            initializer.Init((IPodmiotEmailDropDownView)this);
        }

        #region Privates
        /// <summary>
        /// Pobiera wszystkie wpisy oddzielone średnikiem, przed bieżącą pozycją kursora
        /// </summary>
        /// <returns></returns>
        private string GetTextBeforeCaret()
        {
            return GetNotLastCaretValue(false);
        }
        /// <summary>
        /// Pobiera wszystkie wpisy oddzielone średnikiem, przed bieżącą pozycją kursora
        /// </summary>
        /// <returns></returns>
        private string GetNotLastCaretValue(bool trimend)
        {
            string text = trimend ? uxButtonEdit.Text.RemoveLastChar() : uxButtonEdit.Text;
            int position = text.LastIndexOf(';');
            if (uxButtonEdit.SelectionLength > 0)
            {
                position = text.LastIndexOf(';', uxButtonEdit.SelectionStart);
            }
            string
                result = position > 0 ? text.Substring(0, position + 1).Trim() : string.Empty;
            return result;
        }

        /// <summary>
        /// Szuka wszystkich wpisów oddzielonych średnikiem, przed bieżącą pozycją kursora 
        /// i pobiera ciąg znaków podanych po ostatnim średniku
        /// </summary>
        /// <returns></returns>
        private string GetCaretValue(bool trimend)
        {
            string text = trimend ? uxButtonEdit.Text.RemoveLastChar() : uxButtonEdit.Text;
            int position = text.LastIndexOf(';');
            string
                result = position > 0 ? text.Substring(position + 1, text.Length - position - 1) : text;
            return result.Trim();
        }
        #endregion

        #region Events
        /// <summary>
        /// Wyskakuje dropdown
        /// </summary>
        private void uxButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            uxDropDownGrid.ShowPopup();
        }
        /// <summary>
        /// Przechwytywanie wciśniętych klawiszy
        /// </summary>
        private void uxButtonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only when the caret is at or past the end of the trimmed text. Edits in the
            // middle of the list are left to the editor and never reach the grid.
            if (uxButtonEdit.SelectionStart >= uxButtonEdit.Text.TrimEnd().Length)
            {
                if (e.KeyData == Keys.Back && uxButtonEdit.SelectionStart > 0 && uxButtonEdit.Text[uxButtonEdit.SelectionStart - 1] == ';')
                {
                    deleteLastChar = true;
                }
                // Lets navigation keys such as arrows and Enter drive the lookup grid.
                uxDropDownGrid.RaiseEditorKeyDown(e);
            }
        }
        /// <summary>
        /// Przechwytywanie wpisywanych znaków
        /// </summary>
        private void uxButtonEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing is ignored in read-only mode. Ctrl combinations are passed through untouched.
            if (this.IsReadOnly()) return;
            if (ModifierKeys == Keys.Control) return; // allow ctrl + e and other shortcuts
            if (uxButtonEdit.SelectionStart >= uxButtonEdit.Text.TrimEnd().Length && !char.IsWhiteSpace(e.KeyChar))
            {
                if (e.KeyChar == ';')
                {
                    //jeżeli ostatnim znakiem był średnik to pozostaw menu zamknięte i nie zmieniaj wartości edytora
                    if (!uxDropDownGrid.IsPopupOpen)
                    {
                        // A ';' typed with the popup closed clears any pending grid value, so the
                        // ';' only ends the entry in the editor.
                        uxDropDownGrid.ClearValue();
                    }
                }
                else
                {
                    if (deleteLastChar)
                    {
                        // Backspace over a ';': the last entry is cut off the editor text and
                        // becomes the grid's search text. The caret is placed at its end and the
                        // popup is opened, so the Backspace then forwarded to the grid edits the
                        // reopened entry.
                        string val = GetCaretValue(true);
                        uxButtonEdit.Text = GetNotLastCaretValue(true);
                        uxDropDownGrid.SetAutoSearchText(val);
                        uxDropDownGrid.AutoSearchText = val;
                        uxDropDownGrid.SelectionStart = uxDropDownGrid.AutoSearchText.Length;
                        uxDropDownGrid.SelectionLength = 0;
                        if (!uxDropDownGrid.IsPopupOpen)
                        {
                            uxDropDownGrid.ShowPopup();//gdy nie wyszukamy żadnych wyników
                        }

                    }

                    // The grid's auto-search reacts to the key and raises AutoSearchCharProcessed,
                    // which rewrites the editor text.
                    uxDropDownGrid.ProcessKeyPress(e);//przkazanie obsługi klawisza do menu

                    if (deleteLastChar)
                    {
                        // Marks the Backspace as handled so the editor does not delete a second
                        // character itself.
                        e.Handled=true;
                        deleteLastChar=false;
                    }
                }
            }
            else if(uxButtonEdit.SelectionStart == 0 && uxButtonEdit.SelectionLength > 0 && uxButtonEdit.SelectionLength == uxButtonEdit.Text.TrimEnd().Length)
            {
                uxDropDownGrid.ClearValue();
                uxButtonEdit.Text = "";
                uxDropDownGrid.SetAutoSearchText("");
                uxDropDownGrid.AutoSearchText = "";
                uxDropDownGrid.SelectionStart = uxDropDownGrid.AutoSearchText.Length;
                uxDropDownGrid.SelectionLength = 0;
                if (!uxDropDownGrid.IsPopupOpen)
                {
                    uxDropDownGrid.ShowPopup();//gdy nie wyszukamy żadnych wyników
                }
                uxDropDownGrid.ProcessKeyPress(e);//przkazanie obsługi klawisza do menu
                deleteLastChar = false;
                e.Handled = true;
            }
        }
        void uxDropDownGrid_AutoSearchCharProcessed(object sender, EventArgs e)
        {
            string oldText = GetTextBeforeCaret();
            if (!string.IsNullOrEmpty(uxDropDownGrid.Text))
            {
                string separator = !string.IsNullOrEmpty(oldText) ? " " : string.Empty;
                uxButtonEdit.Text = oldText + separator + uxDropDownGrid.Text;

                uxButtonEdit.SelectionStart = uxButtonEdit.Text.Length - uxDropDownGrid.Text.Length + uxDropDownGrid.SelectionStart;
                uxButtonEdit.SelectionLength = uxDropDownGrid.SelectionLength;
                // Keeps the completion highlight visible while focus is in the popup.
                uxButtonEdit.Properties.HideSelection = false;
            }
            else
            {
                // When the grid text is empty, only the completed entries remain and the caret
                // goes to their end.
                uxButtonEdit.Text = oldText;
                uxButtonEdit.SelectionStart = uxButtonEdit.Text.Length;
                uxButtonEdit.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Zamykanie Popup-a
        /// </summary>
        private void uxDropDownGrid_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            // Only a normal close with a chosen value appends "entry;". Cancelled closes keep the
            // text as it is.
            if (e.CloseMode == PopupCloseMode.Normal && !string.IsNullOrEmpty(uxDropDownGrid.Text))
            {
                string old = GetTextBeforeCaret();
                StringBuilder str = new StringBuilder(old);
                if (str.Length > 0)
                {
                    str.Append(" ");
                }
                str.Append(uxDropDownGrid.Text);
                str.Append(";");

                // Clears the grid so the next search starts empty.
                uxDropDownGrid.ClearValue();
                uxButtonEdit.Text = str.ToString();
            }

            // ustaw i schowaj zaznaczenie
            uxButtonEdit.Select();
            uxButtonEdit.SelectionStart = uxButtonEdit.Text.Length;
            uxButtonEdit.Properties.HideSelection = true;
        }

        /// <summary>
        /// Obsługa klawisza średnika w oknie dropdowna
        /// </summary>
        void uxDropDownGrid_PopupFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.OemSemicolon || e.KeyData == Keys.Delete)
            {
                // Pressing ';' or Delete in the popup cuts the editor text at the caret, dropping
                // the highlighted auto-completed tail. The ';' is added only if the grid still
                // holds text.
                uxButtonEdit.Text = uxButtonEdit.Text.Substring(0, uxButtonEdit.SelectionStart);
                if (!string.IsNullOrEmpty(uxDropDownGrid.Text))
                {
                    uxButtonEdit.Text += ";";
                }
                uxDropDownGrid.ClearValue();
            }
        }
        /// <summary>
        /// Walidacja adresu e-mail
        /// </summary>
        private void uxButtonEdit_Validating(object sender, CancelEventArgs e)
        {
            // Each ';'-separated part is checked, and the check stops at the first invalid one.
            // Empty parts pass, so a trailing ';' is fine.
            string[] items = uxButtonEdit.Text.Split(';');
            bool valid = true;
            foreach (string s in items)
            {
                valid = IsValidEmail(s.Trim());
                if (!valid) break;
            }
            if (valid)
            {
                uxButtonEdit.ErrorText = "";
                uxButtonEdit.ErrorIcon = null;
            }
            else
            {
                // Only a warning icon and text are shown. e.Cancel is never set, so focus can
                // leave with invalid text.
                uxButtonEdit.ErrorText = OpValidationResources.DefaultEmailErrorText;
                uxButtonEdit.ErrorIcon = DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
            }
        }

        /// <summary>
        /// Sprawdza poprawność adresu email (walidacja na podstawie regex'a) 
        /// dostosowane od nowych wymagań dotyczących {eEmail}
        /// </summary>
        /// <param name="AEmail">adres email</param>
        /// <returns></returns>
        private bool IsValidEmail(string AEmail)
        {
            // An empty or null entry counts as valid.
            if (AEmail == null || AEmail.Length == 0) return true; // dopuszczamy pusty adres email
            else
            {
                string pattern = "^\"([^\"\\\\]*)\"\\s*<([^<>]+@[^<>]+)>$";
                Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                Match match = regex.Match(AEmail);
                EmailValidator validator;

                if (match.Success)
                {
                    if (match.Groups.Count == 3)
                    {
                        string emailTitle = match.Groups[1].Value;
                        string emailValue = match.Groups[2].Value;
                        AEmail = emailValue;
                    }
                }

                pattern = "^<([^<>]+@[^<>]+)>$";
                regex = new Regex(pattern, RegexOptions.IgnoreCase);
                match = regex.Match(AEmail);

                if (match.Success)
                {
                    if (match.Groups.Count == 2)
                    {
                        AEmail = match.Groups[1].Value;
                    }
                }

                // The "{eEmail}" placeholder is accepted in any letter case without further
                // validation.
                if (AEmail.ToLower() == "{eemail}") return true; // dopuszczamy obsługę specjalnego adresu email
                validator = new EmailValidator();
                return validator.Validate(AEmail);
            }
        }
        #endregion

        #region IReadOnlySupport
        /// <summary>
        /// Zdarzenie występuje kiedy tryb kontrolki ulega zmianie 
        /// (wartość właściwości ReadOnly jest inna niż na początku).
        /// </summary>
        [Category("Behavior"),Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            add
            {
                Events.AddHandler(eventReadOnlyChanged, value);
            }
            remove
            {
                Events.RemoveHandler(eventReadOnlyChanged, value);
            }
        }

        /// <summary>
        /// Wywołuje zdarzenie ReadOnlyChanged
        /// </summary>
        /// <param name="e"></param>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            EventHandler eh = Events[eventReadOnlyChanged] as EventHandler;
            if (eh != null) eh(this, e);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control is in read-only mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if the control is in read-only mode; <c>false</c> otherwise.
        /// </value>
        [Category("Behavior"),Description("Tryb tylko do odczytu."), DefaultValue(false)]
        public bool ReadOnly
        {
            get { return readOnly; }
            set 
            {
                // Acts only on a real change. It locks all child controls recursively, removes the
                // control from tab order while read-only, then raises ReadOnlyChanged.
                if (readOnly != value)
                {
                    readOnly = value;
                    Controls.LockRecursive(value);
                    TabStop = !value;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
                
            }
        }
        #endregion
        #endregion
    }
}
