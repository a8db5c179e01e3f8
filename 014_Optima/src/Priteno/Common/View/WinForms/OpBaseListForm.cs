using System;
using Priteno.Common.View.WinForms.Components;

using OpRibbonForm = Optima.Common.View.WinForms.OpRibbonForm;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms
{
    /// <summary>
    /// Formatka bazowa z ikonami list.
    /// </summary>
    public partial class OpBaseListForm : OpRibbonForm, global::Optima.Common.View.WinForms.Controls.IRefreshableDataControl
    {
        #region Constructors

        /// <summary>
        /// Konstruktor domyślny używany w designerze.
        /// </summary>
        public OpBaseListForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor przyjmujący rozszerzenie kontekstu widoku.
        /// </summary>
        public OpBaseListForm(ViewContext context) : base(context)
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Wywoływane jeżeli aktywny jest kontener kontrolek.
        /// </summary>
        public virtual void RefreshData()
        {
        }

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// Wymuszanie tworzenia dockPanelu gdy włączony zostanie panel szczegółów.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// The details panel is created before base.OnLoad raises Load, so Load handlers and
			// code running after this already see DetailsPanel set.
			if (ShowDetailsPanel)
			{
				CreateDetailsPanel();
			}

			base.OnLoad(e);
		}

		#endregion Protected Methods
    }
}
