// Stands in for small DevExpress.XtraEditors namespaces the screens import (containers, designers, popup internals, splash screens).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using System.Drawing.Design;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Container
{
    /// <summary>A control that hosts in-place editors (grids, tree lists).</summary>
    public partial class EditorContainer : Control
    {
        private EditorContainerHelper helper;
        public EditorContainerHelper EditorHelper => helper ?? (helper = CreateHelper());
        protected virtual EditorContainerHelper CreateHelper() => new EditorContainerHelper(this);
        public DevExpress.XtraEditors.Repository.PersistentRepository ExternalRepository { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
    }

    public partial class EditorContainerHelper
    {
        public EditorContainerHelper(EditorContainer owner) { Owner = owner; }
        public EditorContainer Owner { get; }
        private readonly Dictionary<RepositoryItem, BaseEdit> editors = new Dictionary<RepositoryItem, BaseEdit>();
        /// <summary>The (cached) editor that edits with the given repository item's settings.</summary>
        public virtual BaseEdit GetEditor(RepositoryItem item)
        {
            if (item == null) return null;
            if (!editors.TryGetValue(item, out var edit) || edit.IsDisposed) editors[item] = edit = item.CreateEditor();
            return edit;
        }
    }

    public partial class BaseValidateEditorEventArgs : CancelEventArgs
    {
        public BaseValidateEditorEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        public bool Valid { get => !Cancel; set => Cancel = !value; }
        public string ErrorText { get; set; }
    }
}

namespace DevExpress.XtraEditors.Design
{
    public partial class ToolTipContainerUITypeEditor : UITypeEditor { }
    public partial class PopupBaseEditDesigner : System.Windows.Forms.Design.ControlDesigner { }
}

namespace DevExpress.XtraEditors.Customization
{
    public interface IUserLookAndFeel { DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } }
}

namespace DevExpress.XtraEditors.Popup.Native { internal static class NativeNamespace { } }
namespace DevExpress.XtraEditors.Popup.Native.FormIntegration { internal static class FormIntegrationNamespace { } }
namespace DevExpress.XtraEditors.ActionMenu { internal static class ActionMenuNamespace { } }
namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    public partial class ButtonImageOptions : DevExpress.XtraEditors.BaseButtonImageOptions { }
}
namespace DevExpress.XtraEditors.Controller { internal static class ControllerNamespace { } }
namespace DevExpress.XtraEditors.Designer.Utils { internal static class DesignerUtilsNamespace { } }
namespace DevExpress.XtraEditors.ListControls { internal static class ListControlsNamespace { } }
namespace DevExpress.XtraEditors.Properties { internal static class PropertiesNamespace { } }
namespace DevExpress.XtraEditors.Serializing { internal static class SerializingNamespace { } }
namespace DevExpress.XtraEditors.Validation { internal static class ValidationNamespace { } }

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Shows a wait form while long work runs (a small top-most form with the caption and description).</summary>
    public partial class SplashScreenManager : Component
    {
        private static Form waitForm;
        public SplashScreenManager() { }
        public SplashScreenManager(IContainer container) : this() { container?.Add(this); }
        public static SplashScreenManager Default { get; private set; }
        public bool IsSplashFormVisible => waitForm != null && waitForm.Visible;

        public static void ShowWaitForm() => ShowForm(null, null, true, true);
        public static void ShowForm(Type formType) => ShowForm(null, formType, true, true);
        public static void ShowForm(Form parentForm, Type formType) => ShowForm(parentForm, formType, true, true);
        /// <summary>
        /// formType, useFadeIn and useFadeOut are ignored, and this stub always shows the same
        /// plain form on the calling thread. DevExpress shows a form of the given type on a thread
        /// of its own.
        /// </summary>
        public static void ShowForm(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut)
        {
            if (waitForm != null) return;
            waitForm = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen, Size = new System.Drawing.Size(260, 80), TopMost = true, ShowInTaskbar = false, ControlBox = false, Text = "Please wait" };
            waitForm.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Text = "Loading..." });
            Default = new SplashScreenManager();
            waitForm.Show(parentForm);
            waitForm.Refresh();
        }
        public static void CloseForm() => CloseForm(false);
        /// <summary>
        /// throwException is ignored here, and closing with no form shown does nothing. In
        /// DevExpress the flag decides whether that case throws.
        /// </summary>
        public static void CloseForm(bool throwException)
        {
            waitForm?.Close();
            waitForm?.Dispose();
            waitForm = null;
        }
        public void SetWaitFormCaption(string caption) { if (waitForm != null) waitForm.Text = caption; }
        public void SetWaitFormDescription(string description) { if (waitForm?.Controls.Count > 0) waitForm.Controls[0].Text = description; }
        public void CloseWaitForm() => CloseForm();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class BaseContainerValidateEditorEventArgs : DevExpress.XtraEditors.Container.BaseValidateEditorEventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) : base(value) { }
    }
}
