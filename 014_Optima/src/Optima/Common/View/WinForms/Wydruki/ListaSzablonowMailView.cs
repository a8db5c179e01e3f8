using System;
using System.Windows.Forms;

using Optima.Common.View;
using Optima.Common.View.Wydruki.EMail.Presenters;
using Optima.Common.View.Wydruki;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.Logic.Wydruki.EMail;
using System.ComponentModel;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;


namespace Optima.Common.View.WinForms.Wydruki
{
  using Presenters;
  using Optima.Common.View.Wydruki.EMail;
  using Optima.Common.View.Presenters;

  /// <summary>
  /// Widok listy szablonów
  /// </summary>
  [Procedure(ProcedureId.Windykacja_szablony)]
  [View(ViewId.ListaSzablonowMailView)]
  public partial class ListaSzablonowMailView : OpListForm, IListaSzablonowMailView
  {
    #region Pola

    /// <summary>
    /// Kontekst widoku
    /// </summary>
    ViewContext context;


    /// <summary>
    /// Patron listy
    /// </summary>
    private ListaSzablonowMailPresenter presenter;


    /// <summary>
    /// Dane potrzebne do przekazania potencjalnych argumentów wydruku
    /// </summary>
    PrintoutsContextEventArgs args;


    /// <summary>
    /// Zmienna określającą czy jest tryb wyboru uprzednio powiązanych z operacją szablonów, czy wyboru
    /// jeszcze niepowiązanych. 
    /// </summary>
    bool linkMode = false;


    /// <summary>
    /// Przekazywana wartość id operacji, z którą mają być zwracania ewentualne powiązania szablonu
    /// </summary>
    int linkProcId = 0;

    #endregion


    #region Konstruktory

    /// <summary>
    /// Konstruktor bezparametrowy
    /// </summary>
    public ListaSzablonowMailView()
    {
      InitializeComponent();
      // This constructor creates no presenter, so toggling a checkbox here would throw
      // NullReferenceException in the handlers below.
      presenter = null;
    }


    /// <summary>
    /// Konstruktor z uwzględnieniem kontekstu
    /// </summary>
    /// <param name="context"> Kontekst widoku </param>
    /// <param name="args"> Argumenty dla podglądu wydruków </param>
    /// <param name="template"> Typ szablonu</param>
    public ListaSzablonowMailView(ViewContext context, PrintoutsContextEventArgs args, TemplateType template)
      : base(context)
    {
      InitializeComponent();

      this.context = context;
      this.args = args;
      // The presenter must exist before the status message and title are set, because anything
      // that raises CheckedChanged calls into it.
      presenter = new ListaSzablonowMailPresenter(this, template);
      AttachPresenter(presenter);
      // Zmieniamy text okna w zależności od parametru template
      
      if (template == TemplateType.EmailTemplate)
      {
        uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.ListaSzablonowMailView_Lista_szablonow_e_mail);
        this.Text = Wydruki_Resources.ListaSzablonowMailView_Lista_szablonow_e_mail;
      }
      else
      {
        uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.ListaSzablonowMailView_Lista_szablonow_SMS);
        this.Text = Wydruki_Resources.ListaSzablonowMailView_Lista_szablonow_SMS;
      }
    }

    #endregion


    #region Metody

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // The SMS button is hidden after the base OnShown has run, so any visibility the base class
      // sets there is overridden.
      uxSmsButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
    }

    #endregion

    #region Właściwości

    /// <summary>
    /// Ustawienie lub pobranie wartości określającyą czy widok jest w trybie wyboru uprzednio powiązanych 
    /// z operacją szablonów, czy wyboru jeszcze niepowiązanych. 
    /// </summary>
    public bool LinkMode
    {
      get
      {
        return linkMode;
      }
      set
      {
        linkMode = value;

        // In link mode the view always lists only unlinked templates and locks both checkboxes, so
        // the user cannot change the filter. Setting false only stores the flag and leaves the
        // checkboxes as they are.
        if (linkMode == true)
        {
          // Each assignment can raise CheckedChanged and so call presenter.FilterChanged, which
          // means the list may be filtered twice while the mode is switched.
          ShowLinked = false;
          ShowUnlinked = true;

          uxShowLinked.ReadOnly = true;
          uxShowUnlinked.ReadOnly = true;
        }
      }
    }

    /// <summary>
    /// Przekazywana wartość id operacji, z którą mają być zwracania ewentualne powiązania szablonu
    /// </summary>
    public int LinkProcId
    {
      get
      {
        return linkProcId;
      }
      set
      {
        linkProcId = value;
      }
    }


    /// <summary>
    /// Wartość określająca, czy w liście mają być prezentowane szablony uprzednio już powiązane.
    /// </summary>
    public bool ShowLinked
    {
      get
      {
        return uxShowLinked.Checked;
      }
      set
      {
        uxShowLinked.Checked = value;
      }
    }

    /// <summary>
    /// Wartość określająca, czy w liście mają być prezentowane szablony jeszcze nie powiązane.
    /// </summary>
    public bool ShowUnlinked
    {
      get
      {
        return uxShowUnlinked.Checked;
      }
      set
      {
        uxShowUnlinked.Checked = value;
      }
    }
    #endregion

    #region Metody obsługi zdarzeń

    private void uxShowLinked_CheckedChanged(object sender, EventArgs e)
    {
      // The presenter re-reads ShowLinked and ShowUnlinked, so both checkboxes share one refresh
      // path.
      presenter.FilterChanged();
    }

    private void uxShowUnlinked_CheckedChanged(object sender, EventArgs e)
    {
      presenter.FilterChanged();
    }

    #endregion


    /// <summary>
    /// Ustawienie Id widoku edycji
    /// </summary>
    protected override ViewId GetEditViewId(GetEditViewIdEventArgs e)
    {
      // This overrides the EditViewId set in the designer, so SMS templates open the SMS editor.
      return presenter.Template == TemplateType.EmailTemplate ? ViewId.EdycjaSzablonuMailWindowsFormsView : ViewId.EdycjaSzablonuSmsWindowsFormsView;
    }


    /// <summary>
    /// Ustawienie parametrów formatki edycji z uwzględnienienie wydruków
    /// </summary>
    protected override OpEditForm CreateEditForm(GetEditViewIdEventArgs e)
    {
      OpEditForm view = base.CreateEditForm(e);

      // The printout arguments from the constructor are passed only to editors that implement
      // IEdycjaSzablonuMailView. Any other edit form is returned unchanged.
      if (view is IEdycjaSzablonuMailView)
        (view as IEdycjaSzablonuMailView).InitParameters(args, false, null);

      return view;
    }
  }
}
