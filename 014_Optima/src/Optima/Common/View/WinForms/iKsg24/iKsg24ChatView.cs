/*
 * Drives a chat window in which an accounting office exchanges message threads with its clients.
 * The thread list is paged from the presenter: threads_LoadData fetches one screenful at a time,
 * keeps the rows in threadsList and records each fetched span in loadedThreadsIndexes. Scroll, key
 * and resize handlers decide when the next page is needed. Picking a thread loads its messages
 * into an items view, whose HTML templates depend on who wrote each message and whether the thread
 * is closed. The presenter, the API helper and the attachment helper are created once in
 * InitializeView and shared by every handler, and the ribbon items start the IWD send and receive
 * actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Html;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Items;
using iKsiegowosc24Service;
using log4net;

using Optima.Common.View;
using Optima.Common.View.iKsg24;
using Optima.Common.View.WinForms.IBard24;
using Optima.Common.View.WinForms.IWD;

namespace Optima.Common.View.WinForms.iKsg24
{
  [Procedure(ProcedureId.iKsg24Chat)]
  [View(ViewId.iKsg24Chat)]
  public partial class iKsg24ChatView : OpForm, IiKsg24ChatView
  {
    #region Constructors

    /// <summary>
    /// Builds only the controls; no presenter, API helper or attachment object is created and
    /// nothing is loaded, so handlers that use them cannot run on an instance made this way.
    /// </summary>
    public iKsg24ChatView()
    {
      forClientId = 0;
      presenter = null;
      uxAPIHelper = null;
      attachment = null;

      // Captured before InitializeView switches the process-wide DevExpress scroll mode to Fluent,
      // so the FormClosed handler can restore the caller's value.
      scrollUIMode = DevExpress.XtraEditors.WindowsFormsSettings.ScrollUIMode;

      clientsListForPersonSpecified = false;

      loadedThreadsIndexes = new List<ThreadRange>();
      additionalThreadsLoaded = false;
      event_changingSelectedIndex = false;
      lastTopIndex = -1;
      threadsScrollDown = true;
      newMessage = false;
      newThreadViewChild = null;
      onlyTabUnread = false;

      selectedThread = null;
      
      OnMainRibbonMenuConditionsMayHaveBeenChanged = null;
      components = null;

      InitializeComponent();
    }

    /// <summary>
    /// C# overload resolution sends a call with only a context here rather than to the overload
    /// with the optional client id. The first load passes throwOnErrors as true, so a failure shows
    /// no message box; the result is stored for OnLoad, which chooses which page to show.
    /// </summary>
    public iKsg24ChatView(ViewContext context)
      : base(context)
    {
      forClientId = 0;
      presenter = null;
      uxAPIHelper = null;
      attachment = null;

      scrollUIMode = DevExpress.XtraEditors.WindowsFormsSettings.ScrollUIMode;

      clientsListForPersonSpecified = false;

      loadedThreadsIndexes = new List<ThreadRange>();
      additionalThreadsLoaded = false;
      event_changingSelectedIndex = false;
      lastTopIndex = -1;
      threadsScrollDown = true;
      newMessage = false;
      newThreadViewChild = null;
      onlyTabUnread = false;

      selectedThread = null;

      OnMainRibbonMenuConditionsMayHaveBeenChanged = null;
      components = null;

      InitializeView();

      // False here means the first load failed, and OnLoad then shows uxErrorPanel instead of the
      // chat.
      clientsListForPersonSpecified = threads_LoadData(LoadMode.New, ScrollDirection.None, true);
    }

    /// <summary>
    /// Builds the view filtered to one client when _forClientId is not 0; that id is passed to
    /// every thread query and to the new-thread dialog.
    /// </summary>
    public iKsg24ChatView(ViewContext context, int _forClientId = 0)
      : base(context)
    {
      forClientId = 0;
      presenter = null;
      uxAPIHelper = null;
      attachment = null;

      scrollUIMode = DevExpress.XtraEditors.WindowsFormsSettings.ScrollUIMode;

      clientsListForPersonSpecified = false;

      loadedThreadsIndexes = new List<ThreadRange>();
      additionalThreadsLoaded = false;
      event_changingSelectedIndex = false;
      lastTopIndex = -1;
      threadsScrollDown = true;
      newMessage = false;
      newThreadViewChild = null;
      onlyTabUnread = false;

      selectedThread = null;

      OnMainRibbonMenuConditionsMayHaveBeenChanged = null;
      components = null;

      InitializeView();

      // Set after InitializeView but before the first load, so the first query is already limited
      // to this client.
      forClientId = _forClientId;
      clientsListForPersonSpecified = threads_LoadData(LoadMode.New, ScrollDirection.None, true);
    }

    #endregion Constructors

    #region Private Methods

    /// <summary>
    /// Creates the controls, the presenter, the API helper and the attachment helper, in that
    /// order. It throws before any helper exists when the operator lacks the correspondence right,
    /// so the constructor fails.
    /// </summary>
    private void InitializeView()
    {
      // WindowsFormsSettings.ScrollUIMode is global to the process, which is why the value saved
      // in scrollUIMode is written back when this form closes.
      DevExpress.XtraEditors.WindowsFormsSettings.ScrollUIMode = DevExpress.XtraEditors.ScrollUIMode.Fluent;

      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler((object sender, System.Windows.Forms.FormClosedEventArgs e) =>
        DevExpress.XtraEditors.WindowsFormsSettings.ScrollUIMode = scrollUIMode);

      this.InitializeComponent();

      //  Presenter
      this.presenter = new Optima.Common.View.Presenters.iKsg24.iKsg24ChatPresenter(this);

      if(this.presenter.Context.OptimaAccess.LoginInfo.OperatorParam.iKsg24_PrawoDoKorespondowaniaZKlientamiBiura == 0)
        throw new Optima.Common.Exceptions.OptimaMessageException(OptimaMessageId.NoPermisionToKlientsCorrespondenceInChat);

      //  iKeg24
      this.uxAPIHelper = new iKsg24APIHelper(presenter.Context, this.Context, this);

      // The API helper creates a service only when none is stored in GlobalVariables; an existing
      // one is reused.
      if(presenter.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null)
        this.uxAPIHelper.CreateService(false);

      //  Attachment
      this.attachment = new iKsg24Attachment(presenter.Context, this.attachment_selectedCallback, this.attachment_clearedCallback, this.attachment_wrongFileCallback, this.ViewManager);
    }

    /// <summary>
    /// Runs before every thread-list fetch; the service is restarted only when the helper reports
    /// unauthorized access.
    /// </summary>
    public void CheckRestartService()
    {
      if(uxAPIHelper.UnauthorizedAccess())
        uxAPIHelper.RestartService();
    }

    /// <summary>
    /// Templates and images are applied here, after construction, so the first load in the
    /// constructor binds data before any template is set.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      htmlTemplates_Load();
      htmlTemplate_Initialize();

      // The first load succeeded but returned no rows. For a single client, a skipped empty load
      // leaves the list empty and the client-specific empty page is shown; otherwise the general
      // empty page decides.
      if((clientsListForPersonSpecified == true) && (uxThreads.ItemCount == 0))
      {
        if(forClientId != 0)
        {
          uxNoThreadPage.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources._no_threads_page_for_client_html;
          this.uxNoThreadPage.Visible = true;
          this.uxMainPanel.Visible = !this.uxNoThreadPage.Visible;
        }
        else
          threads_NoThreadPage_Run();
      }
      else if(clientsListForPersonSpecified == false)
      {
        // A failed first load hides both the chat and the empty page and shows only the error
        // panel in a fixed, non-maximizable window.
        this.uxMainPanel.Visible = this.uxNoThreadPage.Visible = false;
        this.uxErrorPanel.Visible = true;
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
      }
      this.uxMessagesItemsView.QueryItemTemplate += this.uxMessagesItemsView_QueryItemTemplate;

      // The vertical scrollbar is taken as the second child control of the list box, and its
      // Scroll event drives paging just like the mouse wheel.
      DevExpress.XtraEditors.VScrollBar uxThreads_vscroll_ = this.uxThreads.Controls[1] as DevExpress.XtraEditors.VScrollBar;
      uxThreads_vscroll_.Scroll += uxThreads_VScrollBar_Scroll;
      this.uxThreads.MouseWheel += uxThreads_MouseWheel;
    }

    /// <summary>
    /// Each HTML control gets its own SVG collection, and the templates refer to the images by
    /// these keys, so a key renamed here must be renamed in the template resource too.
    /// </summary>
    private void htmlTemplates_Load()
    {
      DevExpress.Utils.SvgImageCollection icons_noThreadPage = new DevExpress.Utils.SvgImageCollection();

      icons_noThreadPage.Add("LogoPanel", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatLogoPanel_svg);

      this.uxNoThreadPage.HtmlImages = icons_noThreadPage;

      DevExpress.Utils.SvgImageCollection icons_threads = new DevExpress.Utils.SvgImageCollection();

      icons_threads.Add("Photo", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatUser_svg);
      icons_threads.Add("Unread", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatUnread_svg);

      this.uxThreads.HtmlImages = icons_threads;

      DevExpress.Utils.SvgImageCollection icons_threadsToolbar = new DevExpress.Utils.SvgImageCollection();

      icons_threadsToolbar.Add("SearchThread", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatSearchThread_svg);
      icons_threadsToolbar.Add("AddNewThread", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatAddNewThread_svg);
      icons_threadsToolbar.Add("CloseThread", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatClose_svg);

      this.uxThreadsToolbar.HtmlImages = icons_threadsToolbar;

      DevExpress.Utils.SvgImageCollection icons_threadsToolbarSearch = new DevExpress.Utils.SvgImageCollection();

      icons_threadsToolbarSearch.Add("SearchThread", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatSearchThread_svg);
      icons_threadsToolbarSearch.Add("SearchClose", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatClose_svg);

      this.uxThreadsToolbarSearch.HtmlImages = icons_threadsToolbarSearch;

      DevExpress.Utils.SvgImageCollection icons_threadsToolbarTabs = new DevExpress.Utils.SvgImageCollection();
      
      icons_threadsToolbarTabs.Add("Photo", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatUser_svg);

      this.uxMessagesItemsView.HtmlImages = icons_threadsToolbarTabs;

      DevExpress.Utils.SvgImageCollection icons_messageTypingBox = new DevExpress.Utils.SvgImageCollection();

      icons_messageTypingBox.Add("Send", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatSendMessage_svg);
      icons_messageTypingBox.Add("DelAttachment", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatDelAttachment_svg);

      this.uxMessagesTypingBox.HtmlImages = icons_messageTypingBox;

      DevExpress.Utils.SvgImageCollection icons_messageTypingBox_thread_closed = new DevExpress.Utils.SvgImageCollection();

      icons_messageTypingBox_thread_closed.Add("CloseThread", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatCloseThread_svg);

      this.uxMessagesToolbar.HtmlImages = icons_messageTypingBox_thread_closed;
    }

    /// <summary>
    /// Sets the default template and CSS of every HTML-driven part; uxThreads keeps only one
    /// template because CustomItemTemplate replaces it per row.
    /// </summary>
    private void htmlTemplate_Initialize()
    {
      this.uxNoThreadPage.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources._no_threads_page_html;
      this.uxNoThreadPage.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources._no_threads_page_css;

      this.uxThreadsToolbar.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_toolbar_html;
      this.uxThreadsToolbar.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_toolbar_css;

      this.uxThreadsToolbarSearch.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_toolbar_search_html;
      this.uxThreadsToolbarSearch.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_toolbar_search_css;

      this.uxThreadsTabs.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_toolbar_tabs_all_html;
      this.uxThreadsTabs.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_toolbar_tabs_css;

      this.uxThreads.HtmlTemplates.Clear();
      this.uxThreads.HtmlTemplates.Add(new DevExpress.Utils.Html.HtmlTemplate(Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_html, Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_css));

      this.uxMessagesToolbar.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.messages_toolbar_html;
      this.uxMessagesToolbar.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.messages_toolbar_css;

      this.uxMessagesTypingBox.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_html;
      this.uxMessagesTypingBox.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_css;

      this.uxMessagesTypingBox_ThreadClosed.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_thread_closed_html;
      this.uxMessagesTypingBox_ThreadClosed.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_thread_closed_css;
    }

    /// <summary>
    /// Shows the empty page when the list has no rows and the main panel otherwise; the two are
    /// always kept opposite.
    /// </summary>
    private void threads_NoThreadPage_Run()
    {
      this.uxNoThreadPage.Visible = this.uxThreads.ItemCount == 0 ? true : false;
      this.uxMainPanel.Visible = !this.uxNoThreadPage.Visible;
    }

    private void uxNoThreadPage_ElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
    {
      if(e.ElementId == "addNewThreadLink")
        this.AddNewThread();
    }

    /// <summary>
    /// Loads one page of threads, binds it to uxThreads and restores a selection. It returns false
    /// after a failed fetch, which is logged and shown unless throwOnErrors is true. With a
    /// 360-pixel list and ItemHeight 72, an Additional load after 20 rows asks for rows 20 to 24
    /// and records the range (20, 24). Once a page comes back empty, additionalThreadsLoaded blocks
    /// further loads until a New load resets it.
    /// </summary>
    private bool threads_LoadData(LoadMode _loadType, ScrollDirection action = ScrollDirection.None, bool throwOnErrors = false)
    {
      bool isSuccessful = true;
      Exception error = null;
      try
      {
        int loadStartIndex = 0;

        switch(_loadType)
        {
          case LoadMode.New:
            additionalThreadsLoaded = false;
            loadStartIndex = 0;
            break;

          case LoadMode.Additional:
            // Additional starts right after the last held row and expects threadsList to be
            // already filled by an earlier New load.
            loadStartIndex = threadsList.Length;
            break;

          case LoadMode.Refresh:
            // Refresh re-reads the rows starting at the first visible one and overwrites them in
            // place, which is what F5 uses.
            loadStartIndex = this.uxThreads.TopIndex;
            break;
        }

        // This check comes after the switch, so only a New load can get past a list that has
        // already been marked as fully loaded.
        if(additionalThreadsLoaded)
          return true;

        string searchText = this.uxThreadsToolbarTypingBoxEdit.Text;
        int topIndex = this.uxThreads.TopIndex;
        // Suppresses threads_MakeWorkerTask while the data source is replaced, so that rebinding
        // does not open a thread; the finally block clears it on every exit.
        event_changingSelectedIndex = true;
        bool skipLoad = false;

        CheckRestartService();
        // The delegate stores a failure in isSuccessful and error instead of throwing, and the
        // code after this call reads those locals together with skipLoad.
        this.presenter.Context.LogManager.StartOpenWait(Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ConnectingToDalnerixServer, delegate()
        {
          MailboxData mailboxThreads = null;
          try
          {
            // The page size is the number of whole rows that fit, and the search text is sent only
            // while a search is active (newMessage).
            mailboxThreads = this.presenter.GetMailboxThreads(loadStartIndex, threads_VisibleItemsCount(), onlyTabUnread, newMessage ? searchText : null, null, forClientId);
          }
          catch(Exception ex)
          {
            isSuccessful = false;
            error = ex;
          }

          // Only the constructor load of a single-client view can skip: an empty result then keeps
          // the list unbound, and OnLoad shows the client-specific empty page.
          skipLoad = throwOnErrors && (forClientId != 0) && (mailboxThreads?.Threads?.Length == 0);
          if(isSuccessful && !skipLoad)
          {
            additionalThreadsLoaded = (mailboxThreads.Threads.Length == 0);

            List<ThreadData> threadsListData = new List<ThreadData>();

            for(int i = 0; i < mailboxThreads.Threads.Length; i++)
            {
              MailboxThreadData _thread = mailboxThreads.Threads[i];

              // Company name and email are taken from whichever side is not the accounting office,
              // and a thread counts as unread when WasReaded is false.
              threadsListData.Add(new ThreadData(_thread.Id, _thread.Subject,
                !_thread.Author.IsAccountingOffice ? _thread.Author.CompanyName : _thread.Recipient.CompanyName,
                !_thread.Author.IsAccountingOffice ? _thread.Author.PersonEmail : _thread.Recipient.PersonEmail, _thread.CreatedAt.ToShortDateString(), !_thread.WasReaded));
            }

            switch(_loadType)
            {
              case LoadMode.New:
                this.threadsList = threadsListData.ToArray();
                break;

              case LoadMode.Additional:
                threads_AddElementsToTheThreadsList(threadsListData);
                break;

              case LoadMode.Refresh:
                for(int i = 0; (i < threadsListData.Count) && (threadsList != null) && ((topIndex + i) < threadsList.Length); i++)
                  threadsList[topIndex + i] = threadsListData[i];
                break;
            }

            // The range is inclusive, so an empty page starting at 20 is recorded as (20, 19).
            loadedThreadsIndexes.Add(new ThreadRange(loadStartIndex, loadStartIndex + mailboxThreads.Threads.Length - 1));
          }
        });

        if(skipLoad)
          return true;

        if(!isSuccessful)
        {
          log.Error("Wystąpił błąd przy ładowaniu listy klientów iKsiegowosc24", error);

          if(!throwOnErrors)
            presenter.Context.MessageShower.ShowMessage(OptimaMessageId.DalnerixChatolader_Timeout_Ikeg24_Error);

          return false;
        }

        int lastSelected = this.uxThreads.SelectedIndex;

        // The whole array is rebound on every successful load, including Additional and Refresh.
        this.uxThreads.DataSource = threadsList;

        // Cleared before SelectedIndex is set, so the selection chosen below raises
        // SelectedIndexChanged normally and opens that thread.
        event_changingSelectedIndex = false;

        if(_loadType == LoadMode.New)
          this.uxThreads.SelectedIndex = 0;
        else
        {
          if(action == ScrollDirection.LastItemOnScrollBar)
            this.uxThreads.SelectedIndex = this.uxThreads.ItemCount - 1;
          else
          {
            // Moves one row past the old selection, but never beyond the last row: with
            // lastSelected 19 and 25 rows the new index is 20, and PageDown with 5 visible rows
            // gives 24.
            if(action == ScrollDirection.DownArrowKey)
              this.uxThreads.SelectedIndex = ((lastSelected + 1) < threadsList.Length) ? (lastSelected + 1) : (threadsList.Length - 1);
            else if(action == ScrollDirection.PageDownKey)
              this.uxThreads.SelectedIndex = ((lastSelected + threads_VisibleItemsCount()) < threadsList.Length) ? (lastSelected + threads_VisibleItemsCount()) : (threadsList.Length - 1);
          }
        }

        // Called again after the selection is set, so the selected row's messages are loaded even
        // when the index did not actually change.
        threads_MakeWorkerTask();

        // Without a selected thread the message pane is emptied and both message templates switch
        // to their empty versions.
        if(this.selectedThread == null)
        {
          this.uxMessages.DataSource = null;

          siTenIkonek(true);
        }

        return isSuccessful;
      }
      finally
      {
        event_changingSelectedIndex = false;
      }
    }

    /// <summary>
    /// Builds a new array holding the old rows followed by the new page; threadsList must already
    /// be set.
    /// </summary>
    private void threads_AddElementsToTheThreadsList(List<ThreadData> _threadsListData)
    {
      ThreadData[] combined = new ThreadData[threadsList.Length + _threadsListData.Count];

      for(int i = 0; i < threadsList.Length; i++)
        combined[i] = threadsList[i];

      for(int i = 0; i < _threadsListData.Count; i++)
        combined[threadsList.Length + i] = _threadsListData[i];

      threadsList = combined;
    }

    private void threads_SelectionChanged(object sender, EventArgs e)
    {
      threads_MakeWorkerTask();
    }

    /// <summary>
    /// Opens the selected thread unless the selection is being changed by code or a file was picked
    /// for an attachment less than 100 ms ago; rows without a thread id are ignored.
    /// </summary>
    private void threads_MakeWorkerTask()
    {
      if(!event_changingSelectedIndex)
      {
        if((DateTime.Now.Subtract(attachment.choosingAttachmentFileTime).TotalMilliseconds) < 100)
          return;

        var threadId = (this.uxThreads.SelectedItem as ThreadData)?.threadId;
        if(!string.IsNullOrEmpty(threadId))
          threadSelected(threadId);
      }
    }

    private void iKsg24ChatView_KeyUp(object sender, KeyEventArgs e)
    {
      if(e.KeyCode == Keys.F5)
        this.threads_ReloadData();
    }

    /// <summary>
    /// Refresh keeps the current rows and their order and only replaces the visible ones with fresh
    /// data.
    /// </summary>
    private void threads_ReloadData()
    {
      threads_LoadData(LoadMode.Refresh, ScrollDirection.None, false);
    }

    /// <summary>
    /// Down and PageDown may trigger paging, while Up and PageUp only re-arm threadsScrollDown.
    /// </summary>
    private void uxThreads_KeyUp(object sender, KeyEventArgs e)
    {
      if(e.KeyCode == Keys.Down)
      {
        threads_VScrollBar_Update(ScrollDirection.DownArrowKey);
      }
      else if(e.KeyCode == Keys.Next)
      {
        threads_VScrollBar_Update(ScrollDirection.PageDownKey);
      }
      else if(e.KeyCode == Keys.Up)
      {
        threads_VScrollBar_NoeNotEnd(ScrollDirection.UpArrowKey);
      }
      else if(e.KeyCode == Keys.Prior)
      {
        threads_VScrollBar_NoeNotEnd(ScrollDirection.PageUpKey);
      }
    }

    /// <summary>
    /// Reacts only to downward moves that bring the row just past the visible window to or beyond
    /// the row count.
    /// </summary>
    private void uxThreads_VScrollBar_Scroll(object sender, ScrollEventArgs e)
    {
      if(e.ScrollOrientation == ScrollOrientation.VerticalScroll && e.NewValue != e.OldValue)
      {
        if(e.NewValue > e.OldValue && getLastVisibleThreadItemIndex() >= this.uxThreads.ItemCount)
          threads_VScrollBar_Update(ScrollDirection.LastItemOnScrollBar);
      }
    }

    /// <summary>
    /// A negative delta means the wheel moved down; threads_VScrollBar_Update decides whether a
    /// page is really needed.
    /// </summary>
    private void uxThreads_MouseWheel(object sender, MouseEventArgs e)
    {
      if(e.Delta < 0)
        threads_VScrollBar_Update(ScrollDirection.LastItemOnScrollBar);
    }

    /// <summary>
    /// lastTopIndex holds the list's previous height here, not a row index; when the list grows,
    /// more rows may fit, so a further page may be fetched to fill them.
    /// </summary>
    private void uxThreads_Resize(object sender, EventArgs e)
    {
      int localTop = this.uxThreads.Height;
      if(localTop > lastTopIndex)
      {
        if(threadsList != null)
          threads_VScrollBar_Update(ScrollDirection.ThreadZoneResize);
      }
      lastTopIndex = this.uxThreads.Height;
    }

    /// <summary>
    /// Integer division drops a partly visible row: a 350-pixel list with 72-pixel rows counts as 4
    /// rows.
    /// </summary>
    private int threads_VisibleItemsCount()
    {
      int uxThreads_height = this.uxThreads.ClientSize.Height;
      int itemHeight = this.uxThreads.ItemHeight;

      int itemCount = uxThreads_height / itemHeight;

      return itemCount;
    }

    /// <summary>
    /// Returns the index just past the last fully visible row: with TopIndex 18 and 5 visible rows
    /// it returns 23.
    /// </summary>
    private int getLastVisibleThreadItemIndex() { return this.uxThreads.TopIndex + threads_VisibleItemsCount(); }

    /// <summary>
    /// Decides whether to fetch the next page. Scroll and resize stop while the visible window
    /// still ends inside any recorded range. Keys act only when the last row is selected. At the
    /// bottom the first Down press only clears threadsScrollDown and the second one loads,
    /// re-arming the flag, while after the first PageDown every later one loads. No load happens
    /// once all server threads are held.
    /// </summary>
    private void threads_VScrollBar_Update(ScrollDirection action)
    {
      if((action == ScrollDirection.LastItemOnScrollBar) || (action == ScrollDirection.ThreadZoneResize))
      {
        foreach(ThreadRange loadedThreadsIndexesItem in loadedThreadsIndexes)
        {
          if(getLastVisibleThreadItemIndex() < loadedThreadsIndexesItem.EndIndex)
            return;
        }
      }
      else
      {
        if(this.uxThreads.SelectedIndex < (this.uxThreads.ItemCount - 1))
          return;

        if(threadsScrollDown)
        {
          threadsScrollDown = false;
          return;
        }
        else
        {
          if(action == ScrollDirection.DownArrowKey)
            threadsScrollDown = true;
        }
      }

      // GetTotalMailboxThreadsCount is asked on every check, and equality with the row count means
      // nothing is left to fetch.
      if(this.uxThreads.ItemCount == presenter.GetTotalMailboxThreadsCount())
        return;

      if(getLastVisibleThreadItemIndex() < this.uxThreads.ItemCount)
        return;

      threads_LoadData(LoadMode.Additional, action, false);
    }

    /// <summary>
    /// The action argument is ignored; any upward key re-arms the flag, so the next Down at the
    /// bottom again needs two presses.
    /// </summary>
    private void threads_VScrollBar_NoeNotEnd(ScrollDirection action)
    {
      threadsScrollDown = true;
    }

    /// <summary>
    /// Picks the unread or read row template and fills its placeholders with HTML-encoded values; a
    /// failure is logged and the row keeps its default template.
    /// </summary>
    private void uxThreads_CustomItemTemplate(object sender, CustomItemTemplateEventArgs e)
    {
      if((e.Item != null) && (e.Item is ThreadData))
      {
        try
        {
          ThreadData item = e.Item as ThreadData;
          if(item.Unread)
            e.HtmlTemplate.Set(Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_unread_html.
              Replace("${companyName}", html_Encode(item.companyName)).Replace("${personEMail}", html_Encode(item.personEMail)).Replace("${threadSubject}", html_Encode(item.threadSubject)),
              Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_css);
          else
            e.HtmlTemplate.Set(Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_html.
              Replace("${companyName}", html_Encode(item.companyName)).Replace("${personEMail}", html_Encode(item.personEMail)).Replace("${threadSubject}", html_Encode(item.threadSubject)),
              Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_css);
        }
        catch(Exception _ex)
        {
          log.Error("błąd w uxThreads_CustomItemTemplate; e.Item.ToString() = " + e.Item.ToString(), _ex);
        }
      }
    }

    /// <summary>
    /// The search button swaps the normal toolbar for the search toolbar and moves focus into its
    /// text box.
    /// </summary>
    private void uxThreadsToolbar_ElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
    {
      if(e.ElementId == "addNewThreadButton")
        this.AddNewThread();
      else if(e.ElementId == "searchThreadButton")
      {
        this.uxThreadsToolbar.Visible = false;
        this.uxThreadsToolbarSearch.Visible = true;
        this.uxThreadsToolbarTypingBoxEdit.Select();
      }
    }

    private void uxThreadsToolbarSearch_ElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
    {
      if(e.ElementId == "searchGoButton")
        threads_LoadSearchResult();
      else if(e.ElementId == "searchCloseButton")
      {
        this.uxThreadsToolbar.Visible = true;
        this.uxThreadsToolbarSearch.Visible = false;

        // Only when a search has been run is the text cleared and the full list loaded again;
        // closing an unused search box reloads nothing.
        if(newMessage)
        {
          uxThreadsToolbarTypingBoxEdit_Clear();

          threads_LoadData(LoadMode.New, ScrollDirection.None, false);
        }
      }
    }

    /// <summary>
    /// Clearing the recorded ranges matters before a New load, since stale ranges would make
    /// threads_VScrollBar_Update think rows are already held.
    /// </summary>
    private void threads_ClearSelection()
    {
      selectedThread = null;
      loadedThreadsIndexes.Clear();
    }

    /// <summary>
    /// This handler is wired to the thread search box; it swallows Enter while the box has text, so
    /// the memo edit does not insert a line break.
    /// </summary>
    private void uxMessagesTypingBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if((e.KeyChar == '\r') && !string.IsNullOrEmpty(this.uxThreadsToolbarTypingBoxEdit.Text))
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Also wired to the search box: Enter with text starts the search.
    /// </summary>
    private void uxMessagesTypingBoxEdit_KeyDown(object sender, KeyEventArgs e)
    {
      if((e.KeyCode == Keys.Enter) && !string.IsNullOrEmpty(uxThreadsToolbarTypingBoxEdit.Text))
      {
        e.Handled = true;

        threads_LoadSearchResult();
      }
    }

    /// <summary>
    /// Marks a search as active so threads_LoadData sends the box text, then reloads from the first
    /// row.
    /// </summary>
    private void threads_LoadSearchResult()
    {
      newMessage = true;

      selectedThread = null;
      loadedThreadsIndexes.Clear();

      threads_LoadData(LoadMode.New, ScrollDirection.None, false);
    }

    private void uxThreadsToolbarTypingBoxEdit_Clear()
    {
      this.uxThreadsToolbarTypingBoxEdit.Text = null;

      newMessage = false;
      threads_ClearSelection();
    }

    /// <summary>
    /// Only one new-thread dialog exists at a time; the old one is disposed before a new modal
    /// dialog is opened for the same client filter.
    /// </summary>
    private void AddNewThread()
    {
      this.removeNewThreadView();

      this.newThreadViewChild = new iKsg24ChatNowyWatekView(this.Context, this.forClientId);
      this.newThreadViewChild.ViewClosed += this.newThreadViewChild_closingCallback;
      this.newThreadViewChild.ShowModal(this);
    }

    private void newThreadViewChild_closingCallback(object sender, EventArgs e)
    {
      // Read before removeNewThreadView disposes the dialog.
      bool newMessageAdded = this.newThreadViewChild.ThreadSuccessfullyAdded;

      this.removeNewThreadView();

      if(newMessageAdded)
      {
        threads_LoadData(LoadMode.New, ScrollDirection.None, false);

        // After the first thread is added the empty page is re-evaluated, so the chat panel
        // replaces it.
        if(this.uxNoThreadPage.Visible)
          threads_NoThreadPage_Run();
      }
    }

    private void removeNewThreadView()
    {
      if(this.newThreadViewChild != null)
      {
        this.newThreadViewChild.Dispose();
        this.newThreadViewChild = null;
      }
    }

    /// <summary>
    /// Each tab swaps the tab template to mark itself active, sets the unread filter sent to the
    /// server and reloads from the first row.
    /// </summary>
    private void uxThreadsToolbar_ElementMouseClick_Tabs(object sender, DxHtmlElementMouseEventArgs e)
    {
      if(e.ElementId == "threadToolbarTabAll")
      {
        this.uxThreadsTabs.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_toolbar_tabs_all_html;
        onlyTabUnread = false;

        threads_ClearSelection();

        threads_LoadData(LoadMode.New, ScrollDirection.None, false);
      }
      else if(e.ElementId == "threadToolbarTabUnread")
      {
        this.uxThreadsTabs.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.threads_toolbar_tabs_unread_html;
        onlyTabUnread = true;

        threads_ClearSelection();

        threads_LoadData(LoadMode.New, ScrollDirection.None, false);
      }
    }

    /// <summary>
    /// Fetches the full thread, clears the unread mark on its row and builds the message rows. The
    /// display name is left null when a message comes from the same side as the one before; the
    /// office side is shown as the You resource. The photo flag is set only for a client message
    /// that starts a run: office, client, client gives false, true, false. Any selected attachment
    /// is cleared.
    /// </summary>
    private void threadSelected(string threadId)
    {
      selectedThread = this.presenter.GetMailboxThread(threadId);

      if(!string.IsNullOrEmpty(threadId))
      {
        for(int i = 0; i < threadsList.Length; i++)
        {
          if(threadsList[i].threadId == threadId)
          {
            threadsList[i].Unread = false;
            break;
          }
        }
      }

      bool? isMyMessage = null;

      List<MessageData> messagesListData = new List<MessageData>();
      foreach(MailboxMessageData message in selectedThread.Messages)
      {
        bool messageIsMine = message.Author.IsAccountingOffice;

        messagesListData.Add(new MessageData(
          message.Author.CompanyName, isMyMessage == messageIsMine ? null : messageIsMine ? Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.You : message.Author.CompanyName,
          message_RemoveBreaks(message.Content), message.CreatedAt.ToString(), message.Id, message.Attachment?.Id, message.Attachment?.Filename,
          !message.Author.IsAccountingOffice ? isMyMessage == messageIsMine ? false : true : false, message.Author.IsAccountingOffice));

        isMyMessage = messageIsMine;
      }

      this.uxMessages.DataSource = messagesListData;
      // Moves to the last message, so the newest one is in view.
      this.uxMessagesItemsView.MoveLast();

      attachment.OnAction(AttachmentAction.Clear);

      siTenIkonek(false);
    }

    /// <summary>
    /// true sets the empty message toolbar and typing-box templates; false shows the selected
    /// thread's toolbar and the open or closed typing box.
    /// </summary>
    private void siTenIkonek(bool _siTenIkonek)
    {
      uxMessagesToolbar_HtmlTemplateUpdate(_siTenIkonek);
      uxMessagesTypingBox_HtmlTemplateUpdate(_siTenIkonek);
    }

    private void uxMessagesToolbar_HtmlTemplateUpdate(bool _siTenIkonek)
    {
      if(_siTenIkonek)
        this.uxMessagesToolbar.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.messages_toolbar_empty_html;
      else
      {
        // The toolbar template depends on whether the thread is closed, and its placeholders get
        // the thread subject and the author's company name.
        string _messages_toolbar_html = ikonki_threadClosed() ? Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.messages_toolbar_thread_closed_html : Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.messages_toolbar_html;
        this.uxMessagesToolbar.HtmlTemplate.Template = _messages_toolbar_html.Replace("${Subject}", html_Encode(selectedThread.Subject)).Replace("${CompanyName}", html_Encode(selectedThread.Author.CompanyName));
      }
    }

    private void uxMessagesTypingBox_HtmlTemplateUpdate(bool _siTenIkonek)
    {
      if(_siTenIkonek)
        this.uxMessagesTypingBox.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_empty_html;
      else
      {
        // A closed thread hides the typing box and shows the closed-thread panel instead, so
        // nothing can be typed into it.
        if(ikonki_threadClosed())
        {
          this.uxMessagesTypingBox.Visible = false;
          this.uxMessagesTypingBox_ThreadClosed.Visible = true;
        }
        else
        {
          this.uxMessagesTypingBox.Visible = true;
          this.uxMessagesTypingBox_ThreadClosed.Visible = false;
        }
      }
    }

    private bool ikonki_threadClosed() { return this.selectedThread?.State?.Id == presenter.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.THREAD_STATE_CLOSED; }   //  [IKSG24-67] opcja blokowania mozliwosci wysylania wiadomosci w zamknietych watkach

    /// <summary>
    /// Only the literal "&lt;br&gt;" is removed; other markup stays and is then encoded when the
    /// template is filled.
    /// </summary>
    private string message_RemoveBreaks(string _content)
    {
      return _content.Replace("<br>", "");
    }

    /// <summary>
    /// WebUtility.HtmlEncode returns null for null input, and String.Replace with a null value
    /// removes the placeholder, so a message without an attachment leaves the file-name slot empty.
    /// </summary>
    private static string html_Encode(string _text)
    {
      return System.Net.WebUtility.HtmlEncode(_text);
    }

    /// <summary>
    /// Office messages use one template; client messages use the full template when withPhoto is
    /// set and the shorter continue template otherwise, each with its own CSS.
    /// </summary>
    private void uxMessagesItemsView_QueryItemTemplate(object sender, QueryItemTemplateEventArgs e)
    {
      if((e.Row != null) && (e.Row is MessageData))
      {
        try
        {
          MessageData item = (e.Row as MessageData);
          if(item.IsAccountingOffice)
          {
            e.Template.Template = uxMessagesItemsView_QueryItemTemplate_Create(Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_accounting_office_html, item);
            e.Template.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_accounting_office_css;
          }
          else
          {
            bool photo = item.withPhoto;

            e.Template.Template = uxMessagesItemsView_QueryItemTemplate_Create(photo ? Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_client_html :
              Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_client_continue_html, item);

            e.Template.Styles = photo ? Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_client_css :
              Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_client_continue_css;
          }
        }
        catch(Exception _ex)
        {
          log.Error("Błąd w uxMessagesItemsView_QueryItemTemplate; e.Item.ToString() = " + (e.Row as MessageData).ToString(), _ex);
        }
      }
    }

    /// <summary>
    /// Fills the four placeholders with encoded values; a null template gives null.
    /// </summary>
    private string uxMessagesItemsView_QueryItemTemplate_Create(string _itemTemplate, MessageData _item)
    {
      return _itemTemplate?.
        Replace("${authorPersonName}", html_Encode(_item.authorPersonName)).
        Replace("${createdAt}", html_Encode(_item.createdAt)).
        Replace("${content}", html_Encode(_item.content)).
        Replace("${attachmentFileName}", html_Encode(_item.attachmentFileName));
    }

    /// <summary>
    /// Downloads the clicked message's attachment and opens it only when the download returned a
    /// path.
    /// </summary>
    public void OnDownloadAndOpenAttachment(object sender, ItemsViewHtmlElementMouseEventArgs args)
    {
      var attachmentId = (args.Row as MessageData)?.attachmentId;
      var attachmentFileName = (args.Row as MessageData)?.attachmentFileName;

      var filePath = attachment.DownloadAttachment(attachmentId, attachmentFileName);

      if(filePath != null) attachment.OpenFile(filePath, true);
    }

    /// <summary>
    /// Sends with the attachment only when a file is selected and its content is not empty; the
    /// attachment is cleared in finally even if sending throws. The New reload that follows resets
    /// paging and selects the first row.
    /// </summary>
    private void message_Send(string _content)
    {
      string threadId = selectedThread.Id;

      if(string.IsNullOrEmpty(threadId))
        return;

      if(attachment.AttachmentFileSelected && !string.IsNullOrEmpty(attachment.attFileContent))
      {
        try
        {
          presenter.AddNewMailWithAttachmentToMailThread(threadId, _content, attachment.attFileName, attachment.attFileContent, attachment.attFileSize);
        }
        finally
        {
          attachment.OnAction(AttachmentAction.Clear);
        }
      }
      else
        presenter.AddNewMailToMailThread(threadId, _content);

      threads_LoadData(LoadMode.New, ScrollDirection.None, false);
    }

    private void uxMessagesTypingBox_ElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
    {
      if(e.ElementId == "sendButton")
      {
        if(!string.IsNullOrEmpty(this.uxMessagesTypingBoxEdit.Text))
        {
          // Line breaks are replaced by spaces before sending, and the box is cleared even when it
          // held no text.
          string replacedContent = this.uxMessagesTypingBoxEdit.Text.Replace(Environment.NewLine, " ");

          message_Send(replacedContent);
        }

        this.uxMessagesTypingBoxEdit.Text = null;
      }
      else if(e.ElementId == "attachmentLink")
      {
        // The first click on the link chooses a file, and later clicks open the chosen one.
        if(!attachment.AttachmentFileSelected)
          attachment.OnAction(AttachmentAction.Add);
        else
          attachment.OnAction(AttachmentAction.Open);
      }
      else if(e.ElementId == "delAttachmentButton")
        attachment.OnAction(AttachmentAction.Del);
    }

    private void uxMessagesTypingBox_ThreadClosed_ElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
    {
      if(e.ElementId == "addNewThreadLink")
        AddNewThread();
    }

    private void uxMessagesToolbar_ElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
    {
      if(e.ElementId == "closeThreadLink" || e.ElementId == "closeThreadButton")
        threadClosed();
    }

    /// <summary>
    /// Closes the thread on the server only when it is not already closed, then fetches it again so
    /// the new state drives the templates; siTenIkonek(false) then swaps the typing box for the
    /// closed-thread panel.
    /// </summary>
    private void threadClosed()
    {
      if((selectedThread != null) && (selectedThread.State?.Id != presenter.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.THREAD_STATE_CLOSED))
      {
        string threadId = selectedThread.Id;

        if(!string.IsNullOrEmpty(threadId))
        {
          presenter.CloseMailThread(threadId);
          selectedThread = presenter.GetMailboxThread(threadId);

          uxMessagesToolbar_HtmlTemplateUpdate(false);
        }
      }

      siTenIkonek(false);
    }

    /// <summary>
    /// Shows the chosen file name, HTML-encoded, in the delete-attachment template.
    /// </summary>
    private void attachment_selectedCallback()
    {
      this.uxMessagesTypingBox.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_delete_attachment_html.Replace(":attachment:", html_Encode(attachment.attFileName));
      this.uxMessagesTypingBox.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_css;
    }

    /// <summary>
    /// Clearing and a rejected file both bring back the plain typing-box template.
    /// </summary>
    private void attachment_clearedCallback()
    {
      this.uxMessagesTypingBox.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_html;
      this.uxMessagesTypingBox.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_css;
    }

    private void attachment_wrongFileCallback()
    {
      this.uxMessagesTypingBox.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_html;
      this.uxMessagesTypingBox.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.message_typingbox_css;
    }

    /// <summary>
    /// One send item passes true and the other false, and the two receive items likewise choose
    /// between TylkoNowe (true) and NoweIZmienione (false).
    /// </summary>
    private void uxRibbon_Item2_itemClick(object sender, ItemClickEventArgs e) { WyślijDaneIWD(true); }

    private void uxRibbon_Item3_itemClick(object sender, ItemClickEventArgs e) { WyślijDaneIWD(false); }

    private void uxRibbon_uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe_itemClick(object sender, ItemClickEventArgs e) { OdbierzDaneIWD(true); }

    private void uxRibbon_uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione_itemClick(object sender, ItemClickEventArgs e) { OdbierzDaneIWD(false); }

    /// <summary>
    /// Stops when the helper's permission or configuration check fails. When IwdWillAutoExportOBD
    /// is set, an IBard24Starter is initialized with empty strings before the export. The helper
    /// gets ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent as a callback, so it can raise
    /// the ribbon event.
    /// </summary>
    private void WyślijDaneIWD(bool onlyNotExportedAndChanged)
    {
      IWDUIHelper iWDUIHelper = new IWDUIHelper(presenter.Context, Context, this, ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent);

      //  IWD
      if(!iWDUIHelper.WymianaDanychIWD_MaPrawo(ProcedureId.iKsg24Chat_iWDSend_Manual))
        return;
      if(!iWDUIHelper.CheckIwdConfiguration())
        return;
      
      if(iWDUIHelper.IwdWillAutoExportOBD)
      {
        IBard24Starter iBard24Starter = new IBard24Starter(this);
        iBard24Starter.Initialize(string.Empty, string.Empty);
      }

      iWDUIHelper.IwdAutomaticExport(onlyNotExportedAndChanged);
    }

    /// <summary>
    /// Same checks as sending, under the import procedure id, then runs the import with the chosen
    /// option.
    /// </summary>
    private void OdbierzDaneIWD(bool onlyPackageVerOrAbove)
    {
      IWDUIHelper iWDUIHelper = new IWDUIHelper(presenter.Context, Context, this, ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent);
      
      if(!iWDUIHelper.WymianaDanychIWD_MaPrawo(ProcedureId.iKsg24Chat_iWDImport_Manual))
        return;
      if(!iWDUIHelper.CheckIwdConfiguration())
        return;
      
      iWDUIHelper.IwdAutomaticImport(onlyPackageVerOrAbove);
    }

    //  Main windows logic
    public event EventHandler OnMainRibbonMenuConditionsMayHaveBeenChanged;

    //  Main windows logic
    public void ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent()
    {
      // Lets the hosting window re-check its ribbon conditions after an IWD action.
      OnMainRibbonMenuConditionsMayHaveBeenChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// HasPermission may change the action mode through ref; any mode other than READ is turned
    /// into a refusal.
    /// </summary>
    public bool WymianaDanychIWD_MaPrawo(ProcedureId procedureID)
    {
      ActionMode am = ActionMode.READ;
      bool permission = presenter.Context.LoginData.HasPermission(procedureID, ref am, Optima.Common.Licensing.NoPermissionAction.ShowMessage);
      
      if(am != ActionMode.READ)
        permission = false;

      return permission;
    }

    /// <summary>
    /// The child dialog is disposed after the base form, so a dialog still open when the chat is
    /// disposed is released as well.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);

      this.removeNewThreadView();
    }

    /// <summary>
    /// Creates and lays out every control, applies the localized resources and wires the event
    /// handlers. ItemHeight 72 set here is the divisor used by threads_VisibleItemsCount.
    /// SetChildIndex places the ribbon first, then the main panel, then the empty page and then the
    /// error panel.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(iKsg24ChatView));
      this.htmlTemplate_Description = new DevExpress.Utils.Html.HtmlTemplate();
      this.uxToolbarGroup = new DevExpress.XtraEditors.GroupControl();
      this.uxThreads = new DevExpress.XtraEditors.ListBoxControl();
      this.uxMessagesGroup = new DevExpress.XtraEditors.GroupControl();
      this.uxMessages = new DevExpress.XtraGrid.GridControl();
      this.uxMessagesItemsView = new DevExpress.XtraGrid.Views.Items.ItemsView();
      this.xrGridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.xrGridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.xrGridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.xrGridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.xrGridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.uxMessagesTypingBox = new DevExpress.XtraEditors.HtmlContentControl();
      this.uxMessagesTypingBoxEdit = new DevExpress.XtraEditors.MemoEdit();
      this.uxMessagesToolbar = new DevExpress.XtraEditors.HtmlContentControl();
      this.uxThreadsToolbarSearch = new DevExpress.XtraEditors.HtmlContentControl();
      this.uxThreadsToolbarTypingBoxEdit = new DevExpress.XtraEditors.MemoEdit();
      this.uxThreadsTabs = new DevExpress.XtraEditors.HtmlContentControl();
      this.uxNoThreadPage = new DevExpress.XtraEditors.HtmlContentControl();
      this.uxMainPanel = new DevExpress.XtraEditors.PanelControl();
      this.uxMessagesTypingBox_ThreadClosed = new DevExpress.XtraEditors.HtmlContentControl();
      this.uxThreadsToolbar = new DevExpress.XtraEditors.HtmlContentControl();
      this.uxErrorPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
      this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.uxRegistrationCodeBottomLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.opImage2 = new Optima.Common.View.WinForms.Controls.OpImage();
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
      this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
      this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu2 = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
      this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
      this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxToolbarGroup)).BeginInit();
      this.uxToolbarGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxThreads)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesGroup)).BeginInit();
      this.uxMessagesGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessages)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesItemsView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesTypingBox)).BeginInit();
      this.uxMessagesTypingBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesTypingBoxEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesToolbar)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxThreadsToolbarSearch)).BeginInit();
      this.uxThreadsToolbarSearch.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxThreadsToolbarTypingBoxEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxThreadsTabs)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxNoThreadPage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).BeginInit();
      this.uxMainPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesTypingBox_ThreadClosed)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxThreadsToolbar)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).BeginInit();
      this.uxErrorPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.opImage2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24ChatWymianaDanychIWDPopupMenu)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24ChatWymianaDanychIWDPopupMenu2)).BeginInit();
      this.SuspendLayout();
      // 
      // uxStatusMessageProvider
      // 
      this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
      // 
      // uxRibbon
      // 
      this.uxRibbon.ExpandCollapseItem.Id = 0;
      this.uxRibbon.GroupAnimationLength = 0;
      this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione,
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie,
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe,
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione});
      this.uxRibbon.MaxItemId = 1000017;
      this.uxRibbon.PageAnimationLength = 0;
      this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
      this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
      this.uxRibbon.SearchEditItem.Id = -5000;
      this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
      resources.ApplyResources(this.uxRibbon, "uxRibbon");
      // 
      // htmlTemplate_Threads
      // 
      this.htmlTemplate_Description.Name = "htmlTemplate_Threads";
      resources.ApplyResources(this.htmlTemplate_Description, "htmlTemplate_Threads");
      this.htmlTemplate_Description.Tag = "Item Template";
      // 
      // uxToolbarGroup
      // 
      resources.ApplyResources(this.uxToolbarGroup, "uxThreadsGroup");
      this.uxToolbarGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.uxToolbarGroup.Controls.Add(this.uxThreads);
      this.uxToolbarGroup.Name = "uxThreadsGroup";
      // 
      // uxThreads
      // 
      this.uxThreads.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.uxThreads.Cursor = System.Windows.Forms.Cursors.Default;
      resources.ApplyResources(this.uxThreads, "uxThreads");
      this.uxThreads.HtmlTemplates.AddRange(new DevExpress.Utils.Html.HtmlTemplate[] {
            this.htmlTemplate_Description});
      this.uxThreads.ItemHeight = 72;
      this.uxThreads.Name = "uxThreads";
      this.uxThreads.SelectedIndexChanged += new System.EventHandler(this.threads_SelectionChanged);
      this.uxThreads.CustomItemTemplate += new DevExpress.XtraEditors.CustomItemTemplateEventHandler(this.uxThreads_CustomItemTemplate);
      this.uxThreads.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uxThreads_KeyUp);
      this.uxThreads.Resize += new System.EventHandler(this.uxThreads_Resize);
      // 
      // uxMessagesGroup
      // 
      resources.ApplyResources(this.uxMessagesGroup, "uxMessagesGroup");
      this.uxMessagesGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.uxMessagesGroup.Controls.Add(this.uxMessages);
      this.uxMessagesGroup.Name = "uxMessagesGroup";
      // 
      // uxMessages
      // 
      resources.ApplyResources(this.uxMessages, "uxMessages");
      this.uxMessages.MainView = this.uxMessagesItemsView;
      this.uxMessages.Name = "uxMessages";
      this.uxMessages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxMessagesItemsView});
      // 
      // uxMessagesItemsView
      // 
      this.uxMessagesItemsView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.uxMessagesItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.xrGridColumn1,
            this.xrGridColumn2,
            this.xrGridColumn4,
            this.xrGridColumn3,
            this.xrGridColumn5});
      this.uxMessagesItemsView.GridControl = this.uxMessages;
      this.uxMessagesItemsView.HtmlTemplate.Styles = resources.GetString("uxMessagesItemsView.HtmlTemplate.Styles");
      this.uxMessagesItemsView.HtmlTemplate.Template = resources.GetString("uxMessagesItemsView.HtmlTemplate.Template");
      this.uxMessagesItemsView.Name = "uxMessagesItemsView";
      // 
      // xrGridColumn1
      // 
      this.xrGridColumn1.FieldName = "authorPersonName";
      this.xrGridColumn1.Name = "authorPersonName";
      resources.ApplyResources(this.xrGridColumn1, "authorPersonName");
      // 
      // xrGridColumn2
      // 
      this.xrGridColumn2.FieldName = "createdAt";
      this.xrGridColumn2.Name = "createdAt";
      resources.ApplyResources(this.xrGridColumn2, "createdAt");
      // 
      // xrGridColumn4
      // 
      this.xrGridColumn4.FieldName = "content";
      this.xrGridColumn4.Name = "content";
      resources.ApplyResources(this.xrGridColumn4, "content");
      // 
      // xrGridColumn3
      // 
      this.xrGridColumn3.FieldName = "Photo";
      this.xrGridColumn3.Name = "avatar";
      resources.ApplyResources(this.xrGridColumn3, "avatar");
      // 
      // xrGridColumn5
      // 
      this.xrGridColumn5.FieldName = "attachmentFileName";
      this.xrGridColumn5.Name = "attachmentFileName";
      resources.ApplyResources(this.xrGridColumn5, "attachmentFileName");
      // 
      // uxMessagesTypingBox
      // 
      resources.ApplyResources(this.uxMessagesTypingBox, "uxMessagesTypingBox");
      this.uxMessagesTypingBox.AutoScroll = false;
      this.uxMessagesTypingBox.Controls.Add(this.uxMessagesTypingBoxEdit);
      this.uxMessagesTypingBox.Cursor = System.Windows.Forms.Cursors.Default;
      this.uxMessagesTypingBox.HtmlTemplate.Styles = resources.GetString("uxMessagesTypingBox.HtmlTemplate.Styles");
      this.uxMessagesTypingBox.HtmlTemplate.Template = resources.GetString("uxMessagesTypingBox.HtmlTemplate.Template");
      this.uxMessagesTypingBox.Name = "uxMessagesTypingBox";
      this.uxMessagesTypingBox.TabStop = false;
      this.uxMessagesTypingBox.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.uxMessagesTypingBox_ElementMouseClick);
      // 
      // uxMessagesTypingBoxEdit
      // 
      resources.ApplyResources(this.uxMessagesTypingBoxEdit, "uxMessagesTypingBoxEdit");
      this.uxMessagesTypingBoxEdit.Name = "uxMessagesTypingBoxEdit";
      this.uxMessagesTypingBoxEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxMessagesTypingBoxEdit.Properties.Appearance.Font")));
      this.uxMessagesTypingBoxEdit.Properties.Appearance.Options.UseFont = true;
      this.uxMessagesTypingBoxEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.uxMessagesTypingBoxEdit.Properties.NullValuePrompt = resources.GetString("uxMessagesTypingBoxEdit.Properties.NullValuePrompt");
      this.uxMessagesTypingBoxEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.uxMessagesTypingBoxEdit.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
      // 
      // uxMessagesToolbar
      // 
      resources.ApplyResources(this.uxMessagesToolbar, "uxMessagesToolbar");
      this.uxMessagesToolbar.AutoScroll = false;
      this.uxMessagesToolbar.Cursor = System.Windows.Forms.Cursors.Default;
      this.uxMessagesToolbar.HtmlTemplate.Styles = resources.GetString("uxMessagesToolbar.HtmlTemplate.Styles");
      this.uxMessagesToolbar.HtmlTemplate.Template = resources.GetString("uxMessagesToolbar.HtmlTemplate.Template");
      this.uxMessagesToolbar.Name = "uxMessagesToolbar";
      this.uxMessagesToolbar.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.uxMessagesToolbar_ElementMouseClick);
      // 
      // uxThreadsToolbarSearch
      // 
      this.uxThreadsToolbarSearch.Controls.Add(this.uxThreadsToolbarTypingBoxEdit);
      this.uxThreadsToolbarSearch.Cursor = System.Windows.Forms.Cursors.Default;
      resources.ApplyResources(this.uxThreadsToolbarSearch, "uxThreadsToolbarSearch");
      this.uxThreadsToolbarSearch.Name = "uxThreadsToolbarSearch";
      this.uxThreadsToolbarSearch.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.uxThreadsToolbarSearch_ElementMouseClick);
      // 
      // uxThreadsToolbarTypingBoxEdit
      // 
      resources.ApplyResources(this.uxThreadsToolbarTypingBoxEdit, "uxThreadsToolbarTypingBoxEdit");
      this.uxThreadsToolbarTypingBoxEdit.Name = "uxThreadsToolbarTypingBoxEdit";
      this.uxThreadsToolbarTypingBoxEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxThreadsToolbarTypingBoxEdit.Properties.Appearance.Font")));
      this.uxThreadsToolbarTypingBoxEdit.Properties.Appearance.Options.UseFont = true;
      this.uxThreadsToolbarTypingBoxEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.uxThreadsToolbarTypingBoxEdit.Properties.NullValuePrompt = resources.GetString("uxThreadsToolbarTypingBoxEdit.Properties.NullValuePrompt");
      this.uxThreadsToolbarTypingBoxEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.uxThreadsToolbarTypingBoxEdit.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
      this.uxThreadsToolbarTypingBoxEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxMessagesTypingBoxEdit_KeyDown);
      this.uxThreadsToolbarTypingBoxEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uxMessagesTypingBox_KeyPress);
      // 
      // uxThreadsTabs
      // 
      this.uxThreadsTabs.Cursor = System.Windows.Forms.Cursors.Default;
      this.uxThreadsTabs.HtmlTemplate.Styles = resources.GetString("uxThreadsTabs.HtmlTemplate.Styles");
      this.uxThreadsTabs.HtmlTemplate.Template = resources.GetString("uxThreadsTabs.HtmlTemplate.Template");
      resources.ApplyResources(this.uxThreadsTabs, "uxThreadsTabs");
      this.uxThreadsTabs.Name = "uxThreadsTabs";
      this.uxThreadsTabs.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.uxThreadsToolbar_ElementMouseClick_Tabs);
      // 
      // uxNoThreadPage
      // 
      this.uxNoThreadPage.Cursor = System.Windows.Forms.Cursors.Default;
      resources.ApplyResources(this.uxNoThreadPage, "uxNoThreadPage");
      this.uxNoThreadPage.HtmlTemplate.Styles = resources.GetString("uxNoThreadPage.HtmlTemplate.Styles");
      this.uxNoThreadPage.HtmlTemplate.Template = resources.GetString("uxNoThreadPage.HtmlTemplate.Template");
      this.uxNoThreadPage.Name = "uxNoThreadPage";
      this.uxNoThreadPage.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.uxNoThreadPage_ElementMouseClick);
      // 
      // uxMainPanel
      // 
      resources.ApplyResources(this.uxMainPanel, "uxMainPanel");
      this.uxMainPanel.Controls.Add(this.uxMessagesTypingBox_ThreadClosed);
      this.uxMainPanel.Controls.Add(this.uxThreadsToolbar);
      this.uxMainPanel.Controls.Add(this.uxMessagesTypingBox);
      this.uxMainPanel.Controls.Add(this.uxMessagesToolbar);
      this.uxMainPanel.Controls.Add(this.uxMessagesGroup);
      this.uxMainPanel.Controls.Add(this.uxToolbarGroup);
      this.uxMainPanel.Controls.Add(this.uxThreadsToolbarSearch);
      this.uxMainPanel.Controls.Add(this.uxThreadsTabs);
      this.uxMainPanel.Name = "uxMainPanel";
      // 
      // uxMessagesTypingBox_ThreadClosed
      // 
      resources.ApplyResources(this.uxMessagesTypingBox_ThreadClosed, "uxMessagesTypingBox_ThreadClosed");
      this.uxMessagesTypingBox_ThreadClosed.AutoScroll = false;
      this.uxMessagesTypingBox_ThreadClosed.Cursor = System.Windows.Forms.Cursors.Default;
      this.uxMessagesTypingBox_ThreadClosed.HtmlTemplate.Styles = resources.GetString("uxMessagesTypingBox_ThreadClosed.HtmlTemplate.Styles");
      this.uxMessagesTypingBox_ThreadClosed.HtmlTemplate.Template = resources.GetString("uxMessagesTypingBox_ThreadClosed.HtmlTemplate.Template");
      this.uxMessagesTypingBox_ThreadClosed.Name = "uxMessagesTypingBox_ThreadClosed";
      this.uxMessagesTypingBox_ThreadClosed.TabStop = false;
      this.uxMessagesTypingBox_ThreadClosed.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.uxMessagesTypingBox_ThreadClosed_ElementMouseClick);
      // 
      // uxThreadsToolbar
      // 
      this.uxThreadsToolbar.AutoScroll = false;
      this.uxThreadsToolbar.Cursor = System.Windows.Forms.Cursors.Default;
      resources.ApplyResources(this.uxThreadsToolbar, "uxThreadsToolbar");
      this.uxThreadsToolbar.Name = "uxThreadsToolbar";
      this.uxThreadsToolbar.TabStop = false;
      this.uxThreadsToolbar.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.uxThreadsToolbar_ElementMouseClick);
      // 
      // uxErrorPanel
      // 
      this.uxErrorPanel.Controls.Add(this.opLabel1);
      this.uxErrorPanel.Controls.Add(this.uxRegistrationCodeBottomLabel1);
      this.uxErrorPanel.Controls.Add(this.opImage2);
      resources.ApplyResources(this.uxErrorPanel, "uxErrorPanel");
      this.uxErrorPanel.Name = "uxErrorPanel";
      // 
      // opLabel1
      // 
      this.opLabel1.AllowHtmlString = true;
      this.opLabel1.Appearance.Options.UseTextOptions = true;
      this.opLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.opLabel1, "opLabel1");
      this.opLabel1.Name = "opLabel1";
      // 
      // uxRegistrationCodeBottomLabel1
      // 
      this.uxRegistrationCodeBottomLabel1.AllowHtmlString = true;
      this.uxRegistrationCodeBottomLabel1.Appearance.Options.UseTextOptions = true;
      this.uxRegistrationCodeBottomLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      resources.ApplyResources(this.uxRegistrationCodeBottomLabel1, "uxRegistrationCodeBottomLabel1");
      this.uxRegistrationCodeBottomLabel1.Name = "uxRegistrationCodeBottomLabel1";
      // 
      // opImage2
      // 
      this.opImage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
      resources.ApplyResources(this.opImage2, "opImage2");
      this.opImage2.Name = "opImage2";
      this.opImage2.TabStop = false;
      // 
      // uxiKsg24ChatWymianaDanychIWDPopupMenu
      // 
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu.DefaultItem = this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione;
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu.ItemLinks.Add(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione);
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu.ItemLinks.Add(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie);
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu.Name = "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu";
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu.Ribbon = this.uxRibbon;
      // 
      // uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione
      // 
      resources.ApplyResources(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione, "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione");
      this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.Id = 1000011;
      this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.Name = "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione";
      this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbon_Item2_itemClick);
      // 
      // uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie
      // 
      resources.ApplyResources(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie, "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie");
      this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.Id = 1000012;
      this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.Name = "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie";
      this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbon_Item3_itemClick);
      // 
      // uxiKsg24ChatWymianaDanychIWDPopupMenu2
      // 
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu2.DefaultItem = this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione;
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu2.ItemLinks.Add(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe);
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu2.ItemLinks.Add(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione);
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu2.Name = "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu";
      this.uxiKsg24ChatWymianaDanychIWDPopupMenu2.Ribbon = this.uxRibbon;
      // 
      // uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione
      // 
      resources.ApplyResources(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione, "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione");
      this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.Id = 1000015;
      this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.Name = "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione";
      this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbon_uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione_itemClick);
      // 
      // uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe
      // 
      resources.ApplyResources(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe, "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe");
      this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.Id = 1000014;
      this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.Name = "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe";
      this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxRibbon_uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe_itemClick);
      // 
      // iKsg24ChatView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.uxMainPanel);
      this.Controls.Add(this.uxNoThreadPage);
      this.Controls.Add(this.uxErrorPanel);
      this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("iKsg24ChatView.IconOptions.Icon")));
      this.Name = "iKsg24ChatView";
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.iKsg24ChatView_KeyUp);
      this.Controls.SetChildIndex(this.uxErrorPanel, 0);
      this.Controls.SetChildIndex(this.uxNoThreadPage, 0);
      this.Controls.SetChildIndex(this.uxMainPanel, 0);
      this.Controls.SetChildIndex(this.uxRibbon, 0);
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxToolbarGroup)).EndInit();
      this.uxToolbarGroup.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxThreads)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesGroup)).EndInit();
      this.uxMessagesGroup.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxMessages)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesItemsView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesTypingBox)).EndInit();
      this.uxMessagesTypingBox.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesTypingBoxEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesToolbar)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxThreadsToolbarSearch)).EndInit();
      this.uxThreadsToolbarSearch.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxThreadsToolbarTypingBoxEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxThreadsTabs)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxNoThreadPage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxMainPanel)).EndInit();
      this.uxMainPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxMessagesTypingBox_ThreadClosed)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxThreadsToolbar)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).EndInit();
      this.uxErrorPanel.ResumeLayout(false);
      this.uxErrorPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.opImage2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24ChatWymianaDanychIWDPopupMenu)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24ChatWymianaDanychIWDPopupMenu2)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion Private Methods

    #region Private Fields

    /// <summary>
    /// 0 means all clients; any other value limits thread queries and new threads to that client.
    /// </summary>
    private int forClientId;

    /// <summary>
    /// Created in InitializeView and used by every load, send and close.
    /// </summary>
    private Presenters.iKsg24.iKsg24ChatPresenter presenter;
    private iKsg24APIHelper uxAPIHelper;
    private iKsg24Attachment attachment;

    /// <summary>
    /// The process-wide scroll mode in force before this form changed it.
    /// </summary>
    private DevExpress.XtraEditors.ScrollUIMode scrollUIMode;
    /// <summary>
    /// Result of the constructor's first load; OnLoad shows the error panel when it is false.
    /// </summary>
    private bool clientsListForPersonSpecified;
    #endregion Private Fields

    #region Private Static Fields

    /// <summary>
    /// Shared by all instances; used for failed loads and failed template building.
    /// </summary>
    private static readonly ILog log = log4net.LogManager.GetLogger(typeof(iKsg24ChatView));

    #endregion Private Static Fields

    #region Private Fields

    /// <summary>
    /// All rows fetched so far, in list order; New replaces it, Additional extends it and Refresh
    /// overwrites a slice.
    /// </summary>
    private ThreadData[] threadsList;
    /// <summary>
    /// Inclusive row ranges fetched since the last reset; only threads_VScrollBar_Update reads
    /// them.
    /// </summary>
    private List<ThreadRange> loadedThreadsIndexes;
    /// <summary>
    /// Set when a fetched page was empty and cleared only by a New load; while set, Additional and
    /// Refresh loads return at once.
    /// </summary>
    private bool additionalThreadsLoaded;
    /// <summary>
    /// True while threads_LoadData rebinds the list, so that selection events raised then are
    /// ignored.
    /// </summary>
    private bool event_changingSelectedIndex;
    /// <summary>
    /// Previous height of uxThreads in pixels, starting at -1, so the first resize always counts as
    /// growth.
    /// </summary>
    private int lastTopIndex;
    /// <summary>
    /// Armed state for key paging at the bottom of the list.
    /// </summary>
    private bool threadsScrollDown;
    /// <summary>
    /// True while a search is active; decides whether the search text is sent to the server.
    /// </summary>
    private bool newMessage;

    private iKsg24ChatNowyWatekView newThreadViewChild;

    /// <summary>
    /// Filter sent with every thread query; set by the tab handler.
    /// </summary>
    private bool onlyTabUnread;

    /// <summary>
    /// The thread whose messages are shown, or null; send and close use its id, and the templates
    /// use its state and author.
    /// </summary>
    private MailboxThreadData selectedThread;
    #endregion Private Fields

    #region Private Properties

    private System.ComponentModel.IContainer components;
    private DevExpress.Utils.Html.HtmlTemplate htmlTemplate_Description;
    private DevExpress.XtraEditors.GroupControl uxToolbarGroup;
    private DevExpress.XtraGrid.GridControl uxMessages;
    private DevExpress.XtraGrid.Views.Items.ItemsView uxMessagesItemsView;
    private DevExpress.XtraGrid.Columns.GridColumn xrGridColumn1;
    private DevExpress.XtraEditors.ListBoxControl uxThreads;
    private DevExpress.XtraEditors.GroupControl uxMessagesGroup;
    private DevExpress.XtraEditors.MemoEdit uxMessagesTypingBoxEdit;
    private DevExpress.XtraEditors.HtmlContentControl uxMessagesTypingBox;
    private DevExpress.XtraGrid.Columns.GridColumn xrGridColumn2;
    private DevExpress.XtraGrid.Columns.GridColumn xrGridColumn4;
    private DevExpress.XtraGrid.Columns.GridColumn xrGridColumn3;
    private DevExpress.XtraGrid.Columns.GridColumn xrGridColumn5;
    private DevExpress.XtraEditors.HtmlContentControl uxMessagesToolbar;
    private DevExpress.XtraEditors.HtmlContentControl uxThreadsToolbarSearch;
    private DevExpress.XtraEditors.MemoEdit uxThreadsToolbarTypingBoxEdit;
    private DevExpress.XtraEditors.HtmlContentControl uxThreadsTabs;
    private DevExpress.XtraEditors.HtmlContentControl uxNoThreadPage;
    private DevExpress.XtraEditors.PanelControl uxMainPanel;
    private DevExpress.XtraEditors.HtmlContentControl uxThreadsToolbar;
    private Controls.OpPanel uxErrorPanel;
    private Controls.OpLabel opLabel1;
    private Controls.OpLabel uxRegistrationCodeBottomLabel1;
    private Controls.OpImage opImage2;
    private DevExpress.XtraEditors.HtmlContentControl uxMessagesTypingBox_ThreadClosed;
    private Components.OpPopupMenu uxiKsg24ChatWymianaDanychIWDPopupMenu;
    private Controls.Ribbon.OpRibbonButton uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione;
    private Controls.Ribbon.OpRibbonButton uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie;
    private Components.OpPopupMenu uxiKsg24ChatWymianaDanychIWDPopupMenu2;
    private Controls.Ribbon.OpRibbonButton uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe;
    private Controls.Ribbon.OpRibbonButton uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione;
    #endregion Private Properties

    #region Public Events

    /// <summary>
    /// Forwards the interface event to the form's Load event.
    /// </summary>
    event EventHandler IView.Load
    {
      add
      {
        Load += value;
      }
      remove
      {
        Load -= value;
      }
    }

    #endregion Public Events

    #region IView

    bool IView.Visible
    {
      get { return base.Visible; }
    }

    void IView.Close()
    {
      base.Close();
    }

    #endregion IView

    #region Private Nested Classes

    /// <summary>
    /// An inclusive span of list indexes that one fetch returned, so that scroll checks can tell
    /// whether the visible window is still inside fetched data.
    /// </summary>
    private class ThreadRange
    {
      #region Public Fields

      public int StartIndex;
      public int EndIndex;

      #endregion Public Fields

      #region Public Constructors

      public ThreadRange(int _startIndex, int _endIndex)
      {
        StartIndex = _startIndex;
        EndIndex = _endIndex;
      }

      #endregion Public Constructors
    }

    #endregion Private Nested Classes

    #region Private Nested Types

    // LoadMode and ScrollDirection: missing from the first commit (the iKsiegowosc24 copy of this view holds
    // the same two enums under other member names); written from this file's uses, with that copy's values.
    private enum LoadMode
    {
      /// <summary>
      /// New resets paging and replaces the list, Additional appends the next page after the last
      /// row, and Refresh overwrites the rows from the current top index.
      /// </summary>
      New = 1,
      Additional = 2,
      Refresh = 4
    }

    private enum ScrollDirection
    {
      None = 0,
      UpArrowKey = 1,
      DownArrowKey = 2,
      PageUpKey = 3,
      PageDownKey = 4,
      /// <summary>
      /// These two values take the range-based check in threads_VScrollBar_Update; the key values
      /// take the selected-row-at-bottom path instead.
      /// </summary>
      LastItemOnScrollBar = 8,
      ThreadZoneResize = 9
    }

    #endregion Private Nested Types
  }
}
