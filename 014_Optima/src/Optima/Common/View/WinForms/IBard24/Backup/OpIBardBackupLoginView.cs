/*
 * A modal dialog that collects server administrator credentials and iBard account credentials
 * before a cloud backup. The constructor creates the presenter and puts the server's visible name
 * into the two info labels. OnLoad asks the presenter whether the server is local and, if so,
 * hides the server fields and shrinks the form. The designer wires all four text boxes to
 * OnCredentialsChanged, which enables Accept only when the required fields are filled. Accept
 * passes the credentials to the presenter's Login and closes the dialog with OK. The IView members
 * forward Load, Visible and Close to the form.
 */
using System;
using System.ComponentModel;
using Optima.Common.View.IBard24.Backup;
using Optima.Common.View.Presenters.IBard24.Backup;

namespace Optima.Common.View.WinForms.IBard24.Backup
{
  [View(ViewId.BackupToCloudLoginView)]
  public partial class OpIBardBackupLoginView : OpForm, IOpIBardBackupLoginView
  {
    private readonly OpIBardBackupLoginPresenter _presenter;

		#region Constructors

    /// <summary>
    /// Konstruktor only to keep components visible in Visual Studio designer.
    /// </summary>
    public OpIBardBackupLoginView()
    {
      InitializeComponent();
    }

    public OpIBardBackupLoginView(ViewContext context, OpIBardBackupHostServerInfo serverInfo) : base(context)
    {
      InitializeComponent();

      _presenter = new OpIBardBackupLoginPresenter(this, serverInfo);

      // The label text loaded from resources is used as a format string, and VisibleName fills its
      // placeholder.
      uxInfoLabel.Text = string.Format(uxInfoLabel.Text, serverInfo.VisibleName);
      uxServerAdminInfoLabel.Text = string.Format(uxServerAdminInfoLabel.Text, serverInfo.VisibleName);
    }

		#endregion


    #region Overrided events of Form

    protected override void OnLoad(EventArgs e)
    {
      if (_presenter.IsLocalServer)
      {
        HideServerControls();
      }

      base.OnLoad(e);
    }

    #endregion

    private void HideServerControls()
    {
      uxInfoLabel.Visible = false;
      uxServerAdminInfoLabel.Visible = false;
      uxServerAdminLogin.Visible = false;
      uxServerAdminPassword.Visible = false;

      // Shrinks the form by the vertical gap the hidden block took up. For example, if
      // uxInfoLabel.Top is 10 and uxIBardAccountInfoLabel.Top is 130, the form becomes 120 pixels
      // shorter.
      Height -= uxIBardAccountInfoLabel.Top - uxInfoLabel.Top;
    }

    private void OnCredentialsChanged(object sender, EventArgs e)
    {
      // Przycisk "Akceptacja" jest blokowany tak długo, jak jeden z loginów albo haseł jest niewypełniony.
      var isServerCredentialValid =  _presenter.IsLocalServer || 
        (!string.IsNullOrEmpty(uxServerAdminLogin.Text) && !string.IsNullOrEmpty(uxServerAdminPassword.Text));

      var isIBardCredentialValid = !string.IsNullOrEmpty(uxIBardAccountLogin.Text) && !string.IsNullOrEmpty(uxIBardAccountPassword.Text);

      // ReadOnly is the blocked state. The designer starts uxAccept as ReadOnly, so Accept stays
      // blocked until the first edit makes all required fields non-empty.
      uxAccept.ReadOnly = !(isServerCredentialValid && isIBardCredentialValid);
    }

    private void OnHelpClick(object sender, EventArgs e)
    {
    }

    private void OnAcceptClick(object sender, EventArgs e)
    {
      // The arguments go in this order: iBard login, iBard password, server login, server
      // password. For a local server the hidden server boxes are still read and passed on.
      _presenter.Login(uxIBardAccountLogin.Text, uxIBardAccountPassword.Text, uxServerAdminLogin.Text, uxServerAdminPassword.Text);
      
      // Runs only after Login returns, so an exception from Login leaves the dialog open without
      // an OK result.
      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }

    #region IOpIBardBackupLoginView Members

    event EventHandler IView.Load
    {
      add { Load += value; }
      remove { Load -= value; }
    }
    bool IView.Visible
    {
      get { return Visible; }
    }
    void IView.Close()
    {
      Close();
    }

    #endregion    
  }
}
