/*
 * Builds quick-access toolbar layouts as serializer XML, parses them, merges the items of one into
 * the other with AddOrReplaceItem, and parses the merged text again to prove it is still readable.
 * The merge must append the new ids after the existing one, renumber the items from 1, and update
 * the count on ItemLinks.
 */
using System.Linq;
using Optima.Common.View.WinForms.Layouts.QuickAccessToolbar;
using Xunit;

namespace Optima.Tests.WinForms.Layouts
{
    /// <summary>
    /// A form's quick-access toolbar layout, combined as OpRibbonForm.CombineLayouts does: the items of a changed-items
    /// layout are added to the saved layout one after another (ToolbarLayoutInfo.AddOrReplaceItem).
    /// </summary>
    public class ToolbarLayoutInfoTests
    {
        /// <summary>
        /// Produces the XML for the given item ids: one ItemN property per id, numbered from 1 in
        /// argument order, under an ItemLinks property whose value attribute is the count.
        /// Layout(20, 30) gives Item1 with ItemId 20 and Item2 with ItemId 30, with value 2.
        /// </summary>
        private static string Layout(params int[] ids)
        {
            string items = string.Concat(ids.Select((id, i) =>
                "\n    <property name=\"Item" + (i + 1) + "\" isnull=\"true\" iskey=\"true\">" +
                "\n      <property name=\"ItemId\">" + id + "</property>" +
                "\n    </property>"));
            return "<XtraSerializer version=\"1.0\" application=\"RibbonControl\">" +
                "\n  <property name=\"ItemLinks\" iskey=\"true\" value=\"" + ids.Length + "\">" + items +
                "\n  </property>" +
                "\n</XtraSerializer>";
        }

        [Fact]
        public void TwoItemsAddedToASavedLayoutFollowItsItemInOrder()
        {
            var parser = new QuickAccessToolbarLayoutParser();
            ToolbarLayoutInfo saved = parser.Parse(Layout(10));
            ToolbarLayoutInfo changed = parser.Parse(Layout(20, 30));

            foreach (var item in changed.Items)
                saved.AddOrReplaceItem(item);

            // Parsing saved.Layout, rather than reading saved.Items, checks the regenerated text
            // and not just the in-memory list. A null result would mean the text no longer parses.
            ToolbarLayoutInfo combined = parser.Parse(saved.Layout);
            Assert.NotNull(combined);
            Assert.Equal(new[] { 10, 20, 30 }, combined.Items.Select(i => i.Id).ToArray());
            // Ids 20 and 30 were numbered 1 and 2 in their own layout, so the numbers 2 and 3 show
            // they were renumbered when appended.
            Assert.Equal(new[] { 1, 2, 3 }, combined.Items.Select(i => i.Number).ToArray());
            Assert.Contains("<property name=\"ItemLinks\" iskey=\"true\" value=\"3\">", saved.Layout);
        }
    }
}
