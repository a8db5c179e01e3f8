using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;

// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.GridViews.Options, where OpGridViewBase reads it.
using Priteno.Common.View.WinForms.Controls.GridViews.Options;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls.GridViews.Options
{
    /// <summary>
    /// Klasa podstawowa dla klas opcji nawigacji do ustawiania opcji w gridach
    /// </summary>
    public abstract class OpGridOptionsNavigationBase : GridOptionsNavigation
    {
        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        protected OpGridOptionsNavigationBase()
        {
            // Subclasses start with Tab navigation off. This must match DefaultValue(false) below.
            UseTabKey = false;
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Overridden only to change the DefaultValue attribute, so that the designer treats false
        /// as the default and does not serialize it. The attribute must stay equal to the value set
        /// in the constructor.
        /// </summary>
        [DefaultValue(false)]
        public override bool UseTabKey
        {
            get { return base.UseTabKey; }
            set { base.UseTabKey = value; }
        }

        #endregion Public properties
    }
}
