/*
 * Dialog that collects a tax identifier, first name, surname, birth date and an amount into a
 * DanePodpisuNiekwalifikowanego. Callers assign Dane to fill the editors and set the labels, show
 * the form, and after OK read Dane back, which copies what is in the editors into the stored
 * value. Closing with OK runs the validation provider first and keeps the form open while
 * validation fails.
 */
using System;
using System.ComponentModel;
using Optima.Common.View.WinForms.ViewResources;
using CDNDeklaracje;

namespace Optima.Common.View.WinForms.Controls
{
  public partial class OpUnsignedInfoForm : OpForm
  {
    public OpUnsignedInfoForm()
    {
      InitializeComponent();
    }

    /// <summary>Creates new instance bound with context.</summary>
    public OpUnsignedInfoForm(ViewContext ctx) : base(ctx)
    {
      InitializeComponent();
    }

    /// <summary>
    /// uxSave carries DialogResult.OK, so Save and Enter reach this check, while Cancel closes
    /// without validating; a failed check cancels the close and skips base.OnClosing, so Closing
    /// handlers are not raised.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
      if (this.DialogResult == System.Windows.Forms.DialogResult.OK && !uxValidationProvider.Validate())
        e.Cancel = true;
      else
        base.OnClosing(e);
    }

    #region DanePodpisuNiekwalifikowanego
    private DanePodpisuNiekwalifikowanego dane;

    public DanePodpisuNiekwalifikowanego Dane
    {
      get {
        this.dane.IdentyfikatorPodatkowy = this.uxNIP.Text;
        this.dane.Imie = this.uxImie.Text;
        this.dane.Nazwisko = this.uxNazwisko.Text;
        // Convert turns a null EditValue into DateTime.MinValue and 0, so an empty date or amount
        // is returned as those values rather than failing.
        this.dane.DataUr = Convert.ToDateTime(this.uxDataUr.EditValue);
        this.dane.Kwota = Convert.ToDecimal(this.uxKwota.EditValue);
        return this.dane;
      }
      set {
        this.dane = value;
        this.uxNIP.Text = this.dane.IdentyfikatorPodatkowy;
        this.uxImie.Text = this.dane.Imie;
        this.uxNazwisko.Text = this.dane.Nazwisko;
        // DateTime.MinValue counts as no date and leaves the editor unchanged, so the MinValue the
        // getter returns for an empty date does not come back as a real date.
        if (this.dane.DataUr != DateTime.MinValue)
          this.uxDataUr.EditValue = this.dane.DataUr;


        // Any identifier type other than NIP or PESEL leaves this label with its previous text.
        if (this.dane.TypIdentyfikatora == TypIdentyfaktoraPodatkowego.NIP)
          this.uxOpisIdentyfikatora.Text = Properties.Resources.NIP + ":";
        else if (this.dane.TypIdentyfikatora == TypIdentyfaktoraPodatkowego.PESEL)
          this.uxOpisIdentyfikatora.Text = Properties.Resources.PESEL + ":";

        // Only Wielokrotna selects the two-years-back amount label; a null type or any other value
        // gets the previous-year label.
        if (this.dane.TypDeklaracji != null && this.dane.TypDeklaracji == TypDeklarEnum.Wielokrotna)
          this.opLabel1.Text = Properties.Resources.OpUnsignedInfoForm_Kwota_przychodu_za_dwa_lata_wstecz;
        else
          this.opLabel1.Text = Properties.Resources.OpUnsignedInfoForm_Kwota_przychodu_za_rok_poprzedni;
      }
    }
        #endregion
    #region private variables

    private Components.OpValidationProvider uxValidationProvider;
    private OpLabel opLabel1;
    private OpLabel opLabel2;
    private OpLabel opLabel3;
    private OpLabel opLabel4;
    private OpLabel uxOpisIdentyfikatora;
    private OpLabel opLabel6;
    private OpTextBox uxNIP;
    private OpTextBox uxImie;
    private OpTextBox uxNazwisko;
    private OpDateEdit uxDataUr;
    private OpSpin uxKwota;
    private OpButton uxSave;
    private OpButton uxCancel;
    #endregion
  }
}
