/*
 * Lets the user choose one of three authentication methods in a radio group and type a token,
 * which is masked and editable only when the token method (item value 3) is selected. After load,
 * changes to either control re-run SetReadOnly and SetAcceptButton, so the token box's editability
 * and the accept button's state always follow the current choice. The presenter is created only by
 * the context constructor. The parameterless one just builds the controls.
 */
using System;
using System.Windows.Forms;

using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.View;
using Optima.Common.View.KSeF;
using Optima.Common.View.Presenters.KSeF;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;

using OpFormForParams = Priteno.Common.View.WinForms.OpFormForParams;
namespace Optima.Common.View.WinForms.KSeF
{
    [View(ViewId.KSeFAuthenticationMethodView)]
    [Procedure(ProcedureId.KSeFAuthenticationMethodView)]     
    public partial class KSeFAuthenticationMethodView : OpFormForParams, IKSeFAuthenticationMethodView
    {
        #region prywatne zmienne
            /// <summary>
            /// _useFakeValue is set through UseFakeValue and cleared whenever the token text is
            /// edited.
            /// </summary>
            private KSeFAuthenticationMethodPresenter _presenter = null;
            private bool _useFakeValue = false;  
        #endregion             
    
        #region Konstruktor
        public KSeFAuthenticationMethodView() 
        {             
            InitializeComponent();
        }

        public KSeFAuthenticationMethodView(ViewContext context) : base(context) 
        {             
            InitializeComponent();

            this._presenter = new KSeFAuthenticationMethodPresenter(this);
            this.AttachPresenter(this._presenter); 

            this.uxToken.Properties.UseSystemPasswordChar = true;
        }
        #endregion   

        #region Interakcja z UI
        /// <summary>
        /// Handlers are attached only after base.OnLoad and after the initial
        /// SetReadOnly/SetAcceptButton calls, so the starting state is computed once directly
        /// rather than through events.
        /// </summary>
        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad(e);

            this.SetReadOnly();
            this.SetAcceptButton();

            this.uxAuthenticationMethod.EditValueChanged += new EventHandler(this.uxAuthenticationMethod_EditValueChanged);
            this.uxToken.EditValueChanged += new EventHandler(this.uxToken_EditValueChanged);
            this.GetAcceptButton().Click += this.uxSaveData_Click;
        }

        private void uxSaveData_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Editing the token clears the fake-value flag, so the typed text counts as a real token.
        /// </summary>
        private void uxToken_EditValueChanged(object sender, EventArgs e)
        {
            this._useFakeValue = false;
            this.SetAcceptButton();
        }

        private void uxAuthenticationMethod_EditValueChanged(object sender, EventArgs e)
        {
            this.SetReadOnly();
            this.SetAcceptButton();
        }

        /// <summary>
        /// The token box is writable only for value 3. An empty selection reads as -1, so the box
        /// stays read-only.
        /// </summary>
        private void SetReadOnly()
        {
            this.uxToken.ReadOnly = !(this.AuthenticationMethod == 3);
        }

        private void SetAcceptButton()
        {
            OpButton acceptButton = this.AcceptButton as OpButton;
            if (acceptButton != null)
            {
                // Blocks the accept button only when the token method is chosen with an empty
                // token. For example, value 3 with an empty token gives ReadOnly true, and value 1
                // gives false whatever the token is.
                acceptButton.ReadOnly = Convert.ToInt32(this.uxAuthenticationMethod.EditValue ?? 0) == 3
                                     && (Convert.ToString(this.uxToken.EditValue ?? "") == String.Empty);
            }
        }

        #endregion  

        #region IKSeFAuthenticationMethodView Members

        public int AuthenticationMethod
        {
            get
            {
                // A null EditValue maps to -1, which matches no item value (1, 2 or 3).
                return Convert.ToInt32(this.uxAuthenticationMethod.EditValue ?? -1);
            }
            set
            {
                this.uxAuthenticationMethod.EditValue = value;
            }
        }

        public string Token
        {
            get
            {
                return this.uxToken.Text;
            }
            set
            {
                this.uxToken.Text = value;
            }
        }

        public bool UseFakeValue
        {
            get { return this._useFakeValue;}
            set
            { 
                this._useFakeValue = value;
                // Setting true fills the token box with a fixed string. Setting false leaves the
                // current text unchanged.
                if (this._useFakeValue) this.SetFakeValue(); 
            }
        }

        private void SetFakeValue()
        {  
            this.uxToken.Text = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"; 
        }
        #endregion  
    }
}
