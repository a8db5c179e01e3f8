/*
 * Hosts OpRadioButton child controls inside a group, tracks a single selected button and can lay
 * the buttons out as a grid. Buttons are registered in OnControlAdded, which hooks their check and
 * layout events. The check handlers and SelectRadioButton together maintain selectedRadioButton,
 * from which SelectedIndex, SelectedItem, SelectedValue and the bindable EditValue are read.
 * ArrangeButtons orders the buttons with GetOrderedRadioButtons, places them with ArrangeByRows or
 * ArrangeByColumns and can then fit the group to them. At runtime nothing is arranged before
 * EndInit, and the Custom layout never moves buttons.
 */
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Infrastructure.Comparers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(false)]
    [DefaultBindingProperty("EditValue")]
    public class OpNewRadioGroup : OpGroup
    {
        #region Pola

        //Inne
        private RadioGroupLayout buttonLayout;
        /// <summary>
        /// Buttons in the order they were added. SelectedIndex is based on this order, which
        /// arranging never changes because sorting works on a copy.
        /// </summary>
        private List<OpRadioButton> radioButtons;
        /// <summary>
        /// The selected button, or null. SelectRadioButton and RadioButton_CheckedChanged keep it
        /// in step with the buttons' Checked state.
        /// </summary>
        private OpRadioButton selectedRadioButton;
        /// <summary>
        /// Pixel gap between buttons and between the buttons and the group edge. It is also added
        /// after the last button when the group is fitted.
        /// </summary>
        private int spacing;
        private bool sortByDescription;
        private bool descendingSort;
        /// <summary>
        /// Set while ArrangeButtons moves buttons, so their LocationChanged and SizeChanged events
        /// do not start a nested arrangement for every moved button.
        /// </summary>
        private bool isArranging;
        private TextComparer textComparer;
        private TextReverseComparer textReverseComparer;
        private LeftToRightComparer leftToRightComparer;
        private TopDownComparer topDownComparer;
        private int rows;
        private int cols;
        private bool adjustSize;

        /// <summary>
        /// Becomes true in EndInit at runtime. Until then ArrangeButtons does nothing outside
        /// design mode, so buttons added during initialization are laid out once, not one by one.
        /// </summary>
        private bool initialized;
        #endregion
        public OpNewRadioGroup()
        {
            radioButtons = new List<OpRadioButton>();
            spacing = 5;
            sortByDescription = false;
            descendingSort = false;
            isArranging = false;
            textComparer = new TextComparer();
            textReverseComparer = new TextReverseComparer();
            leftToRightComparer = new LeftToRightComparer();
            topDownComparer = new TopDownComparer();
            rows = 1;
            cols = 1;
            adjustSize = false;
            initialized = false;

            CollapsingEnabled = false;
            buttonLayout = RadioGroupLayout.Custom;
            // While AdjustSizeToNonCustomLayout is on, any resize of the group is snapped back to
            // the size that fits the buttons.
            SizeChanged += OnGroupSizeChanged;
        }
        [DefaultValue(RadioGroupLayout.Custom)]
        [Category("Layout")]
        [Description("Sposób rozkładu kontrolek na grupie")]
        public RadioGroupLayout ButtonLayout
        {
            get
            {
                return buttonLayout;
            }
            set
            {
                // Arranges only on a real change. Switching to Custom leaves the buttons where the
                // last layout put them, because ArrangeButtons ignores Custom.
                bool change = buttonLayout != value;
                    buttonLayout = value;
                if (change)
                {
                    ArrangeButtons();
                }
            }
        }
        [DefaultValue(1)]
        [Category("Layout")]
        [Description("Jeżeli wybrany jest layout względem wierszy, ile ma ich być")]
        public int Rows
        {
            get
            {
                return rows;
            }
            set
            {
                // Accepts only 1 to (Count+1)/2. With 5 buttons the limit is 3, and with 1 button
                // it is 1. With no buttons every value is silently ignored, so this only takes
                // effect once buttons exist.
                if (value > 0 && value <= (radioButtons.Count + 1) / 2 )
                {
                    rows = value;
                    ArrangeButtons();
                }
            }
        }

        [DefaultValue(1)]
        [Category("Layout")]
        [Description("Jeżeli wybrany jest layout względem kolumn, ile ma ich być")]
        public int Cols
        {
            get
            {
                return cols;
            }
            set
            {
                // Same bound as Rows. For example, 4 buttons allow 1 or 2 columns.
                if (value > 0 && value <= (radioButtons.Count + 1) / 2)
                {
                    cols = value;
                    ArrangeButtons();
                }
            }
        }


        [Description("Czy rozmiar ma być dostosowany do layoutu - nie dotyczy layoutu Cusom")]
        [Category("Layout")]
        [DefaultValue(false)]
        public bool AdjustSizeToNonCustomLayout
        {
            get
            {
                return adjustSize;
            }
            set
            {
                adjustSize = value;
                // Turning this on fits the group at once, whatever the layout. After that, fitting
                // happens after each arrangement and on each size change.
                if (adjustSize)
                {
                    AdjustSizeToButtons();
                }
            }
        }
        [DefaultValue(false)]
        [Category("Layout")]
        [Description("Czy w przypadku zastosowanie nietradycyjnego layoutu elementy nra grupie mają być posortowane alfabetycznie")]
        public bool SortItemsByDescriptionInNoCustomLayout
        {
            get
            {
                return sortByDescription;
            }
            set
            {
                // Re-arranges on every assignment, even when the value is unchanged.
                sortByDescription = value;
                ArrangeButtons();
            }
        }
        [DefaultValue(false)]
        [Category("Layout")]
        [Description("Czy w przypadku zastosowanie nietradycyjnego layoutu oraz sortowania elementy na grupie mająbyć posortowane malejąco")]
        public bool DescendingSortInNoCustomLayout
        {
            get
            {
                return descendingSort;
            }
            set
            {
                // This has an effect only while SortItemsByDescriptionInNoCustomLayout is on.
                descendingSort = value;
                ArrangeButtons();
            }
        }
        [Category("Behavior")]
        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get
            {
                // Returns the position in insertion order, not the on-screen order, which sorting
                // may have changed.
                return selectedRadioButton == null ? -1 : radioButtons.IndexOf(selectedRadioButton);
            }
            set
            {
                // Out-of-range values, including -1, are ignored, so this setter cannot clear the
                // selection. Setting SelectedItem to null does.
                if (value > -1 && value < radioButtons.Count)
                    SelectRadioButton(radioButtons.ElementAt(value));
            }
        }
        [Category("Behavior")]
        [DefaultValue(null)]
        public OpRadioButton SelectedItem { get { return selectedRadioButton; } set { SelectRadioButton(value); } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICollection<OpRadioButton> RadioButtons { get { return radioButtons; } }

        [DefaultValue(null)]
        [Browsable(false)]
        public object SelectedValue
        {
            get
            {
                return selectedRadioButton == null ? null : selectedRadioButton.EditValue;
            }
            set
            {
                OpRadioButton foundRadioButton = null;
                // The first button whose EditValue matches by object.Equals wins. With duplicate
                // values, the earlier-added button is selected.
                foreach (OpRadioButton radioButton in radioButtons)
                {
                    if (object.Equals(radioButton.EditValue, value))
                    {
                        foundRadioButton = radioButton;
                        break;
                    }
                }
                // If no button matches, the current selection stays as it was.
                if (foundRadioButton is OpRadioButton)
                {
                    SelectRadioButton(foundRadioButton);
                }
            }
        }

        [Category("Data")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Określa wartość edytowaną dla kontrolki")]
        [Localizable(true)]
        [Editor(typeof(DevExpress.Utils.Editors.UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [TypeConverter(typeof(DevExpress.Utils.Editors.ObjectEditorTypeConverter))]
        [Bindable(true)]
        public object EditValue
        {
            get
            {
                // EditValue is the default binding property, so bound data selects the button with
                // the matching EditValue.
                return SelectedValue;
            }
            set
            {
                SelectedValue = value;
            }
        }

        #region Obsługa zdarzeń


        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            OpRadioButton rb = e.Control as OpRadioButton;
            if (rb is OpRadioButton)
            {
                // Each new button is made two-state and unchecked before its handlers are
                // attached, so clearing it does not affect selectedRadioButton.
                rb.Properties.AllowGrayed = false;
                rb.Checked = false;
                rb.CheckStateChanged += RadioButton_CheckStateChanged;
                rb.CheckedChanged += RadioButton_CheckedChanged;
                rb.LocationChanged += RadioButton_LayoutChanged;
                rb.SizeChanged += RadioButton_LayoutChanged;
                radioButtons.Add(rb);
                ArrangeButtons();

            }
        }
        protected override void OnControlRemoved(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            OpRadioButton rb = e.Control as OpRadioButton;
            if (rb is OpRadioButton)
            {
                radioButtons.Remove(rb);
                // Clears the selection when the removed button was the selected one, so
                // SelectedIndex does not return -1 for a stale button.
                if (rb == selectedRadioButton)
                {
                    selectedRadioButton = null;
                }
                rb.CheckedChanged -= RadioButton_CheckedChanged;
                rb.CheckStateChanged -= RadioButton_CheckStateChanged;
                ArrangeButtons();
            }
        }

        public override void EndInit()
        {
            base.EndInit();
            // In design mode initialized stays false; ArrangeButtons only checks that flag outside
            // design mode.
            if (!DesignModeCheck.DesignMode)
            {
                initialized = true;
                ArrangeButtons();
            }
                
        }
        #endregion
        #region Zdarzenia
        private void RadioButton_LayoutChanged(object sender, EventArgs e)
        {
            if (!isArranging)
                ArrangeButtons();
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            OpRadioButton rb = sender as OpRadioButton;
            // When a button is checked and another was selected, SelectRadioButton unchecks the
            // old one. That uncheck re-enters this handler through the else branch and clears the
            // field before the new button is stored.
            if (rb.Checked)
            {
                if (selectedRadioButton == null)
                    selectedRadioButton = rb;
                else if (selectedRadioButton != rb)
                    SelectRadioButton(rb);
            }
            else
            {
                if (selectedRadioButton == rb)
                    selectedRadioButton = null;
            }
        }



        /// <summary>
        /// Reset on every state change, so a button never offers the indeterminate state even if
        /// AllowGrayed was switched back on.
        /// </summary>
        private void RadioButton_CheckStateChanged(object sender, EventArgs e)
        {
            (sender as OpRadioButton).Properties.AllowGrayed = false;
        }



        #endregion
        #region Metody
        private List<OpRadioButton> GetOrderedRadioButtons()
        {
            // Custom layout without sorting returns the live list itself. Every other case sorts a
            // copy.
            if (!sortByDescription  && buttonLayout == RadioGroupLayout.Custom)
            {
                return radioButtons;
            }
            else
            {
                // Copied into a Control list because the comparers are applied through
                // List<Control>.Sort.
                List<System.Windows.Forms.Control> controlList = new List<System.Windows.Forms.Control>();
                foreach (OpRadioButton control in radioButtons)
                {
                    controlList.Add(control);
                }
                // Sorting by description overrides position ordering. Without it, ByRows uses
                // topDownComparer and any other layout uses leftToRightComparer.
                if (sortByDescription)
                {
                    if (descendingSort)
                    {
                        controlList.Sort(textReverseComparer);
                    }
                    else
                    {
                        controlList.Sort(textComparer);
                    }
                }
                else
                {
                    if (buttonLayout == RadioGroupLayout.ByRows)
                    {
                        controlList.Sort(topDownComparer);
                    }
                    else
                    {
                        controlList.Sort(leftToRightComparer);
                    }
                }
                List<OpRadioButton> tempList = new List<OpRadioButton>();
                foreach (OpRadioButton opRadioButton in controlList)
                {
                    tempList.Add(opRadioButton);
                }
                
                return tempList;
            }

        }


        private void SelectRadioButton(OpRadioButton rb)
        {
            // The order matters here. Unchecking the old button makes the handler set the field to
            // null, and the new button is stored before being checked. The handler then sees it as
            // already selected and does not recurse. Passing null just clears the selection.
            if (selectedRadioButton != null)
            {
                selectedRadioButton.Checked = false;
            }
            selectedRadioButton = rb;
            if (selectedRadioButton != null)
            {
                selectedRadioButton.Checked = true;
            }
        }
        private void ArrangeButtons()
        {
            // Custom never moves buttons. At runtime, nothing happens before EndInit sets
            // initialized.
            if (buttonLayout == RadioGroupLayout.Custom  || (DesignModeCheck.DesignMode == false && initialized == false))
                return;
            isArranging = true;
            List<OpRadioButton> radioButtonList = GetOrderedRadioButtons();
            if (buttonLayout == RadioGroupLayout.ByRows)
            {
                ArrangeByRows(radioButtonList);
            }
            else if (buttonLayout == RadioGroupLayout.ByColumns)
            {
                ArrangeByColumns(radioButtonList);
            }
            if (adjustSize)
                AdjustSizeToButtons();
            isArranging = false;
        }
        /// <summary>
        /// Fits the group to the farthest right and bottom button edges. For example, a button at
        /// (5,25) of size 80x17 gives Width 90 and Height 47 with spacing 5. With no buttons the
        /// group shrinks to spacing by spacing.
        /// </summary>
        private void AdjustSizeToButtons()
        {
            int maxWClient = 0;
            int maxHClient = 0;
            int currentW;
            int currentH;
            foreach (System.Windows.Forms.Control control in radioButtons)
            {                
                currentW = control.Location.X + control.Width;
                currentH = control.Location.Y + control.Height;
                if (currentW > maxWClient)
                {
                    maxWClient = currentW;
                }
                if (currentH > maxHClient)
                {
                    maxHClient = currentH;
                }
            }
            // Setting the size raises SizeChanged, and OnGroupSizeChanged calls this again. The
            // second pass computes the same size, so the sequence stops there.
            Width = maxWClient + spacing;
            Height = maxHClient + spacing ;

        }
        private void ArrangeByRows(List<OpRadioButton> controlList)
        {
            int controlsCount = controlList.Count;
            // Column count is the ceiling of buttons per row. For example, 5 buttons in 2 rows
            // gives 3 columns.
            int colCount = controlsCount % rows == 0 ? controlsCount / rows : controlsCount / rows + 1;
            int[] cw = new int[colCount];
            int s = 0;
            // Buttons fill row by row, so button k falls in column k % colCount. cw holds the
            // widest button of each column, which keeps the columns aligned across rows.
            foreach (OpRadioButton rb in controlList)
            {
                if (rb.Width > cw[s % colCount])
                {
                    cw[s % colCount] = rb.Width;
                }
                s++;
            }
            int currentContainerValue;
            int captionHeightProsperty;


            int x;

            int maxHForRow = 0;
            captionHeightProsperty = captionHeight;


            for (int j = 0; j < rows; j++)
            {

                currentContainerValue = colCount * j;
                // Each row starts below the previous one by spacing plus that row's tallest
                // button. With captionHeight 20, spacing 5 and 17-pixel buttons, the rows sit at y
                // 25 and 47.
                captionHeightProsperty = captionHeightProsperty + spacing + maxHForRow;
                x = spacing;
                maxHForRow = 0;
                for (int i = 0; i < colCount; i++)
                {
                    // Only the last row can be partial. Its missing slots are skipped.
                    if (currentContainerValue + i < controlsCount)
                    {

                        OpRadioButton c = controlList.ElementAt(currentContainerValue + i);

                        c.Location = new System.Drawing.Point(x, captionHeightProsperty);

                        if (maxHForRow < c.Height)
                        {
                            maxHForRow = c.Height;
                        }
                        x = x + spacing + cw[i];
                    }
                }


            }


        }

        private void ArrangeByColumns(List<OpRadioButton> controlList)
        {
            int controlsCount = controlList.Count;
            // Row count is the ceiling of buttons per column. For example, 5 buttons in 2 columns
            // gives 3 rows.
            int rowCount = controlsCount % cols == 0 ? controlsCount / cols : controlsCount / cols + 1;
            int[] ch = new int[rowCount];
            int s = 0;
            // Buttons fill column by column, so button k falls in row k % rowCount. ch holds the
            // tallest button of each row, which keeps the rows aligned across columns.
            foreach (OpRadioButton rb in controlList)
            {
                if (rb.Height > ch[s % rowCount])
                {
                    ch[s % rowCount] = rb.Height;
                }
                s++;
            }

            int currentContainerValue;
            int captionHeightProsperty;


            int x = 0;

            int maxWForColumn = 0;
            for (int j = 0; j < cols; j++)
            {

                currentContainerValue = rowCount * j;
                // Each column starts right of the previous one by spacing plus that column's
                // widest button. The first column sits at x = spacing.
                x = x + spacing + maxWForColumn;
                // Every column restarts at the top, just below the caption.
                captionHeightProsperty = captionHeight + spacing;

                maxWForColumn = 0;
                for (int i = 0; i < rowCount; i++)
                {
                    if (currentContainerValue + i < controlsCount)
                    {

                        OpRadioButton c = controlList.ElementAt(currentContainerValue + i);

                        c.Location = new System.Drawing.Point(x, captionHeightProsperty);

                        if (maxWForColumn < c.Width)
                        {
                            maxWForColumn = c.Width;
                        }
                        captionHeightProsperty = captionHeightProsperty + spacing + ch[i];
                    }
                }


            }


        }
        #endregion

        private void OnGroupSizeChanged(object sender, EventArgs e)
        {
            // Keeps the group fitted after any outside resize while fitting is enabled.
            if (adjustSize)
                AdjustSizeToButtons();
        }
    }
}
