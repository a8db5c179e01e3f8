/*
 * Settings for a drop-down memo editor registered as "OpDropDownTextEdit", with the icon hidden
 * and the standard text-edit style by default. It keeps two events, PopupBeforeShowMenu and
 * AfterEditValueChanged, in the inherited Events list under static keys created once. Assign
 * copies the handlers of both events from another item of this type. Every edit-value change first
 * runs the base notification and then raises AfterEditValueChanged. An ErrorTextHelper is
 * reattached whenever the owning editor changes.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    [UserRepositoryItem("Register")]
    public class OpDropDownTextEditRepositoryItem : RepositoryItemMemoExEdit, IGridColumnRepositoryItem
    {
        /// <summary>
        /// The key is used only for its identity in the Events list, and all instances share it.
        /// </summary>
        private static readonly object popupBeforeShowMenu;
        private readonly ErrorTextHelper errorTextHelper;
        private static readonly object afterEditValueChanged;
        private IBestFittableGridColumn columnForBestFit;

        static OpDropDownTextEditRepositoryItem()
        {
            // The keys are created before Register and before any handler can be added under them.
            popupBeforeShowMenu = new object();
            afterEditValueChanged = new object();
            Register();
        }

        public OpDropDownTextEditRepositoryItem()
        {
            columnForBestFit = null;
            errorTextHelper = new ErrorTextHelper(this);
            ShowIcon = false;
            // Writes the backing field directly, so the default style is in place without the
            // notifications the setter would raise.
            fTextEditStyle = TextEditStyles.Standard;
        }

        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            // Runs after the base has switched owners.
            errorTextHelper.Retatch();
        }
        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpDropDownTextEdit", typeof(OpDropDownTextEdit), typeof(OpDropDownTextEditRepositoryItem), typeof(OpDropDownTextEditViewInfo), (BaseEditPainter) new BlobBaseEditPainter(), true, (EditImageIndexes) 9, typeof(DevExpress.Accessibility.PopupEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "OpDropDownTextEdit";
            }
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var editorRepositoryItem = item as OpDropDownTextEditRepositoryItem;
            if (editorRepositoryItem != null)
            {
                // Combines the other item's handlers with those already here, so Assign adds to
                // this item's handlers rather than replacing them.
                Events.AddHandler(afterEditValueChanged, editorRepositoryItem.Events[afterEditValueChanged]);
                Events.AddHandler(popupBeforeShowMenu, editorRepositoryItem.Events[popupBeforeShowMenu]);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public new OpDropDownTextEdit OwnerEdit
        {
            get
            {
                return base.OwnerEdit as OpDropDownTextEdit;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        [DXCategory("Behavior")]
        public new bool ShowIcon
        {
            get
            {
                return base.ShowIcon;
            }
            set
            {
                base.ShowIcon = value;
            }
        }

        [System.ComponentModel.DefaultValue(TextEditStyles.Standard)]
        public override TextEditStyles TextEditStyle
        {
            get
            {
                return base.TextEditStyle;
            }
            set
            {
                // Switching to Standard from another style writes the field and raises both
                // notifications here. Any other value, or Standard when it is already set, goes
                // through the base setter.
                if (value == TextEditStyles.Standard && value != TextEditStyle)
                {
                    fTextEditStyle = TextEditStyles.Standard;
                    OnTextEditStyleChanged();
                    OnPropertiesChanged();
                }
                else
                    base.TextEditStyle = value;
            }
        }

        [DXCategory("Events")]
        [System.ComponentModel.Description("Occurs before the editor's popup context menu is displayed.")]
        public event BeforeShowMenuEventHandler PopupBeforeShowMenu
        {
            add
            {
                Events.AddHandler(popupBeforeShowMenu, value);
            }
            remove
            {
                Events.RemoveHandler(popupBeforeShowMenu, value);
            }
        }

        protected internal void RaisePopupBeforeShowMenu(object sender, BeforeShowMenuEventArgs e)
        {
            // The cast yields null when no handler is registered, so the event is skipped.
            var option = (BeforeShowMenuEventHandler)Events[popupBeforeShowMenu];
            if (option != null)
            {
                option(sender, e);
            }
        }

        public event EventHandler AfterEditValueChanged
        {
            add
            {
                Events.AddHandler(afterEditValueChanged, value);
            }
            remove
            {
                Events.RemoveHandler(afterEditValueChanged, value);
            }
        }

        public void OnAfterEditValueChanged(EventArgs e)
        {
            // Raised with this repository item as sender, not the editor.
            var eventHandler = Events[afterEditValueChanged] as EventHandler;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        protected override void RaiseEditValueChangedCore(EventArgs e)
        {
            base.RaiseEditValueChangedCore(e);
            // Runs after the base call returns, so AfterEditValueChanged handlers fire after the
            // base edit-value notification.
            OnAfterEditValueChanged(e);
        }
        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit
        {
            get => columnForBestFit;
            set => columnForBestFit = value;
        }
    }
}
