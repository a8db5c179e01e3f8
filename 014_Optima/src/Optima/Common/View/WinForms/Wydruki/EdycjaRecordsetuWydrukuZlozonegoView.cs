/*
 * Edits one combined-printout record set through a name box, a query area and two checkboxes for
 * ignoring the application filter and sorting. The Recordset setter copies a record set into those
 * controls and keeps its record list aside, and the getter builds a fresh record set from the
 * current control values plus that kept list. ReadOnly locks or unlocks the form's top-level
 * controls, skipping the cancel button and labels. When the form is opened for a new record set,
 * the window title is replaced on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.Wydruki;

namespace Optima.Common.View.WinForms.Wydruki
{
    [View(ViewId.EdycjaRecordsetuWydrukuZlozonego)]
    public class EdycjaRecordsetuWydrukuZlozonegoView : OpEditForm, IEdycjaRecordsetuWydrukuZlozonegoView
    {
        private readonly bool addingNew;

        /// <summary>
        /// Controls that the ReadOnly setter skips; the context constructor adds the cancel button
        /// so it stays usable on a locked form.
        /// </summary>
        private List<Control> controlsWithoutReadOnlySupport = new List<Control>();
        /// <summary>
        /// Record list taken from the last Recordset assignment; no control edits it, so it passes
        /// unchanged into the getter's result.
        /// </summary>
        private List<CombinedPrintoutRecord> records;
        private bool readOnly;

        private IContainer components = null;
        private OpTextBox opRecordSetNameTextBox;
        private OpLabel opRecordSetNameLabel;
        private OpLabel opRecordSetQueryLabel;
        private OpTextArea opRecordSetQueryTextArea;
        private OpCheckBox opIgnoreApplicationFilterCheckbox;
        private OpCheckBox opIgnoreApplicationSortingCheckbox;

        /// <summary>
        /// Leaves addingNew false and does not register the cancel button in the skip list.
        /// </summary>
        public EdycjaRecordsetuWydrukuZlozonegoView()
        {
            InitializeComponent();
        }

        public EdycjaRecordsetuWydrukuZlozonegoView(ViewContext context, bool addingNew)
            : base(context)
        {
            InitializeComponent();

            this.addingNew = addingNew;
            SetupControlsWithoutReadOnlySupport();
        }

        public CombinedPrintoutRecordSet Recordset
        {
            get
            {
                var recordSetName = opRecordSetNameTextBox.Text;
                var dataQuery = opRecordSetQueryTextArea.Text;
                var ignoreApplicationFilter = opIgnoreApplicationFilterCheckbox.Checked;
                var ignoreApplicationSorting = opIgnoreApplicationSortingCheckbox.Checked;
                // Before any assignment the field is null, so a record set read from a fresh form
                // gets an empty list instead.
                var records = this.records ?? new List<CombinedPrintoutRecord>();

                return new CombinedPrintoutRecordSet(recordSetName, dataQuery, ignoreApplicationFilter,
                    ignoreApplicationSorting, records);
            }

            // Reads every property of value, so value must not be null.
            set
            {
                opRecordSetNameTextBox.Text = value.Name;
                opRecordSetQueryTextArea.Text = value.DataQuery;
                opIgnoreApplicationFilterCheckbox.Checked = value.IgnoreApplicationFilter;
                opIgnoreApplicationSortingCheckbox.Checked = value.IgnoreApplicationSorting;
                records = value.Records;
            }
        }

        public bool ReadOnly
        {
            get => readOnly;
            set
            {
                readOnly = value;
                // Only direct children of the form are visited, and labels are left out as well.
                Controls.OfType<Control>()
                    .Where(control => !controlsWithoutReadOnlySupport.Contains(control))
                    .Where(control => !(control is DevExpress.XtraEditors.LabelControl))
                    .ForEach(HandleReadOnlySupport);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // When editing, the title set from resources is kept; when adding, the add caption
            // replaces it.
            Text = !addingNew ? Text : Wydruki_Resources.Dodaj_zestaw_podwydrukow;
        }

        private void HandleReadOnlySupport(Control control)
        {
            if (control is IReadOnlySupport controlWithReadOnlySupport)
            {
                controlWithReadOnlySupport.ReadOnly = ReadOnly;
                return;
            }

            // Controls without IReadOnlySupport cannot show a read-only state, so they are
            // disabled instead and re-enabled when ReadOnly turns false.
            control.Enabled = !ReadOnly;
        }

        private void SetupControlsWithoutReadOnlySupport()
        {
            controlsWithoutReadOnlySupport.Add(uxCancelButton);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EdycjaRecordsetuWydrukuZlozonegoView));
            opRecordSetNameTextBox = new OpTextBox();
            opRecordSetNameLabel = new OpLabel();
            opRecordSetQueryLabel = new OpLabel();
            opRecordSetQueryTextArea = new OpTextArea();
            opIgnoreApplicationFilterCheckbox = new OpCheckBox();
            opIgnoreApplicationSortingCheckbox = new OpCheckBox();
            ((ISupportInitialize)uxValidationProvider).BeginInit();
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)uxRibbon).BeginInit();
            ((ISupportInitialize)opRecordSetNameTextBox.Properties).BeginInit();
            ((ISupportInitialize)opRecordSetQueryTextArea.Properties).BeginInit();
            ((ISupportInitialize)opIgnoreApplicationFilterCheckbox).BeginInit();
            ((ISupportInitialize)opIgnoreApplicationFilterCheckbox.Properties).BeginInit();
            ((ISupportInitialize)opIgnoreApplicationSortingCheckbox).BeginInit();
            ((ISupportInitialize)opIgnoreApplicationSortingCheckbox.Properties).BeginInit();
            SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(uxSaveButton, "uxSaveButton");
            uxSaveButton.ImageOptions.Image = (Image)resources.GetObject("uxSaveButton.ImageOptions.Image");
            uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(uxCancelButton, "uxCancelButton");
            uxCancelButton.ImageOptions.Image = (Image)resources.GetObject("uxCancelButton.ImageOptions.Image");
            uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            uxStatusMessageProvider.SetStatusMessage(uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(uxRibbon, "uxRibbon");
            // 
            // uxRecordSetNameTextBox
            // 
            resources.ApplyResources(opRecordSetNameTextBox, "uxRecordSetNameTextBox");
            opRecordSetNameTextBox.MenuManager = uxRibbon;
            opRecordSetNameTextBox.Name = "uxRecordSetNameTextBox";
            uxValidationProvider.SetRequired(opRecordSetNameTextBox, true);
            // 
            // uxRecordSetNameLabel
            // 
            resources.ApplyResources(opRecordSetNameLabel, "uxRecordSetNameLabel");
            opRecordSetNameLabel.Name = "uxRecordSetNameLabel";
            // 
            // uxRecordSetQueryLabel
            // 
            resources.ApplyResources(opRecordSetQueryLabel, "uxRecordSetQueryLabel");
            opRecordSetQueryLabel.Name = "uxRecordSetQueryLabel";
            // 
            // uxRecordSetQueryTextArea
            // 
            resources.ApplyResources(opRecordSetQueryTextArea, "uxRecordSetQueryTextArea");
            opRecordSetQueryTextArea.MenuManager = uxRibbon;
            opRecordSetQueryTextArea.Name = "uxRecordSetQueryTextArea";
            uxValidationProvider.SetRequired(opRecordSetQueryTextArea, true);
            // 
            // uxIgnoreApplicationFilterCheckbox
            // 
            resources.ApplyResources(opIgnoreApplicationFilterCheckbox, "uxIgnoreApplicationFilterCheckbox");
            opIgnoreApplicationFilterCheckbox.MenuManager = uxRibbon;
            opIgnoreApplicationFilterCheckbox.Name = "uxIgnoreApplicationFilterCheckbox";
            opIgnoreApplicationFilterCheckbox.Properties.Caption = resources.GetString("uxIgnoreApplicationFilterCheckbox.Properties.Caption");
            // 
            // uxIgnoreApplicationSortingCheckbox
            // 
            resources.ApplyResources(opIgnoreApplicationSortingCheckbox, "uxIgnoreApplicationSortingCheckbox");
            opIgnoreApplicationSortingCheckbox.MenuManager = uxRibbon;
            opIgnoreApplicationSortingCheckbox.Name = "uxIgnoreApplicationSortingCheckbox";
            opIgnoreApplicationSortingCheckbox.Properties.Caption = resources.GetString("opCheckBox1.Properties.Caption");
            // 
            // EdycjaRecordsetuWydrukuZlozonegoView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(opIgnoreApplicationSortingCheckbox);
            Controls.Add(opIgnoreApplicationFilterCheckbox);
            Controls.Add(opRecordSetQueryTextArea);
            Controls.Add(opRecordSetQueryLabel);
            Controls.Add(opRecordSetNameLabel);
            Controls.Add(opRecordSetNameTextBox);
            IconOptions.Icon = (Icon)resources.GetObject("EdycjaRecordsetuWydrukuZlozonegoView.IconOptions.Icon");
            Name = "EdycjaRecordsetuWydrukuZlozonegoView";
            Controls.SetChildIndex(uxRibbon, 0);
            Controls.SetChildIndex(uxCancelButton, 0);
            Controls.SetChildIndex(uxSaveButton, 0);
            Controls.SetChildIndex(opRecordSetNameTextBox, 0);
            Controls.SetChildIndex(opRecordSetNameLabel, 0);
            Controls.SetChildIndex(opRecordSetQueryLabel, 0);
            Controls.SetChildIndex(opRecordSetQueryTextArea, 0);
            Controls.SetChildIndex(opIgnoreApplicationFilterCheckbox, 0);
            Controls.SetChildIndex(opIgnoreApplicationSortingCheckbox, 0);
            ((ISupportInitialize)uxValidationProvider).EndInit();
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)uxHotKeyProvider).EndInit();
            ((ISupportInitialize)uxRibbon).EndInit();
            ((ISupportInitialize)opRecordSetNameTextBox.Properties).EndInit();
            ((ISupportInitialize)opRecordSetQueryTextArea.Properties).EndInit();
            ((ISupportInitialize)opIgnoreApplicationFilterCheckbox.Properties).EndInit();
            ((ISupportInitialize)opIgnoreApplicationFilterCheckbox).EndInit();
            ((ISupportInitialize)opIgnoreApplicationSortingCheckbox.Properties).EndInit();
            ((ISupportInitialize)opIgnoreApplicationSortingCheckbox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region IEditView

        event EventHandler IEditView.Shown
        {
            add => Shown += value;
            remove => Shown -= value;
        }

        #endregion IEditView

        #region IView

        bool IView.Visible => Visible;

        event EventHandler IView.Load
        {
            add => Load += value;
            remove => Load -= value;
        }

        void IView.Close() => Close();

        #endregion IView
    }
}
