/*
 * Binds a list of signed-in users to the updater's continue dialog twice and reads its grid view
 * back through reflection. It checks that entries identical in every shown column collapse into
 * one row, and that a null Host adds neither a duplicate nor a failure. The shared OptimaContext's
 * OptimaAccess is replaced for the test and restored in a finally block, because other tests read
 * the same singleton.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Dialogs;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The updater's question lists the users still signed in (SetDataSource), one row per distinct set of the
    /// values its columns show.
    /// </summary>
    public class OptimaUpdaterContinueDialogTests
    {
        /// <summary>
        /// Carries the properties the dialog's grid columns bind to by name. The test reads Login
        /// back by that field name.
        /// </summary>
        public class SignedInUser
        {
            public string OptimaUser { get; set; }
            public string Login { get; set; }
            public string Host { get; set; }
            public string DbName { get; set; }
            public string ProgramName { get; set; }
        }

        /// <summary>
        /// Reads the Login cell of each data row, from 0 to DataRowCount - 1, in display order.
        /// </summary>
        private static List<string> Logins(GridView view) =>
            Enumerable.Range(0, view.DataRowCount).Select(row => (string)view.GetRowCellValue(row, "Login")).ToList();

        [Fact]
        public void EachUserIsListedOnceAlsoWithoutAHostNameAndWhenBoundAgain()
        {
            // The first two entries match in every field and the third has a null Host, so two
            // rows are expected.
            var users = new List<SignedInUser>
            {
                new SignedInUser { OptimaUser = "ADMIN", Login = "jan", Host = "PC1", DbName = "CDN_Firma_Demo", ProgramName = "Comarch ERP Optima" },
                new SignedInUser { OptimaUser = "ADMIN", Login = "jan", Host = "PC1", DbName = "CDN_Firma_Demo", ProgramName = "Comarch ERP Optima" },
                new SignedInUser { OptimaUser = "KASIA", Login = "kasia", Host = null, DbName = "CDN_Firma_Demo", ProgramName = "Comarch ERP Optima" },
            };
            // The grid's columns ask the program's database type for the case of their field names: MS SQL here.
            var access = OptimaContext.Instance.OptimaAccess;
            OptimaContext.Instance.OptimaAccess = new OptimaAccess();
            try
            {
                using (var dialog = new OptimaUpdaterContinueDialog())
                {
                    // The grid view is a private field of the dialog fetched by reflection. If the
                    // field is not found, GetField returns null and the test fails on the GetValue
                    // call.
                    var view = (GridView)typeof(OptimaUpdaterContinueDialog).GetField("uxBrowseQueue_GridView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    dialog.SetDataSource(users);
                    Assert.Equal(new[] { "jan", "kasia" }, Logins(view));
                    // Binding a fresh copy of the same list must replace the rows rather than add
                    // to them, so the result stays at two.
                    dialog.SetDataSource(users.ToList());
                    Assert.Equal(new[] { "jan", "kasia" }, Logins(view));
                }
            }
            finally
            {
                // Restores the previous access object even when an assertion above has failed.
                OptimaContext.Instance.OptimaAccess = access;
            }
        }
    }
}
