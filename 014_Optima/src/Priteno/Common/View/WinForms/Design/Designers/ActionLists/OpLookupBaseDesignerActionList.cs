/*
 * Smart-tag panel shared by the lookup controls: it exposes toggles for the two description
 * editors, three spacing values and a resize command, and writes every change onto the control
 * through PropertySetter by property name. Getters read straight from the control, so the panel
 * keeps no state of its own beyond the control reference. Each spacing setter resizes the lookup
 * right after writing its value, and ResizeLookup sizes the control from the current child widths,
 * margins and visibility flags. Subclasses redirect the measured child controls through the
 * virtual Button, Editor and description-editor properties.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Priteno.Common.View.WinForms.Lookups;
using PropertyHelpers;

using Optima.Common.View.WinForms.Design.Designers.ActionLists;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpLookupControl = Optima.Common.View.WinForms.Lookups.OpLookupControl;
namespace Priteno.Common.View.WinForms.Design.Designers.ActionLists
{
    [Localizable(false)]
    public class OpLookupBaseDesignerActionList : DesignerActionList
    {
        /// <summary>
        /// Set once from the component. It stays null when the component is null, which
        /// GetSortedActionItems checks.
        /// </summary>
        protected OpLookupControl lookupControl;

        public OpLookupBaseDesignerActionList(IComponent component)
            : base(component)
        {
            lookupControl = (OpLookupControl)component;
        }

		/// <summary>
		/// The property name is passed to PropertySetter as a string, so it must match the
		/// control's property exactly; a rename there is not caught at compile time.
		/// </summary>
		[DesignOnly(true)]
        [DefaultValue(false)]
        [Description("Show/Hide description editor at design time.")]
        public bool ShowDescriptionEditor
        {
            get { return lookupControl.DescriptionEditorVisible; }
            set { PropertySetter.SetPropertyValue(lookupControl, "DescriptionEditorVisible", value); }
        }

		[DesignOnly(true)]
        [DefaultValue(false)]
        [Description("Show/Hide second description editor at design time.")]
        public bool ShowSecondDescriptionEditor
        {
            get { return lookupControl.SecondDescriptionEditorVisible; }
            set { PropertySetter.SetPropertyValue(lookupControl, "SecondDescriptionEditorVisible", value); }
        }

        /// <summary>
        /// Each spacing setter writes the value and then calls ResizeLookup, which recomputes the
        /// size from the children's widths and margins at that moment.
        /// </summary>
        public int DistanceBetweenButtonAndEditor
        {
            get { return lookupControl.DistanceBetweenButtonAndEditor; }
            set
            {
                PropertySetter.SetPropertyValue(lookupControl, "DistanceBetweenButtonAndEditor", value);
                ResizeLookup();
            }
        }

        public int DistanceBetweenEditorAndDescriptionEditor
        {
            get { return lookupControl.DistanceBetweenEditorAndDescriptionEditor; }
            set
            {
                PropertySetter.SetPropertyValue(lookupControl, "DistanceBetweenEditorAndDescriptionEditor", value);
                ResizeLookup();
            }
        }

        public int DistanceBetweenDescriptionEditors
        {
            get { return lookupControl.DistanceBetweenDescriptionEditors; }
            set
            {
                PropertySetter.SetPropertyValue(lookupControl, "DistanceBetweenDescriptionEditors", value);
                ResizeLookup();
            }
        }

        /// <summary>
        /// Builds two groups, Editors and Size, and a null control gives an empty collection. The
        /// first argument of each property item names a property of this class, not of the control.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            var items = new DesignerActionItemCollection();

            if (lookupControl != null)
            {
                items.Add(new DesignerActionHeaderItem("Editors"));
                items.Add(new DesignerActionPropertyItem("ShowDescriptionEditor", "Show description editor", "Editors", "Show description editor"));
                items.Add(new DesignerActionPropertyItem("ShowSecondDescriptionEditor", "Show second description editor", "Editors", "Show second description editor"));

                items.Add(new DesignerActionHeaderItem("Size"));
                // The method item calls ResizeLookup by name, so the string must stay in step with
                // the method's name.
                items.Add(new DesignerActionMethodItem(this, "ResizeLookup", "Resize Lookup", "Size"));
                items.Add(new DesignerActionPropertyItem("DistanceBetweenButtonAndEditor", "DistanceBetweenButtonAndEditor", "Size", "Distance Between Button And Editor"));
                items.Add(new DesignerActionPropertyItem("DistanceBetweenEditorAndDescriptionEditor", "DistanceBetweenEditorAndDescriptionEditor", "Size", "Distance Between Editor And DescriptionEditor"));
                items.Add(new DesignerActionPropertyItem("DistanceBetweenDescriptionEditors", "DistanceBetweenDescriptionEditors", "Size", "Distance Between DescriptionEditors"));
            }

            return items;
        }

        /// <summary>
        /// Subclasses override these to aim the size math at other children: the grid list swaps
        /// Editor and the drop-down-button list swaps Button.
        /// </summary>
        protected virtual Control Button
        {
            get { return lookupControl.Button; }
        }

        protected virtual Control Editor
        {
            get { return lookupControl.Editor; }
        }

        protected virtual Control DescriptionEditor
        {
            get { return lookupControl.DescriptionEditor; }
        }

        protected virtual Control DescriptionEditor2
        {
            get { return lookupControl.DescriptionEditor2; }
        }

        /// <summary>
        /// Picks one of three layouts: everything on one row, the description editors wrapped side
        /// by side onto a second row, or each description editor on its own row. It wraps only when
        /// the control has a parent and the room from the control's left edge to the parent's width
        /// is smaller than the one-row width.
        /// </summary>
        protected void ResizeLookup()
        {
            // Base width is the button plus the editor with their horizontal margins; for example,
            // a button of 20 and an editor of 100 with margins of 3 each give 132.
            int width = Button.Width + Button.Margin.Left + Button.Margin.Right + Editor.Width + Editor.Margin.Left + Editor.Margin.Right;

            if (ShowDescriptionEditor)
            {
                // Adding a 150-wide description editor with 3+3 margins gives 288.
                int extendedWidth = width + DescriptionEditor.Width + DescriptionEditor.Margin.Left + DescriptionEditor.Margin.Right;
                if (ShowSecondDescriptionEditor)
                {
                    // A second description editor of the same size gives 444.
                    int extendedWidth2 = extendedWidth + DescriptionEditor2.Width + DescriptionEditor2.Margin.Left + DescriptionEditor2.Margin.Right;
                    if (lookupControl.Parent != null)
                    {
                        // With a parent 500 wide and the control at X 100 there are 400 pixels,
                        // less than 444, so one row cannot hold both description editors.
                        if (lookupControl.Parent.Width - lookupControl.Location.X < extendedWidth2)
                        {
                            // 400 is not less than 288, so the example takes the else branch. Only
                            // when even one description editor does not fit do both go on separate
                            // rows.
                            if (lookupControl.Parent.Width - lookupControl.Location.X < extendedWidth)
                            {
                                // Three rows: the height is the button row plus each description
                                // editor with its vertical margins, and each description editor is
                                // stretched to the base width minus its own margins.
                                PropertySetter.SetPropertyValue(lookupControl, "Size", new Size(
                                    width,
                                    Button.Height
                                    + Button.Margin.Top
                                    + Button.Margin.Bottom
                                    + DescriptionEditor.Height
                                    + DescriptionEditor.Margin.Top
                                    + DescriptionEditor.Margin.Bottom
                                    + DescriptionEditor2.Height
                                    + DescriptionEditor2.Margin.Top
                                    + DescriptionEditor2.Margin.Bottom));
                                PropertySetter.SetPropertyValue(DescriptionEditor, "Size",
                                    new Size(width - DescriptionEditor.Margin.Left - DescriptionEditor.Margin.Right,
                                             DescriptionEditor.Height));
                                PropertySetter.SetPropertyValue(DescriptionEditor2, "Size",
                                    new Size(width - DescriptionEditor2.Margin.Left - DescriptionEditor2.Margin.Right,
                                             DescriptionEditor2.Height));
                            }
                            else
                            {
                                // Two rows: the height counts only the first description editor,
                                // because both share the second row.
                                PropertySetter.SetPropertyValue(lookupControl, "Size", new Size(
                                    width,
                                    Button.Height
                                    + Button.Margin.Top
                                    + Button.Margin.Bottom
                                    + DescriptionEditor.Height
                                    + DescriptionEditor.Margin.Top
                                    + DescriptionEditor.Margin.Bottom));
                                // The base width minus all four horizontal margins is split
                                // evenly; in the example (132 - 12) / 2 = 60, and integer division
                                // drops an odd pixel.
                                int descriptionEditorWidth = (width - DescriptionEditor.Margin.Left
                                    - DescriptionEditor.Margin.Right
                                    - DescriptionEditor2.Margin.Left
                                    - DescriptionEditor2.Margin.Right)
                                    / 2;
                                PropertySetter.SetPropertyValue(DescriptionEditor, "Size",
                                    new Size(descriptionEditorWidth,
                                             DescriptionEditor.Height));
                                PropertySetter.SetPropertyValue(DescriptionEditor2, "Size",
                                    new Size(descriptionEditorWidth,
                                             DescriptionEditor2.Height));
                            }
                        }
                        else
                        {
                            // Everything fits on one row, so the height is the button height
                            // alone, without margins.
                            PropertySetter.SetPropertyValue(lookupControl, "Size", new Size(extendedWidth2, Button.Height));
                        }
                    }
                    else
                    {
                        // Without a parent there is no width to check, so the one-row layout is
                        // used.
                        PropertySetter.SetPropertyValue(lookupControl, "Size", new Size(extendedWidth2, Button.Height));
                    }
                }
                else
                {
                    if (lookupControl.Parent != null)
                    {
                        // Same test with one description editor: if it does not fit beside the
                        // editor, it moves to a second row at the base width.
                        if (lookupControl.Parent.Width - lookupControl.Location.X < extendedWidth)
                        {
                            PropertySetter.SetPropertyValue(lookupControl, "Size", new Size(
                                width,
                                Button.Height
                                + Button.Margin.Top
                                + Button.Margin.Bottom
                                + DescriptionEditor.Height
                                + DescriptionEditor.Margin.Top
                                + DescriptionEditor.Margin.Bottom));
                            PropertySetter.SetPropertyValue(DescriptionEditor, "Size",
                                new Size(width - DescriptionEditor.Margin.Left - DescriptionEditor.Margin.Right,
                                         DescriptionEditor.Height));
                        }
                        else
                        {
                            PropertySetter.SetPropertyValue(lookupControl, "Size", new Size(extendedWidth, Button.Height));
                        }
                    }
                    else
                    {
                        PropertySetter.SetPropertyValue(lookupControl, "Size", new Size(extendedWidth, Button.Height));
                    }
                }
            }
            else
            {
                // Description editors hidden: only the button and editor, on one row. The second
                // description flag is not consulted here.
                PropertySetter.SetPropertyValue(lookupControl, "Size", new Size(width, Button.Height));
            }
        }
    }
}
