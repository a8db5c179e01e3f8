/*
 * Drives a wizard that restores a backup copy into a firm database, handing data and the final
 * create step to a RestoreFirmSheetPresenter kept in the base presenter field. Clicking Finish
 * saves the current page's data, sets Finished and closes the sheet; DoAction then calls Create
 * only when Finished is set. Forward navigation is chosen from the current page's name and
 * presenter state, while backward moves use the base routine.
 */
using System.Linq;
using System.Threading.Tasks;

using log4net;

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Properties;
using CDNBase;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Optima.Common.Infrastructure.Localizations;
using Optima.Common.View.WinForms.Extensions;

namespace Optima.Common.View.WinForms.Wizardy
{
  [View(ViewId.RestoreFirmSheet)]
  [Procedure(Optima.Common.ProcedureId.ErpBase)]
  public class RestoreFirmSheet : AllBaseSheet, IRestoreFirmSheet
  {
    public RestoreFirmSheet()
    {
      InitializeComponent();
    }

    public RestoreFirmSheet(ViewContext context) : base(context)
    {
      InitializeComponent();
      // Only this constructor sets the presenter, which Application, DatabaseID and the navigation
      // code read.
      Presenter = new RestoreFirmSheetPresenter(this);
    }

    public override void Initialize()
    {
      base.Initialize();
      this.Text = Properties.Wizardy.Odtwarzanie_kopii_bezpieczenstwa;
      mainWizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.mainWizard_FinishClick);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    public CDNBase.IApplication Application
    {
      get
      {
        return presenter.Application;
      }
      set
      {
        presenter.Application = value;
      }
    }

    public int DatabaseID
    {
      // odczyt identyfikatara tej bazy, która została powołata do życia
      get
      {
        return presenter.NewDatabaseID;
      }
    }

    private void mainWizard_FinishClick(object sender, CancelEventArgs e)
    {
      // Saves the shown page's input before closing, so Create works on complete data.
      UpdatePageData(PageIndex);
      this.Finished = true;
      Close();
    }

    #region Members

    protected RestoreFirmSheetPresenter Presenter
    {
      // The cast throws if a presenter of another type was assigned to the base field.
      get { return (RestoreFirmSheetPresenter)presenter; }
      set { presenter = value; }
    }
    #endregion

    #region Initialize components
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(RestoreFirmSheet));
      
    }
    #endregion

    public override void AddPage(WizardPagesEnum page)
    {
      base.AddPage(page);
    }
    #region Wizard page routines

    protected override void UpdatePageData(int page)
    {
      base.UpdatePageData(page);
    }

    private string GetPageSettingKey()
    {
      string pageSettingKey = "";
      // StewardOptima mode gives NEW_CONFIG when a base is being created and EXISTS_CONFIG
      // otherwise; every other mode gives RESTORE_CONFIG.
      if (presenter.ConfigMode == BaseSheetPresenter.ConfigModeEnum.StewardOptima)
      {
        if (presenter.CreateBase)
          pageSettingKey = OptimaWizards.NEW_CONFIG;
        else
          pageSettingKey = OptimaWizards.EXISTS_CONFIG;
      }
      else
        pageSettingKey = OptimaWizards.RESTORE_CONFIG;
      return pageSettingKey;
    }
    protected override void SetPageData(int page)
    {


      base.SetPageData(page);
    }

    protected override bool ValidatePage(int page)
    {
      bool result = base.ValidatePage(page);
      return result;
    }

    protected override void OnNextPage(int page)
    {
      base.OnNextPage(page);
    }

    public override void OnBeforeShowPage()
    {
      base.OnBeforeShowPage();
    }

    protected override async System.Threading.Tasks.Task<bool> AllowNext()
    {
      bool res = await base.AllowNext();
      if (!res)
        return false;
      return true;
    }

    protected override bool AllowFinish()
    {
      bool res = base.AllowFinish();
      if (!res)
        return false;

      return true;
    }

    public override void DoAction()
    {
      // Nothing is created when the sheet was closed without Finish.
      if (this.Finished)
        Presenter.Create();
    }
    protected override int GetPageIndex(int value)
    {
      int idx = this.pageIndex;
      // The presenter-dependent jumps apply only when moving forward.
      if (IsForwardMove(pageIndex, value))
      {
        idx = CalcNextPage(value);
      }
      else
      {
        idx = GetPageIndex_Backward(value);
      }
      return idx;
    }
    private int CalcNextPage(int value)
    {
      int index = this.pageIndex;
      // With no firm database, the database-name page jumps straight to page_Summary; First throws
      // if that page is not among the active pages.
      if (!presenter.FirmDatabaseExists && activePages[index].Name == "page_DatabaseName")
      {
        string SummaryL = "page_Summary";
        index = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == SummaryL).Index;
      }
      else if (activePages[index].Name == "page_SourceFileName")
      {
        // The source-file page branches on whether there is an ERP database, going to the
        // confirmation page or the database-name page.
        var nextPageName = presenter.NoErpDatabase() ? "page_NoErpBaseRestoreConfirmation" : "page_DatabaseName";
        index = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == nextPageName).Index;
      }
      else
      {
        // Other pages accept the requested index clamped to the active pages, so with 5 pages, 7
        // becomes 4 and -1 becomes 0.
        index = value;
        if (index < 0)
          index = 0;
        else if (index >= activePages.Count)
          index = activePages.Count - 1;
      }
      return index;
    }
    #endregion
  }
}
