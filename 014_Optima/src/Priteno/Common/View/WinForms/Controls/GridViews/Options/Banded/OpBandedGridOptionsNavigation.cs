/*
 * Navigation options that switch UseTabKey off at construction and declare false as its default,
 * so designers neither serialize nor reset it differently.
 */
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded
{
    public class OpBandedGridOptionsNavigation : GridOptionsNavigation
    {
        public OpBandedGridOptionsNavigation()
        {
            UseTabKey = false;
        }

        [DefaultValue(false)]
        public override bool UseTabKey
        {
            get { return base.UseTabKey; }
            set { base.UseTabKey = value; }
        }
    }
}
