using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.ViewInfo;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Formularz popup dla kontrolki OpPopupCalcEdit
    /// </summary>
    public partial class OpPopupCalcEditForm : PopupCalcEditForm
    {
        #region Private Properties

        /// <summary>
        /// One static key per type stores the ValueChanged handlers in the form's Events list.
        /// </summary>
        private static readonly object valueChanged = new object();
        private readonly ICalcPopupEdit owner;
        private CalculatorButton[] calcButtons = new CalculatorButton[0];
        private CalcButtonType lastButtonType;
        #endregion
        #region Events declarations

        /// <summary>
        /// Zdarzenie zmiany wartości w kontrolce
        /// </summary>
        public event EventHandler ValueChanged
        {
            add { Events.AddHandler(valueChanged, value); }
            remove { Events.RemoveHandler(valueChanged, value); }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// The owner edit is also the Tab handler when it implements ICalcPopupEdit (OpSpin does).
        /// </summary>
        public OpPopupCalcEditForm(PopupBaseEdit ownerEdit)
            : base(ownerEdit)
        {
            owner = ownerEdit as ICalcPopupEdit;
        }

        #endregion
        #region Methods
        /// <summary>
        /// The owner is updated when there is one. SetDisplayText then raises ValueChanged either
        /// way.
        /// </summary>
        internal void ApplyValue(decimal newValue)
        {
            if (OwnerEdit != null)
            {
                OwnerEdit.Value = newValue;
            }

            SetDisplayText(newValue, true);
        }

        /// <summary>
        /// Procedura wyświetlenia tekstu
        /// </summary>
        protected override void SetDisplayText(decimal val, bool convert)
        {
            // Handlers run after the base has updated the text, so they see the new display. This
            // fires on every display update, not only on ApplyValue.
            base.SetDisplayText(val, convert);

            EventHandler handler = (EventHandler)Events[valueChanged];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Procedura procesuje naciśnięcie klawisza 
        /// </summary>
        public override void ProcessKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Tab first evaluates the pending operation as if Equals were pressed, then lets the
            // owner handle the Tab. Handled keeps the base from processing the key. Without an
            // owner, the base handles Tab.
            if (e.KeyCode == System.Windows.Forms.Keys.Tab && owner != null)
            {
                e.Handled = true;
                ProcessButtonClick(GetButton(CalcButtonType.Equals));
                owner.ProcessPopupTabKey(e);
                return;
            }

            base.ProcessKeyDown(e);
        }

        /// <summary>
        /// Procedura procesuje zwolnienie klawisza
        /// </summary>
        public override void ProcessKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            // The pushed button is read before the base runs, and that saved value is applied
            // afterwards.
            var savedPushedButton = fKeyPushedButton;
            base.ProcessKeyUp(e);
            ApplyButtonClick(savedPushedButton);
        }

        /// <summary>
        /// Tworzy przyciski kalkulatora
        /// </summary>
        protected override void CreateCalcButtons()
        {
            // Detaching the old buttons before they are recreated keeps discarded buttons from
            // still calling CalcButton_Click.
            var oldButtons = calcButtons;
            foreach (CalculatorButton calcButton in oldButtons)
            {
                calcButton.Click -= CalcButton_Click;
            }

            base.CreateCalcButtons();

            var newButtons = new List<CalculatorButton>();
            // Only direct child controls of the form are searched for calculator buttons.
            foreach (var control in Controls)
            {
                CalculatorButton calcButton = control as CalculatorButton;
                if (calcButton != null)
                {
                    calcButton.Click += CalcButton_Click;
                    newButtons.Add(calcButton);
                }
            }
            calcButtons = newButtons.ToArray();
        }

        /// <summary>
        /// Procedura zatwierdza kliknięcie przyciska w kalkulatorze
        /// </summary>
        private void CalcButton_Click(object sender, EventArgs e)
        {
            CalculatorButton btn = (CalculatorButton)sender;
            ApplyButtonClick(btn.ButtonType);
        }

        /// <summary>
        /// Commits a pressed calculator key: keys the form types itself (digits, C, CE, minus) only
        /// change the display; any other key (an operator, equals...) puts the shown result into the
        /// owner edit.
        /// </summary>
        private void ApplyButtonClick(CalcButtonType type)
        {
            if (ButtonIsNotHandledByCustomLogic(type))
            {
                ApplyValue(DisplayValue);
            }
            lastButtonType = type;
        }
       #endregion
       #region Events

        /// <summary>
        /// Sprawdza, czy przycisk nie jest obsługiwany przez własną logikę formularza
        /// </summary>
        private bool ButtonIsNotHandledByCustomLogic(CalcButtonType type)
        {
            return
                !IsNumber(type)
                && type != CalcButtonType.C
                && type != CalcButtonType.CE
                && type != CalcButtonType.Subtraction;
        }
        #endregion
    }
}
