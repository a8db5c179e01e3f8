/*
 * Repository item behind the OpImageDropDown image combo editor. Its static constructor registers
 * the editor with the DevExpress registrator under "OpImageDropDown", together with its view info,
 * painter and accessibility types. Each instance keeps an error text helper, which is reattached
 * whenever the owner edit changes. After a selection change it asks the owner to refresh
 * filtering. After the base edit-value-change logic has run, it raises its own
 * AfterEditValueChanged event. It also stores the grid column used for best-fit sizing, exposed
 * through IGridColumnRepositoryItem.
 */
using System;
using System.ComponentModel;
using DevExpress.Accessibility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using OpImageDropDownPainter = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageDropDownPainter;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// The attribute names the static Register method as the editor's registration entry point.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpImageDropDownRepositoryItem : RepositoryItemImageComboBox, IGridColumnRepositoryItem
    {
        private readonly ErrorTextHelper errorTextHelper;

        private IBestFittableGridColumn columnForBestFit;

        /// <summary>
        /// Key under which AfterEditValueChanged handlers are stored in the inherited Events list.
        /// </summary>
        private static readonly object AfterEditValueChangedEvent = new object();

        /// <summary>
        /// Runs once, before the type is first used, so the editor name is registered before any
        /// instance exists.
        /// </summary>
        static OpImageDropDownRepositoryItem()
        {
            Register();
        }

        public OpImageDropDownRepositoryItem()
        {
            columnForBestFit = null;
            this.errorTextHelper = new ErrorTextHelper(this);
        }

        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();

            // Runs after the base call, so the helper is reattached once the owner edit has
            // already been switched.
            this.errorTextHelper.Retatch();
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpImageDropDown", typeof(OpImageDropDown),
                typeof(OpImageDropDownRepositoryItem), typeof(OpImageDropDownViewInfo),
                new OpImageDropDownPainter(), true, EditImageIndexes.ImageComboBoxEdit,
                typeof(ComboBoxEditAccessible)));
        }

        public override string EditorTypeName
        {
            get { return "OpImageDropDown"; }
        }

        #region Properties

        [Browsable(false)]
        public OpImageDropDown OwnerEdit
        {
            get
            {
                // Null when the item is not attached to an OpImageDropDown.
                return base.OwnerEdit as OpImageDropDown;
            }
        }

        [DefaultValue(false)]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
                // Runs after the base setter, so the tab stop follows the read-only state that was
                // just set.
                ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
            }
        }

        #endregion Properties

        protected override void RaiseSelectedIndexChanged(EventArgs e)
        {
            base.RaiseSelectedIndexChanged(e);
            // Runs after the base raise, so filtering is refreshed once ordinary
            // SelectedIndexChanged handlers have finished.
            OwnerEdit.RaiseRefreshFiltering(false);
        }

        /// <summary>
        /// Gives code in the same assembly access to the protected BeforeShowMenu raise.
        /// </summary>
        internal void InvokeBeforeShowMenu(BeforeShowMenuEventArgs e)
        {
            base.RaiseBeforeShowMenu(e);
        }

        #region AfterEditValueChanged
        /// <summary>
        /// Gives the assembly access to the protected IsNullInputAllowed value.
        /// </summary>
        internal bool CanAcceptNullInput()
        {
            return base.IsNullInputAllowed;
        }

        public event EventHandler AfterEditValueChanged
        {
            add { this.Events.AddHandler(OpImageDropDownRepositoryItem.AfterEditValueChangedEvent, value); }
            remove { this.Events.RemoveHandler(OpImageDropDownRepositoryItem.AfterEditValueChangedEvent, value); }
        }

        public void OnAfterEditValueChanged(EventArgs e)
        {
            var handler = this.Events[OpImageDropDownRepositoryItem.AfterEditValueChangedEvent] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The base runs first, so AfterEditValueChanged handlers always fire after the standard
        /// EditValueChanged processing has completed.
        /// </summary>
        protected override void RaiseEditValueChangedCore(EventArgs e)
        {
            base.RaiseEditValueChangedCore(e);

            OnAfterEditValueChanged(e);
        }
        #endregion

        #region IGridColumnRepositoryItem
        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit
        {
            get
            {
                return this.columnForBestFit;
            }
            set
            {
                this.columnForBestFit = value;
            }
        }
        #endregion
    }
}
