/*
 * Edit form for an ICfgGrupa record whose name and description are bound through _rgBindingSource.
 * Assigning Seria rebinds the form. Assigning Typ writes the numeric type into the record and
 * restricts the name's uniqueness rule to rows of that type, so Seria must be set before Typ for
 * the record to receive it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View;
using Optima.Common.View.Definicje;
using Optima.Common.View.WinForms;
using Optima.Common.Logic;
using Optima.Common.Enums;
using Optima.Common.View.WinForms.Components.Validation;
using CDNHeal;
using Optima.Common.View.WinForms.ViewResources;

using OpUniqueFieldValidationRule = Optima.Common.View.WinForms.Components.Validation.Rule.OpUniqueFieldValidationRule;
namespace Optima.Common.View.WinForms.Definicje
{
    [View(ViewId.DDfSeriaEdycja), Procedure(ProcedureId.DDfSeriaEdycja)]
    public partial class DDfSeriaEdycjaView : OpEditForm, IDDfSeriaEdycjaView
    {
        private ICfgGrupa _seria;
        private OptimaType _typ;

        #region Constructors

        /// <summary>
        /// The parameterless constructor attaches no presenter.
        /// </summary>
        public DDfSeriaEdycjaView()
        {
            InitializeComponent();
        }

        public DDfSeriaEdycjaView(ViewContext context)
            : base(context)
        {
            InitializeComponent();

            var presenter = new DDfSeriaEdycjaPresenter(this);
            AttachPresenter(presenter);
        }

        #endregion

        #region IDDfSeriaEdycjaView Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICfgGrupa Seria
        {
            get { return _seria; }
            set 
            { 
                _seria = value;
                _rgBindingSource.DataSource = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptimaType Typ
        {
            get { return _typ; }
            set
            {
                // Assigning the value already held, including the default before any assignment,
                // leaves the record and the filter untouched.
                if (value == _typ)
                    return;

                _typ = value;
                var typ = (int)_typ;
                if (Seria != null)
                    Seria.Typ = typ;

                var uxValidationRule = uxValidationProvider.GetValidationRule(uxName) as OpUniqueFieldValidationRule;
                if (uxValidationRule != null)
                {
                    // Example: a type whose int value is 3 gives the filter "Gru_Typ = 3", so the
                    // unique check on Gru_Nazwa in CDN.Grupy compares only names of that type.
                    uxValidationRule.Filter = string.Format("Gru_Typ = {0}", typ);
                }
            }
        }

        #endregion
        
        #region IView implementation

        /// <summary>
        /// The explicit IView members forward to the form's own Load, Visible, Close and Shown.
        /// </summary>
        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        void IView.Close()
        {
            Close();
        }

        event EventHandler IEditView.Shown
        {
            add { Shown += value; }
            remove { Shown -= value; }
        }

        #endregion
    }
}
