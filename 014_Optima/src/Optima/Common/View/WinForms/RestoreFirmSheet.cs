/*
 * Wizard sheet that gathers input over its pages and, once the user finishes, asks its presenter
 * to create a database whose new ID is then exposed as DatabaseID. Most page hooks defer to
 * AllBaseSheet. Finishing saves the current page's data, sets Finished and closes the form.
 * DoAction then calls Presenter.Create only if Finished is set. Forward navigation is overridden
 * to jump between pages by their control names, while backward moves use the base logic.
 */
#region Using Directives


using System;

using System.ComponentModel;
using System.Data;


using System.Windows.Forms;
using CDNBase;
using Optima.Common.View.Presenters;
using DevExpress.XtraWizard;
using System.Linq;
using IOP_DBIMPLib;
using IOP_KASBOLib;
using Optima.Common.View.WinForms.Properties;

#endregion

using Wizardy = Priteno.Common.View.WinForms.Properties.Wizardy;
namespace Optima.Common.View.WinForms
{
    [View(ViewId.FirmSheet)]
    [Optima.Common.Procedure(ProcedureId.FirmSheet)]

    public class RestoreFirmSheet : AllBaseSheet, IRestoreFirmSheet
    {
        public RestoreFirmSheet() : base()
        {
            InitComponent();
        }
        public RestoreFirmSheet(ViewContext context)
            : base(context)
        {
            InitComponent();
            // Only this constructor attaches a presenter, so Application and DatabaseID depend on
            // the sheet being built with a context.
            Presenter = new RestoreFirmSheetPresenter(this);
        }


        public override void Initialize()
        {
            base.Initialize();
            Text = Wizardy.Odtwarzanie_kopii_bezpieczenstwa;
            mainWizard.FinishClick += new CancelEventHandler(OnFinishClick);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #region IRestoreFirmSheet Members

        public CDNBase.IApplication Application
        {
            get { return presenter.Application; }
            set { presenter.Application = value; }
        }
        
        public int DatabaseID
        {
            // The value comes from the presenter's NewDatabaseID after Presenter.Create has run.
            get { return presenter.NewDatabaseID; }
        }
        #endregion

        void OnFinishClick(object sender, CancelEventArgs e)
        {
            // The last page's input is pushed to the presenter before Finished is set and the form
            // closes, so Create works with complete data.
            UpdatePageData(PageIndex);
            Finished = true;
            Close();
        }

        #region Public properties
        protected RestoreFirmSheetPresenter Presenter
        {
            // Casts the base presenter field, so a presenter of another type makes this getter
            // throw InvalidCastException.
            get { return (RestoreFirmSheetPresenter)presenter; }
            set { presenter = value; }
        }

        #endregion

        #region Private Methods

        private void InitComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(RestoreFirmSheet));
        }

        public override void AddPage(WizardPagesEnum page)
        {

            base.AddPage(page);
        }

        /// <summary>
        /// Metoda wywoływana za każdym razem przy próbie przejścia dalej - we wszystkich kierunkach, 
        /// dla ustawienia odpowiednich właściwości strony
        /// </summary>
        /// <param name="page"></param>
        protected override void UpdatePageData(int page)
        {
            base.UpdatePageData(page);
        }

        private string GetText()
        {
            string text = "";
            // Config mode with CreateBase gives NEW_CONFIG, Config mode without it gives
            // EXISTS_CONFIG, and every other mode gives RESTORE_CONFIG.
            if (Presenter.ConfigMode == BaseSheetPresenter.ConfigModeEnum.Config)
            {
                if (Presenter.CreateBase)
                    text = OptimaWizards.NEW_CONFIG;
                else
                    text = OptimaWizards.EXISTS_CONFIG;
            }
            else
                text = OptimaWizards.RESTORE_CONFIG;
            return text;
        }
        #endregion

        #region Page Validation
        protected override void SetPageData(int page)
        {

            base.SetPageData(page);
        }

        protected override bool ValidatePage(int page)
        {
            // A page the base rejects fails at once, with no further checks.
            bool res = base.ValidatePage(page);
            if (!res) return res;



            return res;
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
            if (!res) return res;


            return res;
        }

        protected override bool AllowFinish()
        {
            bool res = base.AllowFinish();
            if (!res) return false;

            return true;
        }

        #endregion

        #region Methods

        public override void DoAction()
        {
            // Closing the sheet without going through Finish leaves Finished false, so nothing is
            // created.
            if (Finished)
                Presenter.Create();
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Explicit IView members forward to the form's own Load event, Visible property and Close
        /// method.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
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

        private int GetPageIndex_ForwardSkip(int wantedIndex)
        {
             // Starts from the current page index, so wantedIndex only matters in the final
             // branch.
             int index = this.pageIndex;
            
            // When no firm database exists, leaving page_DatabaseName jumps straight to
            // page_Summary. First throws InvalidOperationException if no active page has that
            // name.
            if (!presenter.FirmDatabaseExists && ((activePages[index] as WizardPage) as Control).Name == "page_DatabaseName")
            {
                index = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => (x.Item as Control).Name == "page_Summary").Index;
            }
            else if (((activePages[index] as WizardPage) as Control).Name == "page_SourceFileName")
            {
                // Leaving page_SourceFileName goes to the confirmation page when the presenter
                // reports no ERP database, and to page_DatabaseName otherwise.
                var srcIndex = presenter.NoErpDatabase() ? "page_NoErpBaseRestoreConfirmation" : "page_DatabaseName";
                index = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => (x.Item as Control).Name == srcIndex).Index;
            }
      
            else
            {
                // For any other page, the requested index is clamped to the active pages. With 5
                // pages, 7 becomes 4 and -1 becomes 0.
                index = wantedIndex;
                if (index < 0)
                    index = 0;
                else if (index >= this.activePages.Count)
                    index = this.activePages.Count - 1;
            }

            return index;
        }

        protected override int GetPageIndex(int value)
        {
            int index = this.pageIndex;
          

            // IsForwardMove compares the current and requested indexes. Only forward moves get the
            // name-based skips above.
            if (this.IsForwardMove(pageIndex, value))
                index = this.GetPageIndex_ForwardSkip(value);
            else
                index = this.GetPageIndex_Backward(value);
            return index;
        }
      

    }
}
