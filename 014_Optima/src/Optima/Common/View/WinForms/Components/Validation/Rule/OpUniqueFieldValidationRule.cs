/*
 * Validation rule that asks UniqueFieldNameValidator whether a value is unique in the given From,
 * FieldName and Filter. It passes the ID of the object being edited, or null when no such object
 * is found. That object comes first from the control's data bindings and then from the nearest
 * parent IEditCollectionItemView. Subscribers to the ICancelValidateRule.Validate event can skip
 * the check entirely. The ShouldSerialize and Reset methods let the designer persist only
 * non-default settings.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CDNBase;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Logic.Validation;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Components.Validation.Rule
{
    public class OpUniqueFieldValidationRule : ValidationRule, ICancelValidateRule
    {
        /// <summary>
        /// Holds the From, FieldName and Filter settings that are passed straight to the validator;
        /// none of them is interpreted here.
        /// </summary>
        private string from = string.Empty;

        private string fieldName = string.Empty;

        private string filter = string.Empty;

        /// <summary>
        /// Passed to the validator as its last argument, and defaults to true.
        /// </summary>
        private bool companyDatabase = true;

        private EventHandler<ValidateEventArgs> _validate;

        // The designer creates the rule without arguments and sets From, FieldName and Filter afterwards.
        public OpUniqueFieldValidationRule() : this(null, string.Empty, string.Empty, string.Empty, true)
        {
        }

        public OpUniqueFieldValidationRule(string name, string from, string fieldName, string filter) : this(name, from, fieldName, filter, true)
        {            
        }

        public OpUniqueFieldValidationRule(string name, string from, string fieldName, string filter, bool companyDatabase) : base(name)
        {
            ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            this.from = from;
            this.fieldName = fieldName;
            this.filter = filter;
            this.companyDatabase = companyDatabase;

            TooltipErrorText = OpValidationResources.DefaultFieldNameErrorText;
        }

        /// <summary>
        /// Hides the base property only to declare Critical as the designer default, matching what
        /// the constructor sets.
        /// </summary>
        [DefaultValue(ErrorType.Critical)]
        public new ErrorType ErrorType
        {
            get { return base.ErrorType; }
            set { base.ErrorType = value; }
        }
        
        [DefaultValue("")]
        public string From
        {
            get { return from; }
            set { from = value; }
        }

        [DefaultValue("")]
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        [DefaultValue("")]
        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        [DefaultValue(true)]
        public bool CompanyDatabase
        {
            get { return companyDatabase; }
            set { companyDatabase = value; }
        }        
        
        /// <summary>
        /// Validation runs in two stages: the cancel event, then the uniqueness query.
        /// </summary>
        public override bool Validate(Control control, object value)
        {
            if (_validate != null)
            {
                var canceValidationAfterEvent = new ValidateEventArgs(control);
                _validate(this, canceValidationAfterEvent);
                // A cancelled event counts as valid, and the query is never run.
                if (canceValidationAfterEvent.Cancel)
                    return true;
            }
            // With no identity object, null is passed as the ID.
            IIdentity identityObj = GetUniqueClassObject(control);
            return new UniqueFieldNameValidator().Validate(value, this.From, this.FieldName, this.Filter, identityObj == null ? null : identityObj.ID, CompanyDatabase);
        }

        private IIdentity GetUniqueClassObject(Control control)
        {
            // A binding data source takes precedence over the edit view found by walking up the
            // parents.
            return CheckBindings(control) ?? Check(control);
        }

        /// <summary>
        /// Climbs the parent chain and returns the Item of the first IEditCollectionItemView found,
        /// provided that Item implements IIdentity. Otherwise it returns null once the chain ends.
        /// </summary>
        private IIdentity Check(Control control)
		{
			if (control == null)
				return null;
			if (control is IEditCollectionItemView view)
				return view.Item as IIdentity;
			return Check(control.Parent);
		}

		private IIdentity CheckBindings(IBindableComponent component)
        {
            if (component.DataBindings.Count > 0)
            {
                // The EditValue binding is tried first, then the Text binding. The indexer returns
                // null for a property that has no binding.
                var idObj = Check(component.DataBindings["EditValue"]) ?? Check(component.DataBindings["Text"]);
                if (idObj == null)
                {
                    // Falls back to the first binding of any property when neither of the
                    // preferred bindings yields an identity.
                    idObj = Check(component.DataBindings[0]);
                }

                return idObj;
            }
            
            return null;
        }

        /// <summary>
        /// Returns the binding's data source only when it implements IIdentity.
        /// </summary>
        private IIdentity Check(Binding binding)
        {
            if (binding == null)
                return null;
            return binding.DataSource as IIdentity;
        }
              

        /// <summary>
        /// Hidden from the designer because TooltipErrorText is the serialized alias of the same
        /// value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ErrorText
        {
            get { return base.ErrorText; }
            set { base.ErrorText = value; }
        }
        
        [Localizable(true)]
        public string TooltipErrorText
        {
            get { return base.ErrorText; }
            set { base.ErrorText = value; }
        }

        /// <summary>
        /// These ShouldSerialize and Reset methods follow the designer's naming convention, so each
        /// property is written and reset by the designer.
        /// </summary>
        private bool ShouldSerializeTooltipErrorText()
        {
            return !Equals(TooltipErrorText, OpValidationResources.DefaultFieldNameErrorText);
        }

        private bool ShouldSerializeFrom()
        {
            return !string.IsNullOrEmpty(From);
        }

        private bool ShouldSerializeFieldName()
        {
            return !string.IsNullOrEmpty(FieldName);
        }

        private bool ShouldSerializeFilter()
        {
            return !string.IsNullOrEmpty(Filter);
        }

        private void ResetFrom()
        {
            From = string.Empty;
        }

        private void ResetFieldName()
        {
            FieldName = string.Empty;
        }

        private void ResetFilter()
        {
            Filter = string.Empty;
        }

        /// <summary>
        /// Implemented explicitly, so only callers holding the rule as ICancelValidateRule can
        /// subscribe.
        /// </summary>
        event EventHandler<ValidateEventArgs> ICancelValidateRule.Validate
        {
            add { _validate += value; }
            remove { _validate -= value; }
        }
    }
}
