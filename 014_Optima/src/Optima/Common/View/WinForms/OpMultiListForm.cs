// OpMultiListForm: missing from the first commit; written from its users (RejestrOperacjiListaView,
// Filters/WybierzKolumneDoFiltraView, SMS/SmsFromContext), IMultiListView and 013's MultiListPresenter: a list form
// holding several list parts, one per tab page (OpTabPage.ListContextId). The part on the selected page is the form's
// ListControl, so OpListForm's list handling works on the active part.
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraTab;
using Optima.Common.DataAccess;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms
{
    public class OpMultiListForm : OpListForm, IMultiListView
    {
        private readonly Dictionary<int, IListControl> listParts = new Dictionary<int, IListControl>();
        // Parts whose data is taken only when their page is first selected.
        private readonly HashSet<int> deferredParts = new HashSet<int>();
        private readonly HashSet<int> boundParts = new HashSet<int>();
        private IMultiListPresenter multiListPresenter;
        private OpTabControl tabControl;
        private int activeListContextId;
        private bool activeListChanging;
        private bool loaded;

        public OpMultiListForm()
        {
        }

        public OpMultiListForm(ViewContext context) : base(context)
        {
        }

        [DefaultValue(null)]
        [Category("List")]
        [Description("Zakładki z listami; aktywna jest lista wybranej zakładki")]
        public override OpTabControl TabControl
        {
            get { return tabControl; }
            set
            {
                if (tabControl != null)
                    tabControl.SelectedPageChanged -= TabControl_SelectedPageChanged;
                tabControl = value;
                base.TabControl = value;
                if (tabControl != null)
                    tabControl.SelectedPageChanged += TabControl_SelectedPageChanged;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IListControl ActiveListControl
        {
            get { return ListControl; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ActiveListContextId
        {
            get { return activeListContextId; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilterHandlerView ActiveFilterHandlerView
        {
            get { return FilterHandler; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ActiveListChanging
        {
            get { return activeListChanging; }
        }

        protected void AttachPresenter(IMultiListPresenter presenter)
        {
            multiListPresenter = presenter;
            base.AttachPresenter((IProviderListPresenter)presenter);
        }

        /// <summary>
        /// The part takes its data from the presenter when the form has loaded.
        /// </summary>
        protected void RegisterListPart(int listContextId, IListControl part)
        {
            AddListPart(listContextId, part);
        }

        /// <summary>
        /// The part takes its data only when its page is first selected (or at load, if it is the active one).
        /// </summary>
        protected void RegisterListPartWithoutLazyBind(int listContextId, IListControl part)
        {
            deferredParts.Add(listContextId);
            AddListPart(listContextId, part);
        }

        /// <summary>
        /// One filter for all parts.
        /// </summary>
        protected void RegisterDefaultFilterView(IFilterHandlerView filterView)
        {
            FilterHandler = filterView;
            if (multiListPresenter != null)
                multiListPresenter.InitDefaultFilterHandler(filterView);
        }

        public void OnDataProviderChanged(int listContextId, IListDataProvider oldProvider, IListDataProvider newProvider)
        {
            IListControl part;
            if (listParts.TryGetValue(listContextId, out part) && boundParts.Contains(listContextId))
                part.DataSource = newProvider;
            if (listContextId == activeListContextId)
                OnDataProviderChanged(oldProvider, newProvider);
        }

        protected internal override void OnAfterLoad()
        {
            loaded = true;
            foreach (int listContextId in new List<int>(listParts.Keys))
            {
                if (listContextId == activeListContextId || !deferredParts.Contains(listContextId))
                    BindListPart(listContextId);
            }
            base.OnAfterLoad();
        }

        private void AddListPart(int listContextId, IListControl part)
        {
            listParts[listContextId] = part;
            part.DataReloaded += ListPart_DataReloaded;
            // The part of the selected page is active; until one is, the first registered part is.
            if (ListControl == null || SelectedPageListContextId() == listContextId)
                ActivateListPart(listContextId);
        }

        private int? SelectedPageListContextId()
        {
            OpTabPage page = tabControl == null ? null : tabControl.SelectedTabPage as OpTabPage;
            return page == null ? (int?)null : page.ListContextId;
        }

        private void ActivateListPart(int listContextId)
        {
            IListControl part;
            if (!listParts.TryGetValue(listContextId, out part) || (part == ListControl && listContextId == activeListContextId))
                return;
            activeListChanging = true;
            try
            {
                activeListContextId = listContextId;
                ListControl = part;
                // Add, edit and delete act on the active part.
                if (ItemManipulationStrategy != null)
                    ItemManipulationStrategy.ListControl = part;
                if (loaded)
                {
                    BindListPart(listContextId);
                    if (multiListPresenter != null)
                        multiListPresenter.OnActiveListChanged();
                }
            }
            finally
            {
                activeListChanging = false;
            }
        }

        private void BindListPart(int listContextId)
        {
            if (multiListPresenter == null || boundParts.Contains(listContextId))
                return;
            boundParts.Add(listContextId);
            listParts[listContextId].DataSource = multiListPresenter.GetDataSource(listContextId);
            multiListPresenter.OnDataCreated();
        }

        private void TabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            int? listContextId = SelectedPageListContextId();
            if (listContextId.HasValue)
                ActivateListPart(listContextId.Value);
        }

        private void ListPart_DataReloaded(object sender, System.EventArgs e)
        {
            // Only the active part's reload positions the list on the pending key or search info.
            if (sender == ListControl && multiListPresenter != null)
                multiListPresenter.OnDataLoaded();
        }
    }
}
