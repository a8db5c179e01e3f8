/*
 * Hosts a stub grid and a hidden search panel at the same spot on a shown form. Opening the panel
 * changes the grid's bounds. Hiding the grid while the panel is open puts the grid back at its
 * original bounds and hides the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Container;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms.Controls
{
    /// <summary>
    /// The grid search panel on a shown form moves the grid down while it is open and back when it closes.
    /// </summary>
    public class OpGridSearchSupportControlTests
    {
        /// <summary>
        /// A minimal search target: its event accessors do nothing, it is never empty, and
        /// SearchText ignores its text, so only layout is exercised.
        /// </summary>
        private class SearchGrid : EditorContainer, ISearchSupportListControl
        {
            public event EventHandler DataRefreshed { add { } remove { } }
            public bool IsEmpty => false;
            public void SearchText(string text) { }
        }

        [Fact]
        public void HidingTheGridWhileThePanelIsOpenPutsTheGridBackWhereItWas()
        {
            using (var form = new Form { ClientSize = new Size(600, 400) })
            {
                var grid = new SearchGrid { Location = new Point(0, 10), Size = new Size(500, 300) };
                // The panel starts hidden at the grid's own location, (0, 10).
                var search = new OpGridSearchSupportControl { Location = new Point(0, 10), Visible = false };
                form.Controls.Add(grid);
                form.Controls.Add(search);
                // Linking the grid before the form is shown lets the panel follow the grid's
                // visibility.
                search.Grid = grid;
                form.Show();
                search.ShowSearchPanel();
                // With the panel open, the grid has been moved or resized away from (0, 10, 500,
                // 300).
                Assert.NotEqual(new Rectangle(0, 10, 500, 300), grid.Bounds);
                grid.Visible = false;
                // Hiding the grid restores the bounds it had before the panel opened, and the
                // panel closes too.
                Assert.Equal(new Rectangle(0, 10, 500, 300), grid.Bounds);
                Assert.False(search.Visible);
            }
        }
    }
}
