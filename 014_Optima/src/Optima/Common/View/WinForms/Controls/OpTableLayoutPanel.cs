/*
 * A table layout panel that takes part in customization. It gives a new design-time panel as its
 * customization instance and hands back no controls before customization. After a clone is made,
 * it copies its grid size and each child's cell placement onto the clone, matching children by
 * name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Customization;
using Optima.Common.View.WinForms.Settings.Customization;
using ICustomizable = Customization.ICustomizable;
namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpTableLayoutPanel : TableLayoutPanel, ICustomizable, ICustomizationPreparable
    {
        #region ICustomizable Members
#pragma warning disable CS0108 // Składowa ukrywa składową nazwaną w klasie podstawowej. Dodaj słowo kluczowe new, jeżeli ma to służyć ukryciu.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object CustomizationInstance
        {
            // A new design-time panel is built on each read, so no two reads share one instance.
            get { return new OpTableLayoutPanelInDesign(); }
        }

#pragma warning restore CS0108 // Składowa ukrywa składową nazwaną w klasie podstawowej. Dodaj słowo kluczowe new, jeżeli ma to służyć ukryciu.

        /// <summary>
        /// The list is new and empty on every call.
        /// </summary>
        public List<Control> BeforeCustomization()
        {
            return new List<Control>();
        }

        public void AfterCustomization(Control clone)
        {
            // The clone must be an OpTableLayoutPanel; any other type throws InvalidCastException
            // here.
            var layout = (OpTableLayoutPanel)clone;
            var cloneControls = clone.Controls;

            // The clone's grid gets the same row and column counts before its children are placed.
            layout.RowCount = this.RowCount;
            layout.ColumnCount = this.ColumnCount;

            foreach (Control control in Controls)
            {
                // Only the clone's direct children are searched by Name. A child with no match is
                // skipped, and if names repeat, only the first match found is placed.
                var controls = cloneControls.Find(control.Name, false);
                if (controls.Length == 0) continue;
                var c = controls[0];

                // Row, row span, column and column span are read from this panel's layout and set
                // on the matched clone child.
                layout.SetRow(c, GetRow(control));
                layout.SetRowSpan(c, GetRowSpan(control));
                layout.SetColumn(c, GetColumn(control));
                layout.SetColumnSpan(c, GetColumnSpan(control));
            }
        }

        #endregion
    }
}
