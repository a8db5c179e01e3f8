/*
 * Designer for OpFilePicker that hides Properties-window entries not used by the picker's current
 * Mode. When the mode changes, the type descriptor is refreshed so the filtered property list is
 * rebuilt. The design surface also gets snaplines for the picker's Popup child.
 */
using Optima.Common.View.Common;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Priteno.Common.View.WinForms.Controls;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpFilePicker = Optima.Common.View.WinForms.Controls.OpFilePicker;
using Optima.Common.View.WinForms.Design.Helpers;
namespace Priteno.Common.View.WinForms.Design.Designers
{
    [Localizable(false)]
    public class OpFilePickerDesigner : ControlDesigner
    {
        OpFilePicker innerControl;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            innerControl = (OpFilePicker)component;
            // Refreshing on each mode change makes PreFilterProperties run again with the new
            // Mode.
            innerControl.ModeChanged += InnerControl_ModeChanged;
            ControlDesignerExtensions.EnableStatusMessages(this);
        }

        private void InnerControl_ModeChanged(object sender, EventArgs e)
        {
            // Refresh makes the designer rebuild the component's property list, which calls
            // PreFilterProperties again.
            TypeDescriptor.Refresh(this.Component);
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);

            // The blocks add up per mode. ChooseDirectory keeps only ShowNewFolderButton and
            // RootFolder of these groups. OpenFile drops the folder and Save-only entries.
            // SaveFile drops the folder and Open-only entries.
            if (innerControl.Mode != FilePickerMode.ChooseDirectory)
            {
                // Tylko dla foldera
                properties.Remove("ShowNewFolderButton");
                properties.Remove("RootFolder");
            }

            if (innerControl.Mode != FilePickerMode.OpenFile)
            {
                // Tylko dla Open
                properties.Remove("ShowReadOnly");
                properties.Remove("ReadOnlyChecked");
            }

            if (innerControl.Mode != FilePickerMode.SaveFile)
            {
                // Tylko dla Save
                properties.Remove("CreatePrompt");
                properties.Remove("OverwritePrompt");
            }

            // Applies to every mode other than Open and Save, which includes ChooseDirectory.
            if (innerControl.Mode != FilePickerMode.SaveFile && innerControl.Mode != FilePickerMode.OpenFile)
            {
                // Tylko dla File
                properties.Remove("AddExtension");
                properties.Remove("CheckFileExists");
                // CreatePrompt may already have been removed above; IDictionary.Remove leaves the
                // dictionary unchanged for a missing key.
                properties.Remove("CreatePrompt");
                properties.Remove("CheckPathExists");
                properties.Remove("DefaultExt");
                properties.Remove("DereferenceLinks");
                properties.Remove("Filter");
                properties.Remove("FilterIndex");
                properties.Remove("InitialDirectory");
                properties.Remove("ShowHelp");
                properties.Remove("SupportMultiDottedExtensions");
                properties.Remove("ValidateNames");
                properties.Remove("ShowOnlyLastPathPart");
            }
        }

        public override System.Collections.IList SnapLines
        {
            get
            {
                System.Collections.IList snapLines = base.SnapLines;
                // The base list is extended in place with lines from the picker's Popup child, and
                // that same list is returned.
                SnaplineHelper.AddSnaplinesForChildControl(snapLines, innerControl, innerControl.Popup);
                return snapLines;
            }
        }
    }
}
