/*
 * Designer for OpGridSearchSupportControl: Initialize hides chosen properties of the inner search
 * button, close button and search editor, then exposes those three controls to the designer by
 * name. ActionLists merges the base lists with a GridSupportDesignerActionList. SnapLines adds
 * four lines for each inner control, shifted into the outer control's coordinates by the
 * FlowLayoutPanel's position.
 */
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Inner;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Designer tej kontrolki
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class OpGridSearchSupportDesigner : OpBaseUserControlDesigner
    {
        // control
        private OpGridSearchSupportControl uiGridSupport = null;

        public OpGridSearchSupportDesigner()
        {
        }

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);

            // Each cast to ICustomDescriptorSupport below is direct, so a child, or
            // SearchEditor.Properties, that does not implement it throws InvalidCastException. The
            // property names to remove are passed as string arrays.
            uiGridSupport = component as OpGridSearchSupportControl;

            // usunac properties z podkontrolkami
            ((ICustomDescriptorSupport)uiGridSupport.SearchButton).CustomRemoveProperties(new string[] { "TabStop", "ToolTip" });
            ((ICustomDescriptorSupport)uiGridSupport.CloseButton).CustomRemoveProperties(new string[] { "TabStop", "ToolTip" });
            ((ICustomDescriptorSupport)uiGridSupport.SearchEditor).CustomRemoveProperties(new string[] { "EnterProcess", "TabStop", "ToolTip" });

            // usunac properties w RepositoryItem przypisanej do kontrolki (SearchEditor.Properties)
            ((ICustomDescriptorSupport)uiGridSupport.SearchEditor.Properties).CustomRemoveProperties(new string[] { "ValidateOnEnterKey" });

            // pozostaw mozliwosc modyfikacji z palety kontrolki wewnetrzne jak etykiety, textedit, okr wartosci, itd
            EnableDesignMode(uiGridSupport.SearchButton, "SearchButton");
            EnableDesignMode(uiGridSupport.SearchEditor, "SearchEditor");
            EnableDesignMode(uiGridSupport.CloseButton, "CloseButton");
        }

        /// <summary>
        /// Gets the designer action lists.
        /// </summary>
        /// <value>The action lists.</value>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                var actionLists = new DesignerActionListCollection();
                // Base action lists are added first, so the default actions come before the
                // GridSupportDesignerActionList in the collection.
                actionLists.AddRange(base.ActionLists); // akcje domyslne

                // dodac swoje opcje
                actionLists.Add(new GridSupportDesignerActionList(uiGridSupport));
                return actionLists;
            }
        }

        /// <summary>
        /// Gets the snap lines.
        /// </summary>
        /// <value>The snap lines.</value>
        public override System.Collections.IList SnapLines
        {
            get
            {
                var snaplines = base.SnapLines;

                // przesuniecie kontrolek wewnatrz
                var leftOffset = uiGridSupport.FlowLayoutPanel.Left;
                // The inner controls' Left and Top are measured from their panel. Adding the
                // panel's Left and Top moves each line into this control's coordinates.
                var topOffset = uiGridSupport.FlowLayoutPanel.Top;

                // Each inner control gets four lines, all at Medium priority, unlike the Always
                // lines that AddDefaultSnapLines produces.
                snaplines.Add(new SnapLine(SnapLineType.Left, uiGridSupport.SearchButton.Left + leftOffset, SnapLinePriority.Medium));
                // Right and Bottom lie one past the last pixel, hence the -1. For example,
                // SearchButton at Left 4 with Width 20, in a panel at Left 10, gives a left line
                // at 14 and a right line at 4+20+10-1 = 33, its last pixel column.
                snaplines.Add(new SnapLine(SnapLineType.Right, uiGridSupport.SearchButton.Right + leftOffset - 1, SnapLinePriority.Medium));
                snaplines.Add(new SnapLine(SnapLineType.Top, uiGridSupport.SearchButton.Top + topOffset, SnapLinePriority.Medium));
                snaplines.Add(new SnapLine(SnapLineType.Bottom, uiGridSupport.SearchButton.Bottom + topOffset - 1, SnapLinePriority.Medium));

                snaplines.Add(new SnapLine(SnapLineType.Left, uiGridSupport.SearchEditor.Left + leftOffset, SnapLinePriority.Medium));
                snaplines.Add(new SnapLine(SnapLineType.Right, uiGridSupport.SearchEditor.Right + leftOffset - 1, SnapLinePriority.Medium));
                snaplines.Add(new SnapLine(SnapLineType.Top, uiGridSupport.SearchEditor.Top + topOffset, SnapLinePriority.Medium));
                snaplines.Add(new SnapLine(SnapLineType.Bottom, uiGridSupport.SearchEditor.Bottom + topOffset - 1, SnapLinePriority.Medium));

                snaplines.Add(new SnapLine(SnapLineType.Left, uiGridSupport.CloseButton.Left + leftOffset, SnapLinePriority.Medium));
                snaplines.Add(new SnapLine(SnapLineType.Right, uiGridSupport.CloseButton.Right + leftOffset - 1, SnapLinePriority.Medium));
                snaplines.Add(new SnapLine(SnapLineType.Top, uiGridSupport.CloseButton.Top + topOffset, SnapLinePriority.Medium));
                snaplines.Add(new SnapLine(SnapLineType.Bottom, uiGridSupport.CloseButton.Bottom + topOffset - 1, SnapLinePriority.Medium));

                return snaplines;
            }
        }
    }
}
