/*
 * Dialog for choosing how a numeric or date/time column is displayed, either from a fixed list of
 * .NET format codes or by typing a code, with live previews on sample values. On load, the stored
 * code is looked up in the list for its type. Choosing the data type rebuilds the format list.
 * Choosing a list entry copies its code into the code box. Each change to the code box stores the
 * code as the result and refreshes the previews. The formatType and formatString fields are shared
 * by all handlers and are read back through FormatType and FormatString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public class UserColumnDisplayFormatEditView : OpEditForm
    {
        /// <summary>
        /// Index-aligned with uxFormatList. The list is filled from this array in order, and a
        /// selected list index is used directly to read the code back from it.
        /// </summary>
        [Localizable(false)]
        private static readonly string[] NumericFormats = new[]
        {
            "+#,#.00;-#,#.00;0.00", "+#.00;-#.00;0.00", "+#,#;-#,#;0", "+#;-#;0", "p2", "0.00%", "n2", "f2", "n0", "f0"
        };

        /// <summary>
        /// Samples for the three number previews. With "+#;-#;0" they show "+1235", "-1235" and
        /// "0": the semicolon sections pick the sign form, and the missing decimals round the
        /// value.
        /// </summary>
        private const decimal NumericSampleValuePositive = 1234.5678M;
        private const decimal NumericSampleValueNegative = -1234.5678M;
        private const decimal NumericSampleValueZero = 0M;

        [Localizable(false)]
        private static readonly string[] DateTimeFormats = new[]
        {
            "d", "G", "T", "yyyy-MM", "D", "dddd", "s"
        };

        /// <summary>
        /// Sample used for both the date/time list entries and the preview. For example, "s" gives
        /// "2014-08-31T12:30:55" and "yyyy-MM" gives "2014-08".
        /// </summary>
        private static readonly DateTime DateTimeSampleValue = new DateTime(2014, 8, 31, 12, 30, 55);

        /// <summary>
        /// Current type and code. The handlers overwrite both while the dialog is in use, and the
        /// public properties return whatever they hold.
        /// </summary>
        private DisplayFormatTypeExtended formatType;
        private string formatString;

        private System.ComponentModel.IContainer components = null;
        private OpPanel uxMainPanel;
        private OpTextBox uxDateTimeFormatPreview;
        private OpTextBox uxFormatCode;
        private OpLabel uxDateTimeFormatPreviewLabel;
        private OpLabel uxFormatCodeLabel;
        private OpLabel uxFormatLabel;
        private OpLabel uxDataTypeLabel;
        private OpListBox uxFormatList;
        private OpListBox uxDataTypeList;
        private OpTextBox uxNumberPositiveFormatPreview;
        private OpLabel uxNumberPositiveFormatPreviewLabel;
        private OpTextBox uxNumberZeroFormatPreview;
        private OpLabel uxNumberZeroFormatPreviewLabel;
        private OpTextBox uxNumberNegativeFormatPreview;
        private OpLabel uxNumberNegativeFormatPreviewLabel;

        public UserColumnDisplayFormatEditView()
        {
            formatType = DisplayFormatTypeExtended.Numeric;
            formatString = String.Empty;
            this.InitializeComponent();
        }

        /// <summary>
        /// A type other than Numeric or DateTime is ignored together with its string, so the dialog
        /// starts as Numeric with an empty code.
        /// </summary>
        public UserColumnDisplayFormatEditView(ViewContext context, DisplayFormatTypeExtended formatType, string formatString)
            : base(context)
        {
            this.formatType = DisplayFormatTypeExtended.Numeric;
            this.formatString = String.Empty;
            this.InitializeComponent();

            if (formatType.In(DisplayFormatTypeExtended.Numeric, DisplayFormatTypeExtended.DateTime))
            {
                this.formatType = formatType;
                this.formatString = formatString;
            }
        }

        public DisplayFormatTypeExtended FormatType
        {
            get { return this.formatType; }
        }

        public string FormatString
        {
            get { return this.formatString; }
        }

        /// <summary>
        /// A code found in the list selects its entry. A non-empty code that is not found gives
        /// index -1, so no entry is selected and the code is written into the code box instead,
        /// which still triggers the previews.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int selectedFormatIndex;

            if (!String.IsNullOrEmpty(this.formatString))
            {
                switch (this.formatType)
                {
                    case DisplayFormatTypeExtended.Numeric:
                        selectedFormatIndex = Array.IndexOf(NumericFormats, this.formatString);
                        break;
                    case DisplayFormatTypeExtended.DateTime:
                        selectedFormatIndex = Array.IndexOf(DateTimeFormats, this.formatString);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                selectedFormatIndex = 0;
            }

            // Captured before the selections below, because selecting a list entry writes the code
            // box, and its TextChanged handler overwrites formatString.
            string symbolicFormatString = this.formatString;
            // Index 0 is Numeric and 1 is DateTime, matching the two items added in
            // InitializeComponent. The change handler rebuilds uxFormatList before its index is
            // set on the next line.
            uxDataTypeList.SelectedIndex = this.formatType == DisplayFormatTypeExtended.DateTime ? 1 : 0;
            uxFormatList.SelectedIndex = selectedFormatIndex;

            if (selectedFormatIndex < 0 && !String.IsNullOrEmpty(symbolicFormatString))
            {
                uxFormatCode.Text = symbolicFormatString;
            }
        }

        /// <summary>
        /// Rebuilding the list also sets formatType, so the other handlers switch to the newly
        /// chosen type.
        /// </summary>
        private void uxDataTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (uxDataTypeList.SelectedIndex)
            {
                case 0:
                    this.SetNumericFormats();
                    break;
                case 1:
                    this.SetDateTimeFormats();
                    break;
            }
        }

        private void uxFormatList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is negative when nothing is selected, for example after the list has been
            // cleared.
            if (uxFormatList.SelectedIndex < 0)
            {
                return;
            }

            // The index is valid for the array of the current type because the list was filled
            // from that same array.
            switch (this.formatType)
            {
                case DisplayFormatTypeExtended.Numeric:
                    uxFormatCode.Text = NumericFormats[uxFormatList.SelectedIndex];
                    break;
                case DisplayFormatTypeExtended.DateTime:
                    uxFormatCode.Text = DateTimeFormats[uxFormatList.SelectedIndex];
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void uxFormatCode_TextChanged(object sender, EventArgs e)
        {
            // Stored before formatting is attempted, so a code that cannot be formatted is still
            // what FormatString returns.
            this.formatString = this.uxFormatCode.Text;
            try
            {
                switch (this.formatType)
                {
                    case DisplayFormatTypeExtended.Numeric:
                        this.uxNumberPositiveFormatPreview.Text = NumericSampleValuePositive.ToString(this.formatString);
                        this.uxNumberNegativeFormatPreview.Text = NumericSampleValueNegative.ToString(this.formatString);
                        this.uxNumberZeroFormatPreview.Text = NumericSampleValueZero.ToString(this.formatString);
                        break;
                    case DisplayFormatTypeExtended.DateTime:
                        this.uxDateTimeFormatPreview.Text = DateTimeSampleValue.ToString(this.formatString);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (FormatException)
            {
                // A partially typed code may not be a valid format yet; show no preview until it is.
                this.uxNumberPositiveFormatPreview.Text = String.Empty;
                this.uxNumberNegativeFormatPreview.Text = String.Empty;
                this.uxNumberZeroFormatPreview.Text = String.Empty;
                this.uxDateTimeFormatPreview.Text = String.Empty;
            }
        }

        /// <summary>
        /// Sets numeric formats to display them in <see cref="uxFormatList"/>.
        /// </summary>
        private void SetNumericFormats()
        {
            // Clearing first makes the new entries start at index 0, keeping them aligned with
            // NumericFormats.
            this.uxFormatList.Items.Clear();
            this.formatType = DisplayFormatTypeExtended.Numeric;

            foreach (var format in NumericFormats)
            {
                this.uxFormatList.Items.Add(NumericSampleValuePositive.ToString(format));
            }

            this.FormatTypeChanged();
        }

        /// <summary>
        /// Sets datetime formats to display them in <see cref="uxFormatList"/>.
        /// </summary>
        private void SetDateTimeFormats()
        {
            // Clearing first keeps the entries aligned with DateTimeFormats indexes.
            this.uxFormatList.Items.Clear();
            this.formatType = DisplayFormatTypeExtended.DateTime;

            foreach (var format in DateTimeFormats)
            {
                this.uxFormatList.Items.Add(DateTimeSampleValue.ToString(format));
            }

            this.FormatTypeChanged();
        }

        /// <summary>
        /// Shows either the single date/time preview or the three number previews, never both at
        /// once.
        /// </summary>
        private void FormatTypeChanged()
        {
            bool isDateTime = this.formatType == DisplayFormatTypeExtended.DateTime;
            this.uxDateTimeFormatPreviewLabel.Visible = isDateTime;
            this.uxDateTimeFormatPreview.Visible = isDateTime;

            this.uxNumberPositiveFormatPreviewLabel.Visible = !isDateTime;
            this.uxNumberPositiveFormatPreview.Visible = !isDateTime;
            this.uxNumberNegativeFormatPreviewLabel.Visible = !isDateTime;
            this.uxNumberNegativeFormatPreview.Visible = !isDateTime;
            this.uxNumberZeroFormatPreviewLabel.Visible = !isDateTime;
            this.uxNumberZeroFormatPreview.Visible = !isDateTime;
        }

        /// <summary>
        /// Releases the designer components before the base form disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. It also wires the TextChanged and SelectedIndexChanged
        /// handlers, so they are active from construction onward.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(UserColumnDisplayFormatEditView));
            this.uxMainPanel = new OpPanel();
            this.uxNumberZeroFormatPreview = new OpTextBox();
            this.uxNumberZeroFormatPreviewLabel = new OpLabel();
            this.uxNumberNegativeFormatPreview = new OpTextBox();
            this.uxNumberNegativeFormatPreviewLabel = new OpLabel();
            this.uxNumberPositiveFormatPreview = new OpTextBox();
            this.uxNumberPositiveFormatPreviewLabel = new OpLabel();
            this.uxDateTimeFormatPreview = new OpTextBox();
            this.uxFormatCode = new OpTextBox();
            this.uxDateTimeFormatPreviewLabel = new OpLabel();
            this.uxFormatCodeLabel = new OpLabel();
            this.uxFormatLabel = new OpLabel();
            this.uxDataTypeLabel = new OpLabel();
            this.uxFormatList = new OpListBox();
            this.uxDataTypeList = new OpListBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).BeginInit();
            this.uxMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNumberZeroFormatPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNumberNegativeFormatPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNumberPositiveFormatPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateTimeFormatPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataTypeList)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxMainPanel
            // 
            resources.ApplyResources(this.uxMainPanel, "uxMainPanel");
            this.uxMainPanel.Controls.Add(this.uxNumberZeroFormatPreview);
            this.uxMainPanel.Controls.Add(this.uxNumberZeroFormatPreviewLabel);
            this.uxMainPanel.Controls.Add(this.uxNumberNegativeFormatPreview);
            this.uxMainPanel.Controls.Add(this.uxNumberNegativeFormatPreviewLabel);
            this.uxMainPanel.Controls.Add(this.uxNumberPositiveFormatPreview);
            this.uxMainPanel.Controls.Add(this.uxNumberPositiveFormatPreviewLabel);
            this.uxMainPanel.Controls.Add(this.uxDateTimeFormatPreview);
            this.uxMainPanel.Controls.Add(this.uxFormatCode);
            this.uxMainPanel.Controls.Add(this.uxDateTimeFormatPreviewLabel);
            this.uxMainPanel.Controls.Add(this.uxFormatCodeLabel);
            this.uxMainPanel.Controls.Add(this.uxFormatLabel);
            this.uxMainPanel.Controls.Add(this.uxDataTypeLabel);
            this.uxMainPanel.Controls.Add(this.uxFormatList);
            this.uxMainPanel.Controls.Add(this.uxDataTypeList);
            this.uxMainPanel.Name = "uxMainPanel";
            // 
            // uxNumberZeroFormatPreview
            // 
            resources.ApplyResources(this.uxNumberZeroFormatPreview, "uxNumberZeroFormatPreview");
            this.uxNumberZeroFormatPreview.MenuManager = this.uxRibbon;
            this.uxNumberZeroFormatPreview.Name = "uxNumberZeroFormatPreview";
            this.uxNumberZeroFormatPreview.Properties.ReadOnly = true;
            // 
            // uxNumberZeroFormatPreviewLabel
            // 
            resources.ApplyResources(this.uxNumberZeroFormatPreviewLabel, "uxNumberZeroFormatPreviewLabel");
            this.uxNumberZeroFormatPreviewLabel.Name = "uxNumberZeroFormatPreviewLabel";
            // 
            // uxNumberNegativeFormatPreview
            // 
            resources.ApplyResources(this.uxNumberNegativeFormatPreview, "uxNumberNegativeFormatPreview");
            this.uxNumberNegativeFormatPreview.MenuManager = this.uxRibbon;
            this.uxNumberNegativeFormatPreview.Name = "uxNumberNegativeFormatPreview";
            this.uxNumberNegativeFormatPreview.Properties.ReadOnly = true;
            // 
            // uxNumberNegativeFormatPreviewLabel
            // 
            resources.ApplyResources(this.uxNumberNegativeFormatPreviewLabel, "uxNumberNegativeFormatPreviewLabel");
            this.uxNumberNegativeFormatPreviewLabel.Name = "uxNumberNegativeFormatPreviewLabel";
            // 
            // uxNumberPositiveFormatPreview
            // 
            resources.ApplyResources(this.uxNumberPositiveFormatPreview, "uxNumberPositiveFormatPreview");
            this.uxNumberPositiveFormatPreview.MenuManager = this.uxRibbon;
            this.uxNumberPositiveFormatPreview.Name = "uxNumberPositiveFormatPreview";
            this.uxNumberPositiveFormatPreview.Properties.ReadOnly = true;
            // 
            // uxNumberPositiveFormatPreviewLabel
            // 
            resources.ApplyResources(this.uxNumberPositiveFormatPreviewLabel, "uxNumberPositiveFormatPreviewLabel");
            this.uxNumberPositiveFormatPreviewLabel.Name = "uxNumberPositiveFormatPreviewLabel";
            // 
            // uxDateTimeFormatPreview
            // 
            resources.ApplyResources(this.uxDateTimeFormatPreview, "uxDateTimeFormatPreview");
            this.uxDateTimeFormatPreview.MenuManager = this.uxRibbon;
            this.uxDateTimeFormatPreview.Name = "uxDateTimeFormatPreview";
            this.uxDateTimeFormatPreview.Properties.ReadOnly = true;
            // 
            // uxFormatCode
            // 
            resources.ApplyResources(this.uxFormatCode, "uxFormatCode");
            this.uxFormatCode.MenuManager = this.uxRibbon;
            this.uxFormatCode.Name = "uxFormatCode";
            this.uxFormatCode.TextChanged += new System.EventHandler(this.uxFormatCode_TextChanged);
            // 
            // uxDateTimeFormatPreviewLabel
            // 
            resources.ApplyResources(this.uxDateTimeFormatPreviewLabel, "uxDateTimeFormatPreviewLabel");
            this.uxDateTimeFormatPreviewLabel.Name = "uxDateTimeFormatPreviewLabel";
            // 
            // uxFormatCodeLabel
            // 
            resources.ApplyResources(this.uxFormatCodeLabel, "uxFormatCodeLabel");
            this.uxFormatCodeLabel.Name = "uxFormatCodeLabel";
            // 
            // uxFormatLabel
            // 
            resources.ApplyResources(this.uxFormatLabel, "uxFormatLabel");
            this.uxFormatLabel.Name = "uxFormatLabel";
            // 
            // uxDataTypeLabel
            // 
            resources.ApplyResources(this.uxDataTypeLabel, "uxDataTypeLabel");
            this.uxDataTypeLabel.Name = "uxDataTypeLabel";
            // 
            // uxFormatList
            // 
            resources.ApplyResources(this.uxFormatList, "uxFormatList");
            this.uxFormatList.Name = "uxFormatList";
            this.uxFormatList.SelectedIndexChanged += new System.EventHandler(this.uxFormatList_SelectedIndexChanged);
            // 
            // uxDataTypeList
            // 
            resources.ApplyResources(this.uxDataTypeList, "uxDataTypeList");
            this.uxDataTypeList.Items.AddRange(new object[] {
            resources.GetString("uxDataTypeList.Items"),
            resources.GetString("uxDataTypeList.Items1")});
            this.uxDataTypeList.Name = "uxDataTypeList";
            this.uxDataTypeList.SelectedIndexChanged += new System.EventHandler(this.uxDataTypeList_SelectedIndexChanged);
            // 
            // UserColumnDisplayFormatEditView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxMainPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserColumnDisplayFormatEditView";
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxMainPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).EndInit();
            this.uxMainPanel.ResumeLayout(false);
            this.uxMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNumberZeroFormatPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNumberNegativeFormatPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNumberPositiveFormatPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDateTimeFormatPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFormatList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataTypeList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
