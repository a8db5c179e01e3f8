using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Properties;

using Optima.Common.View.Presenters;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpFormWithHeader = Optima.Common.View.WinForms.OpFormWithHeader;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms
{
    /// <summary>
    /// Okno z dołączonym paskiem przycisków.
    /// </summary>
    public partial class OpFormForParams : OpFormWithHeader
    {
        #region Fields

        private IPresenter _presenter;
        /// <summary>
        /// Starts empty, so a form that never sets HelpURL passes an empty string to OpenWebPage.
        /// </summary>
        private string _helpUrl = String.Empty;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Konstruktor domyślny używany w designerze.
        /// </summary>
        public OpFormForParams()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor przyjmujący rozszerzenie kontekstu widoku.
        /// </summary>
        public OpFormForParams(ViewContext context)
            : base(context)
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        #region Public Methods

        /// <summary>
        /// Ustawia pozycję panelu przycisków przy wyświetleniu formatki.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // The footer is placed before base.OnShown raises Shown, using the client size at that
            // moment. Later resizing does not move it here.
            SetupPanelPosition();

            base.OnShown(e);
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Dołącza presenter do widoku.
        /// </summary>
        /// <param name="presenter">Prezenter.</param>
        protected virtual void AttachPresenter(IPresenter presenter)
        {
            // Only one presenter is kept; a later call replaces the earlier one.
            _presenter = presenter;
        }

        #endregion Protected Methods

        #region Utility Methods

        /// <summary>
        /// Tekst przycisku akceptującego dialog.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public string AcceptButtonText
        {
            get
            {
                return uxAcceptButton.Text;
            }

            set
            {
                uxAcceptButton.Text = value;
            }
        }

        /// <summary>
        /// Adres strony pomocy.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public string HelpURL
        {
            get
            {
                return _helpUrl;
            }

            set
            {
                _helpUrl = value;
            }
        }

        /// <summary>
        /// Czy przycisk akceptujący dialog jest aktywny.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool AcceptButtonEnabled
        {
            get { return uxAcceptButton.Enabled; }
            set { uxAcceptButton.Enabled = value; }
        }

        /// <summary>
        /// Obsługa przycisku pomocy.
        /// </summary>
        private void uxHelpButton_Click(object sender, EventArgs e)
        {
            // The help button does nothing until AttachPresenter has supplied a presenter.
            if (_presenter != null)
            {
                _presenter.OpenWebPage(_helpUrl);
            }
        }

        /// <summary>
        /// Ustawienie pozycji panelu z dołączonymi przyciskami pomocy i akceptacji.
        /// </summary>
        private void SetupPanelPosition()
        {
            // umieszczanie panelu na dole okna
            uxFooterPanel.Location = new System.Drawing.Point(0, ClientRectangle.Height - uxFooterPanel.Height);
            // With the location set above, a client height of 400 and a footer height of 40 put
            // the footer at Y 360. A window Size.Width of 600 gives a footer width of 598, taken
            // from the outer width rather than the client width.
            uxFooterPanel.Size = new System.Drawing.Size(Size.Width - 2, uxFooterPanel.Height);
        }

        /// <summary>
        /// Zwraca referencję do przycisku akceptującego dialog.
        /// </summary>
        /// <returns>Przycisk.</returns>
        public OpButton GetAcceptButton()
        {
            // The designer gives this button DialogResult.OK and makes it the form's AcceptButton,
            // so Enter or a click closes a modal dialog with OK.
            return uxAcceptButton;
        }

        #endregion Utility Methods

	    #endregion Methods
    }
}
