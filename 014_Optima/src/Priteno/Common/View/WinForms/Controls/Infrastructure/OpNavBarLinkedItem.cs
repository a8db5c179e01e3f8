/*
 * A navigation bar item that carries an integer id for a linked toolbar item link, with no
 * validation of the value.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using OpNavBarItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpNavBarItem;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpNavBarLinkedItem : OpNavBarItem
    {
        int linkedBarItemId;

        public OpNavBarLinkedItem()
        {
            // -1 matches the DefaultValue attribute, so an item never given a link reads as -1 and
            // counts as default.
            linkedBarItemId = -1;
        }

        #region Properties

        /// <summary>
        /// Identyfikator ItemLink'a w ToolBar'e (Caption).
        /// </summary>
        [DefaultValue(-1)]
        [Browsable(false)]
        public int LinkedBarItemId
        {
            get { return linkedBarItemId; }
            set { linkedBarItemId = value; }
        }
        #endregion
    }
}
