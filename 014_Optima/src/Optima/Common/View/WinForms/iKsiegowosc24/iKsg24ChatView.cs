/*
 * A WinForms chat window lists mailbox threads on the left, shows the messages of the selected
 * thread on the right, and has a typing box for sending replies with an optional attachment. The
 * constructors check the operator's right, start the API helper and run the first thread load, and
 * OnLoad then chooses between the main panel, an empty-threads page and an error panel. Threads
 * arrive one page-sized slice at a time through Operation, which writes them into ThreadList and
 * records each fetched index range in OverlappingThreadList. Scroll, wheel, key and resize
 * handlers call uxThreads_KeyDown_PageDown, which decides whether another slice is needed.
 * Selecting a thread calls HandleThreadDetails, which builds MessageData rows that per-row HTML
 * templates render. The form switches the global DevExpress scrollbar mode while it is open and
 * restores it on close, and its ribbon items hand data exchange actions to IWDUIHelper.
 */
namespace Optima.Common.View.WinForms.iKsiegowosc24
{
    using DevExpress.Utils;
    using DevExpress.Utils.Html;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Items;
    using iKsiegowosc24Service;
    using log4net;
    using Optima.Base.Abstractions;
    using Optima.Base.Abstractions.License;
    using Optima.Common.Exceptions;
    using Optima.Common.Licensing;
    using Optima.Common.View;
    using Optima.Common.View.iKsg24;
    using Optima.Common.View.Presenters.iKsg24;
    using Optima.Common.View.WinForms.Controls;
    using Optima.Common.View.WinForms.Controls.Ribbon;
    using Optima.Common.View.WinForms.IBard24;
    using Optima.Common.View.WinForms.IWD;
    using Optima.Common.View.WinForms.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;

    [ViewAttribute(ViewId.iKsg24ChatView)]
    [Procedure(ProcedureId.iKsg24Chat)]
    public class iKsg24ChatView : OpForm, IiKsg24ChatView
    {
        /// <summary>
        /// Zero means no client filter. A nonzero value is passed to every thread fetch and to the
        /// new-thread view, and it makes OnLoad show the client-specific empty page.
        /// </summary>
        private int ForClientId = 0;

        private iKsg24ChatPresenter presenter;

        /// <summary>
        /// Started in InitializeChat. CheckRestartService restarts it before each thread load
        /// whenever it reports unauthorized access.
        /// </summary>
        private iKsg24APIHelper IKsg24APIHelper;
        /// <summary>
        /// Holds the chosen attachment's name, content and size, and the time the file was chosen.
        /// The callbacks passed to it in InitializeChat swap the typing-box template.
        /// </summary>
        private iKsg24Attachment iKsg24Attachment;

        /// <summary>
        /// Field initializers run before any constructor body, so this captures the global mode
        /// before InitializeChat switches it to Fluent; OnFormClosed writes it back.
        /// </summary>
        private ScrollUIMode originalTemporaryScrollbarsMode = WindowsFormsSettings.ScrollUIMode;

        /// <summary>
        /// Result of the first Operation call in the constructor. OnLoad reads it to decide whether
        /// to show the error panel.
        /// </summary>
        private bool threadsLoaded;

        private static readonly ILog _log = LogManager.GetLogger(typeof(iKsg24ChatView));

        // lista wszystkich wątków - wątki są dogrywane w miarę potrzeb
        private ThreadData[] ThreadList;

        // zakresy indeksów wątków już pobranych z serwera
        private List<TopBottom> OverlappingThreadList = new List<TopBottom>();

#region Private

        // ustawiona, gdy ostatnie pobranie nie zwróciło żadnych wątków
        private bool allThreadsLoaded;

        // podczas ładowania wątków ignorujemy zdarzenie SelectedIndexChanged
        private bool isLoadingThreads;

        /// <summary>
        /// Starting at -1 makes the first Resize always count as growth.
        /// </summary>
        private int previousListHeight = -1;

        /// <summary>
        /// Gates keyboard-driven loading at the last item. The first Down or PageDown on the last
        /// row only clears this flag, and the next one fetches more threads. A LineDown fetch sets
        /// the flag again, and Up or PageUp also re-arm it.
        /// </summary>
        private bool RequestFlag = true;

        /// <summary>
        /// When true, the search box text is sent as the filter on every fetch. The search button
        /// sets it and the search close button clears it.
        /// </summary>
        private bool isSearchFilterActive;

        /// <summary>
        /// Passed to the fetch as the unread-only switch. The thread tabs set it.
        /// </summary>
        private bool RequestUnreadData;

        /// <summary>
        /// The full thread, messages included, fetched for the current selection. It is null before
        /// any selection and after a search or tab change. When it is still null after a load, the
        /// message pane shows its empty templates.
        /// </summary>
        private MailboxThreadData CurrentThread;
#endregion

#region konstruktor
        /// <summary>
        /// Builds the controls only. The presenter, API helper and attachment helper stay
        /// unassigned, and no threads are loaded.
        /// </summary>
        public iKsg24ChatView()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Behaves like the client constructor below with ForClientId left at 0. showErrors is
        /// true, so a failed first load is reported by OnLoad's error panel rather than by a
        /// message box.
        /// </summary>
        public iKsg24ChatView(ViewContext context)
            : base(context)
        {
            InitializeChat();
            threadsLoaded = Operation(LoadMode.SearchThreads, ScrollDirection.None, true);
        }

        /// <summary>
        /// ForClientId is set after InitializeChat but before the first load, so that load is
        /// already filtered by client.
        /// </summary>
        public iKsg24ChatView(ViewContext context, int _forClientId = 0)
            : base(context)
        {
            InitializeChat();
            ForClientId = _forClientId;
            threadsLoaded = Operation(LoadMode.SearchThreads, ScrollDirection.None, true);
        }
        
        /// <summary>
        /// Switches the global scrollbar mode and hooks OnFormClosed to restore it. It then builds
        /// the controls and the presenter. It throws an OptimaMessageException when the operator
        /// lacks the correspondence right, so the constructor fails before the API helper is
        /// created.
        /// </summary>
        private void InitializeChat()
        {
            DevExpress.XtraEditors.WindowsFormsSettings.ScrollUIMode = DevExpress.XtraEditors.ScrollUIMode.Fluent;

            FormClosed += OnFormClosed;
            
            InitializeComponent();

            presenter = new iKsg24ChatPresenter(this);

#region Czy operator moze uzywac funkcjonalności Korespondowanie?

            // A parameter value of 0 means the right is not granted, and any other value lets the
            // window open.
            if (presenter.Context.OptimaAccess.LoginInfo.OperatorParam.iKsg24_PrawoDoKorespondowaniaZKlientamiBiura == 0) 
            {
                throw new OptimaMessageException(OptimaMessageId.OperatorNotHaveRightsToCorrespondingWithClienst);
            }

            #endregion
            
            IKsg24APIHelper = new iKsg24APIHelper(presenter.Context, Context, this, false);            
            IKsg24APIHelper.StartService(false);

            // The first callback shows the delete-attachment template, with ":attachment:"
            // replaced by the HTML-encoded file name. The other two restore the plain typing-box
            // template.
            iKsg24Attachment = new iKsg24Attachment(
                presenter.Context, 
                () => { uxMessagesTypingBox.HtmlTemplate.Template = iKsiegowosc24Resources.message_typingbox_delete_attachment_html.Replace(":attachment:", WebUtility.HtmlEncode(iKsg24Attachment.attFileName)); 
                        uxMessagesTypingBox.HtmlTemplate.Styles = iKsiegowosc24Resources.message_typingbox_css;                
                }, 
                () => { uxMessagesTypingBox.HtmlTemplate.Template = iKsiegowosc24Resources.message_typingbox_html; 
                        uxMessagesTypingBox.HtmlTemplate.Styles = iKsiegowosc24Resources.message_typingbox_css; 
                }, 
                () => { uxMessagesTypingBox.HtmlTemplate.Template = iKsiegowosc24Resources.message_typingbox_html; 
                        uxMessagesTypingBox.HtmlTemplate.Styles = iKsiegowosc24Resources.message_typingbox_css; 
                },
                ViewManager);
        }

        /// <summary>
        /// Called at the start of every thread load in Operation, before the request is made.
        /// </summary>
        public void CheckRestartService() 
        {
            if (IKsg24APIHelper.IsUnauthorizedAccess())
            {
                IKsg24APIHelper.RestartService();
            }
        }
        #endregion

#region OnLoad
        /// <summary>
        /// Templates and images are applied after base.OnLoad. If the first load succeeded with no
        /// threads, a client filter gets its own empty page and no filter falls back to
        /// UpdateNoThreadsPagePanels. If the first load failed, only the error panel is shown, in a
        /// fixed, non-maximizable frame. A successful load with threads keeps the designer's
        /// visibility.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ConfigureHtmlImages();
            ConfigureHtmlTemplates();

            if (threadsLoaded && uxThreads.ItemCount == 0)
            {
                if (ForClientId != 0)
                {
                    uxNoThreadPage.HtmlTemplate.Template = iKsiegowosc24Resources._no_threads_page_for_client_html;                    
                    uxNoThreadPage.Visible = true;
                    uxMainPanel.Visible = !uxNoThreadPage.Visible;
                }
                else 
                {
                    UpdateNoThreadsPagePanels();  
                }
            }
            else if (!threadsLoaded)
            {
                uxMainPanel.Visible = uxNoThreadPage.Visible = false;
                uxErrorPanel.Visible = true;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                MaximizeBox = false;
            }  

            // Subscribed here, so message rows are styled by uxMessagesItemsView_QueryItemTemplate
            // from the first paint after load.
            uxMessagesItemsView.QueryItemTemplate += new DevExpress.XtraGrid.Views.Items.QueryItemTemplateEventHandler(uxMessagesItemsView_QueryItemTemplate);
            
            // Treats the list's second child control as its vertical scrollbar, so that both
            // scrollbar movement and wheel turns reach the paging check.
            DevExpress.XtraEditors.VScrollBar vScrollBar = uxThreads.Controls[1] as DevExpress.XtraEditors.VScrollBar;
            vScrollBar.Scroll += OnThreadsVScroll;

            uxThreads.MouseWheel += OnThreadsMouseWheel;
        }

        /// <summary>
        /// Each collection is bound to one control, and the names added here are the image names
        /// that control's HTML template refers to.
        /// </summary>
        private void ConfigureHtmlImages()
        {
            SvgImageCollection uxNoThreadsHtmlImages = new SvgImageCollection();
            uxNoThreadsHtmlImages.Add("LogoPanel", iKsiegowosc24Resources.ChatLogoPanel_svg);
            uxNoThreadPage.HtmlImages = uxNoThreadsHtmlImages;

            SvgImageCollection uxThreadsHtmlImages = new SvgImageCollection();
            uxThreadsHtmlImages.Add("Photo", iKsiegowosc24Resources.ChatUser_svg);
            uxThreadsHtmlImages.Add("Unread", iKsiegowosc24Resources.ChatUnread_svg);
            uxThreads.HtmlImages = uxThreadsHtmlImages;

            SvgImageCollection uxThreadsToolbarHtmlImages = new SvgImageCollection();
            uxThreadsToolbarHtmlImages.Add("SearchThread", iKsiegowosc24Resources.ChatSearchThread_svg);
            uxThreadsToolbarHtmlImages.Add("AddNewThread", iKsiegowosc24Resources.ChatAddNewThread_svg);
            uxThreadsToolbarHtmlImages.Add("CloseThread", iKsiegowosc24Resources.ChatClose_svg);
            uxThreadsToolbar.HtmlImages = uxThreadsToolbarHtmlImages;

            SvgImageCollection uxThreadsToolbarSearchHtmlImages = new SvgImageCollection();
            uxThreadsToolbarSearchHtmlImages.Add("SearchThread", iKsiegowosc24Resources.ChatSearchThread_svg);
            uxThreadsToolbarSearchHtmlImages.Add("SearchClose", iKsiegowosc24Resources.ChatClose_svg);
            uxThreadsToolbarSearch.HtmlImages = uxThreadsToolbarSearchHtmlImages;

            SvgImageCollection uxMessagesHtmlImages = new SvgImageCollection();
            uxMessagesHtmlImages.Add("Photo", iKsiegowosc24Resources.ChatUser_svg);
            uxMessagesItemsView.HtmlImages = uxMessagesHtmlImages;

            SvgImageCollection uxMessagesTypingBoxHtmlImages = new SvgImageCollection();
            uxMessagesTypingBoxHtmlImages.Add("Send", iKsiegowosc24Resources.ChatSendMessage_svg);
            uxMessagesTypingBoxHtmlImages.Add("DelAttachment", iKsiegowosc24Resources.ChatDelAttachment_svg);            
            uxMessagesTypingBox.HtmlImages = uxMessagesTypingBoxHtmlImages;

            SvgImageCollection uxMessagesToolbarHtmlImages = new SvgImageCollection();
            uxMessagesToolbarHtmlImages.Add("CloseThread", iKsiegowosc24Resources.ChatCloseThread_svg);
            uxMessagesToolbar.HtmlImages = uxMessagesToolbarHtmlImages;
        }

        /// <summary>
        /// Replaces the designer templates with resource strings. The thread list gets a single
        /// default template, but uxThreads_CustomItemTemplate overrides it item by item.
        /// </summary>
        private void ConfigureHtmlTemplates()
        {
            uxNoThreadPage.HtmlTemplate.Template = iKsiegowosc24Resources._no_threads_page_html;
            uxNoThreadPage.HtmlTemplate.Styles = iKsiegowosc24Resources._no_threads_page_css;

            uxThreadsToolbar.HtmlTemplate.Template = iKsiegowosc24Resources.threads_toolbar_html;
            uxThreadsToolbar.HtmlTemplate.Styles = iKsiegowosc24Resources.threads_toolbar_css;
            
            uxThreadsToolbarSearch.HtmlTemplate.Template = iKsiegowosc24Resources.threads_toolbar_search_html;
            uxThreadsToolbarSearch.HtmlTemplate.Styles = iKsiegowosc24Resources.threads_toolbar_search_css;

            // Starts on the "all" tab, which matches RequestUnreadData being false at start.
            uxThreadsTabs.HtmlTemplate.Template = iKsiegowosc24Resources.threads_toolbar_tabs_all_html;
            uxThreadsTabs.HtmlTemplate.Styles = iKsiegowosc24Resources.threads_toolbar_tabs_css;

            uxThreads.HtmlTemplates.Clear();
            uxThreads.HtmlTemplates.Add(new HtmlTemplate(iKsiegowosc24Resources.threads_html, iKsiegowosc24Resources.threads_css));

            uxMessagesToolbar.HtmlTemplate.Template = iKsiegowosc24Resources.messages_toolbar_html;
            uxMessagesToolbar.HtmlTemplate.Styles = iKsiegowosc24Resources.messages_toolbar_css;

            uxMessagesTypingBox.HtmlTemplate.Template = iKsiegowosc24Resources.message_typingbox_html;
            uxMessagesTypingBox.HtmlTemplate.Styles = iKsiegowosc24Resources.message_typingbox_css;

            uxMessagesTypingBox_ThreadClosed.HtmlTemplate.Template = iKsiegowosc24Resources.message_typingbox_thread_closed_html;
            uxMessagesTypingBox_ThreadClosed.HtmlTemplate.Styles = iKsiegowosc24Resources.message_typingbox_thread_closed_css;
        }

        /// <summary>
        /// Keeps exactly one of the empty page and the main panel visible, depending on whether the
        /// list has any items.
        /// </summary>
        private void UpdateNoThreadsPagePanels()
        {            
            uxNoThreadPage.Visible = uxThreads.ItemCount == 0;
            uxMainPanel.Visible = !uxNoThreadPage.Visible;            
        }

        /// <summary>
        /// Click handler of the empty-threads page; only the "addNewThreadLink" element opens the
        /// new-thread dialog.
        /// </summary>
        private void OnHtmlElementMouseUp_AddNewThread_NoPage(object sender, DxHtmlElementMouseEventArgs e)
        {
            if (e.ElementId == "addNewThreadLink")
            {
                AddNewThread();
            }
        }

        /// <summary>
        /// Loads one page of threads and rebinds the list. The start index depends on mode:
        /// SearchThreads starts at 0 and clears allThreadsLoaded, AttachAdditionalThreads starts
        /// after the last held thread, and RefreshThreads starts at the first visible row. It
        /// returns true when the load succeeded or was skipped, and false after a failed fetch.
        /// </summary>
        private bool Operation(LoadMode mode, ScrollDirection direction = ScrollDirection.None, bool showErrors = false)
        {
            bool succeeded = true;
            Exception error = null;

            try
            {
                int startIndex = 0;

                switch (mode)
                {
                    case LoadMode.SearchThreads:
                        {
                            allThreadsLoaded = false;

                            startIndex = 0;

                            break;
                        }

                    case LoadMode.AttachAdditionalThreads:
                        {   
                            // Needs ThreadList from an earlier successful SearchThreads load.
                            startIndex = ThreadList.Length;
                            break;
                        }

                    case LoadMode.RefreshThreads:
                        {   
                            // Refresh re-fetches the page starting at the top visible row and
                            // overwrites those entries in place.
                            startIndex = uxThreads.TopIndex;
                            break;
                        }
                }

                // Only AttachAdditionalThreads and RefreshThreads can reach this with the flag
                // set, because SearchThreads clears it above. Once an empty page has been seen, no
                // further request is made.
                if(allThreadsLoaded)
                {
                    return true;
                }            

                string searchText = uxThreadsToolbarTypingBoxEdit.Text;
                // The top row captured here is where RefreshThreads writes the fetched entries
                // back.
                int topIndex = uxThreads.TopIndex;

                List<ThreadData> loadedThreads = new List<ThreadData>();

                // Stops ShowSelectedThread from fetching messages while the list is being rebound.
                isLoadingThreads = true;

                bool noThreadsForClient = false;

                CheckRestartService();                

                // Runs the fetch under a wait message. Exceptions are caught inside and turned
                // into succeeded and error, so they are reported after the wait ends.
                presenter.Context.LogManager.StartOpenWait(iKsiegowosc24Resources.ConnectingToDalnerixServer, () =>
                {
                    MailboxData mailbox = null;

                    try
                    {
                        // The page size is the number of whole rows visible in the list. The
                        // search text is sent only while a filter is active.
                        mailbox = presenter.GetMailboxThreads(startIndex, CalculatePageItemsCount(), RequestUnreadData, isSearchFilterActive ? searchText : null, null, ForClientId);
                    }
                    catch (Exception e)
                    {
                        succeeded = false;
                        error = e;
                    }

                    // Only the constructors pass showErrors as true, so this applies only to the
                    // first load for a client. It then returns true with ThreadList left null,
                    // which leaves the list empty for OnLoad's client page.
                    noThreadsForClient = showErrors && ForClientId != 0 && mailbox?.Threads?.Length == 0;

                    if (succeeded && !noThreadsForClient)
                    {
                        // An empty page marks the end of the server list. Later append and refresh
                        // loads then stop at the check above.
                        allThreadsLoaded = mailbox.Threads.Length == 0;

                        loadedThreads = new List<ThreadData>();
                        for (int i = 0; i < mailbox.Threads.Length; i++)
                        {
                            var ithread = mailbox.Threads[i];

                            // Company and email come from whichever party is not the accounting
                            // office. For example, an office-authored thread shows the recipient's
                            // data. Unread is the opposite of WasReaded.
                            loadedThreads.Add(new ThreadData(ithread.Id, ithread.Subject, 
                                !ithread.Author.IsAccountingOffice ? ithread.Author.CompanyName : ithread.Recipient.CompanyName, 
                                !ithread.Author.IsAccountingOffice ? ithread.Author.PersonEmail : ithread.Recipient.PersonEmail,
                                ithread.CreatedAt.ToShortDateString(),
                                !ithread.WasReaded));
                        }

                        switch(mode)
                        {
                            case LoadMode.SearchThreads:
                                ThreadList = loadedThreads.ToArray();
                                break;

                            case LoadMode.AttachAdditionalThreads:
                                AppendThreads(loadedThreads);
                                break;

                            case LoadMode.RefreshThreads:
                                // Bounded by both lengths. For example, topIndex 10 with 5 fetched
                                // threads and a list of 12 replaces only entries 10 and 11, and
                                // the rest are dropped.
                                for (int j = 0; j < loadedThreads.Count && topIndex + j < ThreadList.Length; j++) 
                                {
                                    ThreadList[topIndex + j] = loadedThreads[j];
                                }
                                break;
                        }

                        // Records an inclusive range. Start 20 with 7 threads gives (20, 26), and
                        // an empty page gives (start, start - 1). Ranges are removed only when the
                        // list is cleared by a search, a search cancel or a tab switch.
                        OverlappingThreadList.Add(new TopBottom(startIndex, startIndex + mailbox.Threads.Length - 1));
                    }
                });

                if(noThreadsForClient)
                {
                    return true;
                }            

                // A failed load is always logged. The message box appears only when showErrors is
                // false, because on the first load OnLoad shows the error panel instead.
                if(!succeeded)
                {
                    _log.Error("Wystąpił błąd przy ładowaniu listy klientów iKsiegowosc24", error);

                    if(!showErrors)
                    {
                        presenter.Context.MessageShower.ShowMessage(OptimaMessageId.EsiasBillingsError);
                    }

                    return false;
                }

                // Read before rebinding, so the LineDown and PageDown placements below start from
                // the previous selection.
                int saveIndex = uxThreads.SelectedIndex;

                // Append creates a new array, while search and refresh either replace the array or
                // change it in place. Assigning it again makes the list show the current contents.
                uxThreads.DataSource = ThreadList;                

                isLoadingThreads = false;

                // A new search selects the first thread and a scroll load selects the last.
                // LineDown moves one past the saved index, and PageDown moves by one page, both
                // clamped to the end. For example, saved 19 with a 5-row page and 30 threads gives
                // 24, and saved 27 gives 29. Resize and None keep the control's own selection.
                if(mode == LoadMode.SearchThreads)
                {                    
                    uxThreads.SelectedIndex = 0;
                }                
                else if(direction == ScrollDirection.Scroll)
                {
                    uxThreads.SelectedIndex = uxThreads.ItemCount - 1;
                }
                else if(direction == ScrollDirection.LineDown)
                {
                    uxThreads.SelectedIndex = saveIndex + 1 < ThreadList.Length ? saveIndex + 1 : ThreadList.Length - 1;
                }
                else if (direction == ScrollDirection.PageDown)
                {
                    uxThreads.SelectedIndex = saveIndex + CalculatePageItemsCount() < ThreadList.Length ? saveIndex + CalculatePageItemsCount() : ThreadList.Length - 1;
                }

                // Called explicitly because isLoadingThreads suppressed it while the list was
                // rebound.
                ShowSelectedThread();

                // Happens when no thread could be shown, for example after a search with no
                // results.
                if (CurrentThread == null) 
                {
                    uxMessages.DataSource = null;
                    UpdateMessageToolbarAndTypingBoxPanels(true);
                }

                return succeeded;
            }
            finally
            {
                // Clears the guard even when the wait call throws or an early return is taken.
                isLoadingThreads = false;
            }
        }

        /// <summary>
        /// Builds a new array with the existing threads first and the new ones after them, in the
        /// order the server returned them.
        /// </summary>
        private void AppendThreads(List<ThreadData> threads)
        {
            ThreadData[] newList = new ThreadData[ThreadList.Length + threads.Count];

            for (int i = 0; i < ThreadList.Length; i++)
            {
                newList[i] = ThreadList[i];
            }

            for (int j = 0; j < threads.Count; j++)
            {
                newList[ThreadList.Length + j] = threads[j];
            }

            ThreadList = newList;
        }

        private void uxThreads_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedThread();
        }
        
        /// <summary>
        /// Loads the messages of the selected thread unless threads are being loaded, an attachment
        /// was chosen less than 100 ms ago, or the selected item has no id.
        /// </summary>
        private void ShowSelectedThread()
        {
            if(isLoadingThreads)
            {
                return;
            }

            if (System.DateTime.Now.Subtract(iKsg24Attachment.choosingAttachmentFileTime).TotalMilliseconds < 100)
            {
                // dzięki temu testowi, w razie wybrania pliku załącznika, unikamy wielokrotnego ładowania wątków
                // płynie z faktu, że w okienku zdarzenie SelectedIndexChanged odpala się 2 razy
                return;
            }

            string threadId = (uxThreads.SelectedItem as ThreadData)?.threadId;
            
            if (!string.IsNullOrEmpty(threadId))
            {
                HandleThreadDetails(threadId);
            }
        }

        /// <summary>
        /// F5 re-fetches the visible page of threads without clearing the selection or the recorded
        /// ranges.
        /// </summary>
        private void iKsg24ChatView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                uxThreads_RefreshCurrentThreadId_KeyUp();
            }
        }

        private void uxThreads_RefreshCurrentThreadId_KeyUp()
        {
            Operation(LoadMode.RefreshThreads, ScrollDirection.None, false);
        }

        /// <summary>
        /// Down and PageDown may fetch more threads at the bottom of the list, while Up and PageUp
        /// only re-arm RequestFlag.
        /// </summary>
        private void uxThreads_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                uxThreads_KeyDown_PageDown(ScrollDirection.LineDown);               
            }
            else if (e.KeyCode == Keys.Next)
            {
                uxThreads_KeyDown_PageDown(ScrollDirection.PageDown);               
            }
            else if (e.KeyCode == Keys.Up)
            {
                uxThreads_KeyDown_PageUp(ScrollDirection.LineUp); 
            }
            else if (e.KeyCode == Keys.Prior)
            {
                uxThreads_KeyDown_PageUp(ScrollDirection.PageUp);               
            }
        }

        /// <summary>
        /// Handles scrollbar movement on the thread list and passes only downward movement that
        /// reaches the end of the list on to the paging check.
        /// </summary>
        private void OnThreadsVScroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                if (e.NewValue != e.OldValue)
                {
                    // Reacts only to downward movement that ends with the computed bottom on the
                    // last item. Example: TopIndex 8 with 5 rows gives 13, which reaches the end of
                    // a 13-item list.
                    if (e.NewValue > e.OldValue &&
                        uxThreads_VerticalScroll_GetBottom() >= uxThreads.ItemCount)
                    {
                        uxThreads_KeyDown_PageDown(ScrollDirection.Scroll);
                    }
                }
            }
        }

        /// <summary>
        /// Every downward wheel turn, which has a negative Delta, goes to the paging check, and
        /// that check decides whether to fetch.
        /// </summary>
        private void OnThreadsMouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta < 0)
            {
                uxThreads_KeyDown_PageDown(ScrollDirection.Scroll);
            }
        }

        /// <summary>
        /// Only growth matters, because a taller list can show rows that have not been fetched yet.
        /// For example, growing from 360 to 504 px with 72 px rows raises the page from 5 to 7
        /// rows. Nothing happens before the first load, while ThreadList is null.
        /// </summary>
        private void uxThreads_Resize(object sender, EventArgs e)
        {
            int currentListHeight = uxThreads.Height;
            if (currentListHeight > previousListHeight)
            {
                if (ThreadList != null)
                {
                    uxThreads_KeyDown_PageDown(ScrollDirection.Resize);
                }
            }

            previousListHeight = uxThreads.Height;
        }

        /// <summary>
        /// Index just past the last whole visible row. TopIndex 8 with 5 rows gives 13.
        /// </summary>
        private int uxThreads_VerticalScroll_GetBottom() 
        {
            return (uxThreads.TopIndex + CalculatePageItemsCount());
        }

        /// <summary>
        /// Integer division drops a partly visible row. For example, 400 px with the designer's 72
        /// px ItemHeight gives 5, and a list shorter than one row gives 0.
        /// </summary>
        private int CalculatePageItemsCount()
        {
            int viewPanelHeight = uxThreads.ClientSize.Height;
            int itemHeight = uxThreads.ItemHeight;
            return viewPanelHeight / itemHeight;
        }
        
        /// <summary>
        /// Decides whether to append another page. Scroll and Resize return while the bottom lies
        /// below the end of any recorded range; for example, with (0,9) and (10,19) a bottom of 15
        /// returns and a bottom of 20 continues. Keys return unless the last item is selected and
        /// RequestFlag was already cleared. All paths then stop when every server thread is held or
        /// the bottom is still inside the list.
        /// </summary>
        private void uxThreads_KeyDown_PageDown(ScrollDirection direction)
        {
            if (direction == ScrollDirection.Scroll ||
                direction == ScrollDirection.Resize)
            {
                foreach (TopBottom tb in OverlappingThreadList)
                {
                    if (uxThreads_VerticalScroll_GetBottom() < tb.EndIndex)
                    {
                        return;
                    }
                }
            }
            else
            {
                if (uxThreads.SelectedIndex < uxThreads.ItemCount - 1)
                {
                    return;
                }
                if (RequestFlag == true)
                {

                    RequestFlag = false;
                    return;
                }
                if (direction == ScrollDirection.LineDown)
                {
                    RequestFlag = true;
                }
            }

            // Asks the presenter for the server total on every call that gets this far.
            if (uxThreads.ItemCount == presenter.GetTotalMailboxThreadsCount())
            {
                return;
            }

            if (uxThreads_VerticalScroll_GetBottom() < uxThreads.ItemCount)
            {
                return;
            }

            Operation(LoadMode.AttachAdditionalThreads, direction, false);
        }

        /// <summary>
        /// Scrolling up never loads anything; it only re-arms the two-press gate for the next
        /// bottom reach.
        /// </summary>
        private void uxThreads_KeyDown_PageUp(ScrollDirection direction)
        {
            RequestFlag = true;
        }

        #region uxStatus

        /// <summary>
        /// Chooses the unread or the read template for each thread row and fills the company, email
        /// and subject placeholders with HTML-encoded values. A failure is logged instead of being
        /// thrown out of the paint.
        /// </summary>
        private void uxThreads_CustomItemTemplate(object sender, DevExpress.XtraEditors.CustomItemTemplateEventArgs e)
        {
            if(e.Item != null && e.Item is ThreadData) 
            {
                try
                {
                    ThreadData row = e.Item as ThreadData;

                    if (row.Unread) 
                    {
                        e.HtmlTemplate.Set(iKsiegowosc24Resources.threads_unread_html.Replace("${companyName}", WebUtility.HtmlEncode(row.companyName))
                                                                                        .Replace("${personEMail}", WebUtility.HtmlEncode(row.personEMail))
                                                                                        .Replace("${threadSubject}", WebUtility.HtmlEncode(row.threadSubject))
                                                                                        ,
                                           iKsiegowosc24Resources.threads_css);
                    }
                    else 
                    {
                        e.HtmlTemplate.Set(iKsiegowosc24Resources.threads_html.Replace("${companyName}", WebUtility.HtmlEncode(row.companyName))
                                                                            .Replace("${personEMail}", WebUtility.HtmlEncode(row.personEMail))
                                                                            .Replace("${threadSubject}", WebUtility.HtmlEncode(row.threadSubject))
                                                                            ,
                                           iKsiegowosc24Resources.threads_css);
                    }
                }
                catch (Exception ex) 
                {
                    _log.Error("błąd w uxThreads_CustomItemTemplate; e.Item.ToString() = " + e.Item.ToString(), ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// The add button opens the new-thread dialog. The search button swaps the toolbar for the
        /// search toolbar and puts the focus in the search box.
        /// </summary>
        private void OnHtmlElementMouseUp_Threads_NoPage(object sender, DxHtmlElementMouseEventArgs e)
        {
            if (e.ElementId == "addNewThreadButton")
            {
                AddNewThread();
            }
            else if (e.ElementId == "searchThreadButton")
            {
                uxThreadsToolbar.Visible = false;
                uxThreadsToolbarSearch.Visible = true;
                uxThreadsToolbarTypingBoxEdit.Select();
            }
        }

        /// <summary>
        /// Closing the search bar clears the filter and reloads only when a filter was actually
        /// applied. Closing it without having searched changes nothing but the toolbars.
        /// </summary>
        private void OnHtmlElementMouseUp_ThreadsToolbarSearch(object sender, DxHtmlElementMouseEventArgs e)
        {
            if (e.ElementId == "searchGoButton")
            {
                uxThreadsToolbarSearchButton_Click();
            }
            else if (e.ElementId == "searchCloseButton")
            {
                uxThreadsToolbar.Visible = true;
                uxThreadsToolbarSearch.Visible = false;

                if (isSearchFilterActive)
                {
                    uxThreadsToolbarSearchButton_Cancel();
                    Operation(LoadMode.SearchThreads);
                }
            }
        }

        /// <summary>
        /// Clears the recorded ranges together with the current thread, so the paging checks start
        /// over for the new result set.
        /// </summary>
        private void ThreadSearchCleanCurrentThread()
        {
            CurrentThread = null;
            OverlappingThreadList.Clear();
        }

        /// <summary>
        /// Swallows Enter while the box has text, so the memo does not insert a line break. KeyDown
        /// runs the search, and Enter in an empty box behaves normally.
        /// </summary>
        private void uxSearchTypingBoxEdit_OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter &&
                !string.IsNullOrEmpty(uxThreadsToolbarTypingBoxEdit.Text))
            {
                e.Handled = true;
            }
        }

        private void uxSearchTypingBoxEdit_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter &&
                !string.IsNullOrEmpty(uxThreadsToolbarTypingBoxEdit.Text))
            {
                e.Handled = true;

                uxThreadsToolbarSearchButton_Click();
            }
        }

        /// <summary>
        /// Activates the filter, clears the current thread and the recorded ranges, and reloads
        /// from index 0.
        /// </summary>
        private void uxThreadsToolbarSearchButton_Click()
        {
            isSearchFilterActive = true;

            CurrentThread = null;
            OverlappingThreadList.Clear();

            Operation(LoadMode.SearchThreads);
        }

        /// <summary>
        /// Only resets the state. The caller reloads the threads afterwards.
        /// </summary>
        private void uxThreadsToolbarSearchButton_Cancel()
        {
            uxThreadsToolbarTypingBoxEdit.Text = null;

            isSearchFilterActive = false;

            ThreadSearchCleanCurrentThread();
        }

        /// <summary>
        /// The open new-thread dialog, if there is one. It is disposed before a new one opens, when
        /// it closes, and in Dispose.
        /// </summary>
        private iKsg24ChatNowyWatekView iKsg24ChatNowyWatekView;

        private void AddNewThread()
        {
            CloseIKsg24ChatNowyWatekView();

            iKsg24ChatNowyWatekView = new iKsg24ChatNowyWatekView(Context, ForClientId);
            iKsg24ChatNowyWatekView.ViewClosed += new EventHandler(iKsg24ChatNowyWatekView_OnClosed);            
            iKsg24ChatNowyWatekView.ShowModal(this);
        }

        /// <summary>
        /// The success flag is read before the dialog is disposed. After a successful add, the list
        /// reloads from the top, and the panels are re-evaluated if the empty page was showing.
        /// </summary>
        private void iKsg24ChatNowyWatekView_OnClosed(object sender, EventArgs e)
        {
            var successfullyAdded = iKsg24ChatNowyWatekView.ThreadSuccessfullyAdded;
            CloseIKsg24ChatNowyWatekView();

            if (successfullyAdded)
            {
                Operation(LoadMode.SearchThreads);

                if(uxNoThreadPage.Visible) 
                {
                    UpdateNoThreadsPagePanels();
                }
            }
        }

        private void CloseIKsg24ChatNowyWatekView()
        {
            if (iKsg24ChatNowyWatekView != null)
            {
                iKsg24ChatNowyWatekView.Dispose();
                iKsg24ChatNowyWatekView = null;
            }
        }

        /// <summary>
        /// Each tab swaps the tab template, sets the unread switch, clears the selection state and
        /// the recorded ranges, and reloads from index 0. Other element ids are ignored.
        /// </summary>
        private void OnHtmlElementMouseUp_ThreadsTabs(object sender, DxHtmlElementMouseEventArgs e)
        {
            if (e.ElementId == "threadToolbarTabAll")
            {
                uxThreadsTabs.HtmlTemplate.Template = iKsiegowosc24Resources.threads_toolbar_tabs_all_html;

                RequestUnreadData = false;
                ThreadSearchCleanCurrentThread();

                Operation(LoadMode.SearchThreads);
                return;
            }

            if (e.ElementId == "threadToolbarTabUnread")
            {
                uxThreadsTabs.HtmlTemplate.Template = iKsiegowosc24Resources.threads_toolbar_tabs_unread_html;

                RequestUnreadData = true;
                ThreadSearchCleanCurrentThread();

                Operation(LoadMode.SearchThreads);
                return;
            }
        }

        /// <summary>
        /// Fetches the full thread, marks the matching list entry as read, and builds message rows.
        /// The author label and photo appear only when the author side changes from the previous
        /// message. For example, client, client, office, client gives the labels company, none,
        /// "You", company and the photos true, false, false, true.
        /// </summary>
        private void HandleThreadDetails(string threadId)
        {            
            CurrentThread = presenter.GetMailboxThread(threadId);            

            if (!string.IsNullOrEmpty(threadId))
            {
                for (int i = 0; i < ThreadList.Length; i++)
                {
                    if (ThreadList[i].threadId == threadId)
                    {
                        ThreadList[i].Unread = false;
                        break;
                    }
                }
            }

            // Null before the first message, so the first message always differs from it and gets
            // a label.
            bool? wasMessageOfAccountingOffice = null;

            List<MessageData> list = new List<MessageData>();
            foreach (var message in CurrentThread.Messages) 
            {
                bool isAccountingOffice = message.Author.IsAccountingOffice;
                string authorPersonName = wasMessageOfAccountingOffice != isAccountingOffice
                    ? (isAccountingOffice ? iKsiegowosc24Resources.You : message.Author.CompanyName)
                    : null;
                bool withPhoto = !isAccountingOffice && wasMessageOfAccountingOffice != isAccountingOffice;
                string content = HandleMessageBody(message.Content);
                string createdAt = message.CreatedAt.ToString();
                string messageId = message.Id;
                string attachmentId = message.Attachment?.Id;
                string attachmentFilename = message.Attachment?.Filename;

                list.Add(new MessageData(
                    message.Author.CompanyName,
                    authorPersonName,                    
                    content,
                    createdAt,
                    messageId,
                    attachmentId,
                    attachmentFilename,
                    withPhoto,
                    message.Author.IsAccountingOffice));

                wasMessageOfAccountingOffice = isAccountingOffice;
            }
            
            // Scrolls to the newest message and clears any attachment picked for the previous
            // thread before the toolbar and typing box are updated.
            uxMessages.DataSource = list;
            uxMessagesItemsView.MoveLast();

            iKsg24Attachment.OnAction(AttachmentAction.Clear);

            UpdateMessageToolbarAndTypingBoxPanels(false);
        }

        private void UpdateMessageToolbarAndTypingBoxPanels(bool isEmptyThreadPage)
        {
            UpdateMessageToolbar(isEmptyThreadPage);
            UpdateMessageTypingBoxPanel(isEmptyThreadPage);
        }

        /// <summary>
        /// An empty page gets the placeholder toolbar. Otherwise the open or closed toolbar is
        /// filled with the HTML-encoded subject and author company.
        /// </summary>
        private void UpdateMessageToolbar(bool emptyPage)
        {
            if(emptyPage) 
            {
                uxMessagesToolbar.HtmlTemplate.Template = iKsiegowosc24Resources.messages_toolbar_empty_html;
            }
            else
            {                
                var messageHtml = IsCurrentThreadStateClosed() ? iKsiegowosc24Resources.messages_toolbar_thread_closed_html : iKsiegowosc24Resources.messages_toolbar_html;
                uxMessagesToolbar.HtmlTemplate.Template = messageHtml.Replace("${Subject}", WebUtility.HtmlEncode(CurrentThread.Subject)).Replace("${CompanyName}", WebUtility.HtmlEncode(CurrentThread.Author.CompanyName));
            }
        }

        /// <summary>
        /// The empty-page case only changes the typing-box template and leaves its visibility as it
        /// was. A thread shows either the typing box or the thread-closed panel, never both.
        /// </summary>
        private void UpdateMessageTypingBoxPanel(bool emptyPage) 
        {
            if(emptyPage)
            {
                uxMessagesTypingBox.HtmlTemplate.Template = iKsiegowosc24Resources.message_typingbox_empty_html;
            }
            else
            {
                if (IsCurrentThreadStateClosed())
                {
                    uxMessagesTypingBox.Visible = false;
                    uxMessagesTypingBox_ThreadClosed.Visible = true;
                }
                else
                {
                    uxMessagesTypingBox.Visible = true;
                    uxMessagesTypingBox_ThreadClosed.Visible = false;
                }
            }
        }

        /// <summary>
        /// Compares the current thread's state id with the service's closed-state constant. With no
        /// thread or no state the left side is null.
        /// </summary>
        private bool IsCurrentThreadStateClosed()
        {            
            return CurrentThread?.State?.Id == presenter.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.THREAD_STATE_CLOSED;
        }

        /// <summary>
        /// Removes only the literal "&lt;br&gt;" tag, and the body must not be null.
        /// </summary>
        private string HandleMessageBody(string body) 
        {
            return body.Replace("<br>", "");
        }

        /// <summary>
        /// Office messages use the office template. Client messages use the full template with
        /// photo when they start a run of client messages, and the continuation template otherwise.
        /// </summary>
        private void uxMessagesItemsView_QueryItemTemplate(object sender, QueryItemTemplateEventArgs e)
        {
            if (e.Row != null && e.Row is MessageData)
            {
                try
                {
                    var message = e.Row as MessageData;

                    if (message.IsAccountingOffice)
                    {
                        e.Template.Template = ReplaceMessageTemplateTags(iKsiegowosc24Resources.message_accounting_office_html, message);
                        e.Template.Styles = iKsiegowosc24Resources.message_accounting_office_css;
                    }
                    else
                    {
                        bool withPhoto = message.withPhoto;

                        e.Template.Template = ReplaceMessageTemplateTags(withPhoto ? iKsiegowosc24Resources.message_client_html : iKsiegowosc24Resources.message_client_continue_html,
                            message);
                        e.Template.Styles = withPhoto ? iKsiegowosc24Resources.message_client_css : iKsiegowosc24Resources.message_client_continue_css;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Błąd w uxMessagesItemsView_QueryItemTemplate; e.Item.ToString() = " + (e.Row as MessageData).ToString(), ex);
                }
            }
        }

        /// <summary>
        /// Returns null for a null template. HtmlEncode returns null for null input and Replace
        /// treats a null new value as empty, so a message without an attachment simply loses the
        /// file-name placeholder.
        /// </summary>
        private string ReplaceMessageTemplateTags(string template, MessageData message) 
        {
            return template?.Replace("${authorPersonName}", WebUtility.HtmlEncode(message.authorPersonName))
                .Replace("${createdAt}", WebUtility.HtmlEncode(message.createdAt))
                .Replace("${content}", WebUtility.HtmlEncode(message.content))
                .Replace("${attachmentFileName}", WebUtility.HtmlEncode(message.attachmentFileName));
                             
        }

        /// <summary>
        /// Downloads the clicked message's attachment and opens it only when a file path comes
        /// back. A row that is not a MessageData passes null ids to the download.
        /// </summary>
        public void OnDownloadAndOpenAttachment(object sender, ItemsViewHtmlElementMouseEventArgs args) 
        {
            MessageData message = args.Row as MessageData;

            var attachmentId = message?.attachmentId;
            var attachmentFileName = message?.attachmentFileName;

            var filePath = iKsg24Attachment.DownloadAttachment(attachmentId, attachmentFileName);
            if (filePath != null)
            {
                iKsg24Attachment.OpenFile(filePath, true);
            }
        }

        /// <summary>
        /// Needs a current thread. The attachment variant is used only when a file is selected and
        /// has content, and the attachment is cleared even if that send throws. Afterwards the
        /// whole list reloads from the top, which selects the first thread.
        /// </summary>
        private void SendNewMessage(string content)
        {
            var uuid = CurrentThread.Id;

            if (string.IsNullOrEmpty(uuid))
            {
                return;
            }

            if (iKsg24Attachment.AttachmentFileSelected && !string.IsNullOrEmpty(iKsg24Attachment.attFileContent))
            {
                try
                {
                    presenter.AddNewMailWithAttachmentToMailThread(uuid, content, iKsg24Attachment.attFileName, iKsg24Attachment.attFileContent, iKsg24Attachment.attFileSize);                    
                }
                finally 
                {
                    iKsg24Attachment.OnAction(AttachmentAction.Clear);
                }
            }
            else
            {
                presenter.AddNewMailToMailThread(uuid, content);
            }

            Operation(LoadMode.SearchThreads);            
        }
        /// <summary>
        /// Handles clicks in the typing box. Send posts non-empty text and always clears the box.
        /// The attachment link picks a file when none is selected and opens the selected one
        /// otherwise.
        /// </summary>
        private void uxMessagesTypingBox_ElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
        {
            if(e.ElementId == "sendButton")
            {
                if (!string.IsNullOrEmpty(uxMessagesTypingBoxEdit.Text))
                {
                    // Line breaks become spaces, so "a\r\nb" is sent as "a b".
                    var convertedEdit = uxMessagesTypingBoxEdit.Text.Replace(Environment.NewLine, " ");
                    SendNewMessage(convertedEdit);
                }

                uxMessagesTypingBoxEdit.Text = null;
                return;                
            }

            if (e.ElementId == "attachmentLink")
            {
                if (!iKsg24Attachment.AttachmentFileSelected)
                {
                    iKsg24Attachment.OnAction(AttachmentAction.Add);
                    return;
                }

                iKsg24Attachment.OnAction(AttachmentAction.Open);
                return;
            }

            if (e.ElementId == "delAttachmentButton")
            {
                iKsg24Attachment.OnAction(AttachmentAction.Del);
                return;
            }
            
        }

        /// <summary>
        /// Shown on the closed-thread panel, which offers starting a new thread in place of
        /// replying.
        /// </summary>
        private void OnHtmlElementMouseUp_AddNewThread_ThreadClosedPanel(object sender, DxHtmlElementMouseEventArgs e) 
        {
            if (e.ElementId == "addNewThreadLink")
            {
                AddNewThread();
            }
        }

        /// <summary>
        /// The close link and the close button in the messages toolbar both close the current
        /// thread.
        /// </summary>
        private void OnHtmlElementMouseUp_CloseThread(object sender, DxHtmlElementMouseEventArgs e)
        {
            if (e.ElementId == "closeThreadLink" ||
                  e.ElementId == "closeThreadButton")            
            {
                CurrentThreadSetClosedState();
            }
        }

        /// <summary>
        /// Closes the thread on the server only when it is not already closed. It then fetches the
        /// thread again so the new state drives the toolbar and typing-box templates.
        /// </summary>
        private void CurrentThreadSetClosedState()
        {
            if(CurrentThread != null) 
            {
                if(CurrentThread.State?.Id != presenter.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service.THREAD_STATE_CLOSED) 
                {
                    var mThreadGuid = CurrentThread.Id;
                    if (!string.IsNullOrEmpty(mThreadGuid))
                    {
                        presenter.CloseMailThread(mThreadGuid);
                        CurrentThread = presenter.GetMailboxThread(mThreadGuid);
                        UpdateMessageToolbar(false);
                    }
                }
            }

            UpdateMessageToolbarAndTypingBoxPanels(false);
        }

#endregion
        
#region IView

        /// <summary>
        /// Explicit IView members forward to the form's own Load event, Visible property and Close
        /// method.
        /// </summary>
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

        /// <summary>
        /// Restores the global scrollbar mode that InitializeChat overrode for the time this window
        /// is open.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            DevExpress.XtraEditors.WindowsFormsSettings.ScrollUIMode = originalTemporaryScrollbarsMode;
        }

#region butonIWD

#region EventHandlers

        /// <summary>
        /// Each ribbon item passes a fixed flag. The two send items pass false and true to
        /// IWDExportOperator, and the two receive items pass true and false to IWDImportOperator.
        /// </summary>
        private void uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IWDExportOperator(false);
        }

        private void uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IWDExportOperator(true);
        }

        private void uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IWDImportOperator(true);
        }

        private void uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IWDImportOperator(false);
        }

        private void uxiKsg24ChatWymianaDanychIWDOdbierzUpominaniaPopupMenuItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IWDImportUpomnien();
        }
        #endregion

        #region IWD helpers
        /// <summary>
        /// Creates a new helper for each click. It stops silently when the helper's permission
        /// check or configuration check fails, and may initialize the starter before the export
        /// runs.
        /// </summary>
        private void IWDExportOperator(bool sendAll)
        {
            IWDUIHelper iwduihelper = new IWDUIHelper(presenter.Context, Context, this, ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent);

            if (!iwduihelper.WymianaDanychIWD_MaPrawo(ProcedureId.IWDWyslijDane))
            {
                return;
            }

            if (!iwduihelper.CheckIwdConfiguration())
            {
                return;
            }

            if (iwduihelper.IwdWillAutoExportOBD)
            {
                new IBard24Starter(this).Initialize(string.Empty, string.Empty);
            }
            
            // The helper's flag is the exchange's OnlyNew, so sending all passes false.
            iwduihelper.IwdAutomaticExport(!sendAll);
        }
        
        /// <summary>
        /// Same checks as the export, and then the flag goes unchanged to the helper's automatic
        /// import.
        /// </summary>
        private void IWDImportOperator(bool receiveAll)
        {
            IWDUIHelper iwduihelper = new IWDUIHelper(presenter.Context, Context, this, ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent);

            if (!iwduihelper.WymianaDanychIWD_MaPrawo(ProcedureId.IWDOdbierzDane))
            {
                return;
            }

            if (!iwduihelper.CheckIwdConfiguration())
            {
                return;
            }

            iwduihelper.IwdAutomaticImport(receiveAll);
        }

        /// <summary>
        /// After the same permission and configuration checks, it opens the view by id as an MDI
        /// child of this form, so that view must be an OpForm.
        /// </summary>
        private void IWDImportUpomnien()
        {
            IWDUIHelper iwduihelper = new IWDUIHelper(presenter.Context, Context, this, ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent);

            if (!iwduihelper.WymianaDanychIWD_MaPrawo(ProcedureId.IWDUpomnienia))
            {
                return;
            }

            if (!iwduihelper.CheckIwdConfiguration())
            {
                return;
            }

            IView iView = Context.ViewManager.CreateView(ViewId.IWDUpominaniaView);
            OpForm iForm = (OpForm) iView;
            Context.ViewManager.ShowMdiChild(this, iForm);
        }
#endregion

        /// <summary>
        /// Raised through ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent, which is given to
        /// each IWDUIHelper as its callback.
        /// </summary>
        public event EventHandler OnMainRibbonMenuConditionsMayHaveBeenChanged;
        public void ThrowOnMainRibbonMenuConditionsMayHaveBeenChangedEvent()
        {
            OnMainRibbonMenuConditionsMayHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks for Modify rights. HasPermission may lower the mode through the ref argument, and
        /// any mode other than Modify counts as no permission even when the call returned true.
        /// </summary>
        public bool WymianaDanychIWD_MaPrawo(ProcedureId procedureID)
        {
            ActionMode actionMode = ActionMode.Modify;
            bool hasPermission = presenter.Context.LoginData.HasPermission(procedureID, ref actionMode, NoPermissionAction.ShowMessage, null);
            
            if(actionMode != ActionMode.Modify) 
            {
                hasPermission = false;
            }
            
            return hasPermission;
        }

#endregion

#region Nested types

        /// <summary>
        /// Only compared by equality. It selects both the start index in Operation and how the
        /// fetched page is merged into ThreadList.
        /// </summary>
        private enum LoadMode
        {
            SearchThreads = 1,
            AttachAdditionalThreads = 2,
            RefreshThreads = 4
        }

        /// <summary>
        /// Scroll and Resize take the recorded-range path in the paging check, and LineDown and
        /// PageDown take the RequestFlag path. Scroll, LineDown and PageDown also set the selection
        /// after a load.
        /// </summary>
        private enum ScrollDirection
        {
            None = 0,
            LineUp = 1,
            LineDown = 2,
            PageUp = 3,
            PageDown = 4,
            Scroll = 8,
            Resize = 9
        }

        /// <summary>
        /// Inclusive range of list indexes returned by one fetch. EndIndex is one less than
        /// StartIndex when the page was empty.
        /// </summary>
        private class TopBottom
        {
            public int StartIndex;
            public int EndIndex;

            public TopBottom(int startIndex, int endIndex)
            {
                StartIndex = startIndex;
                EndIndex = endIndex;
            }
        }

#endregion

#region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.Html.HtmlTemplate htmlTemplate_Threads;
        private DevExpress.XtraEditors.GroupControl uxThreadsGroup;
        private DevExpress.XtraGrid.GridControl uxMessages;
        private DevExpress.XtraGrid.Views.Items.ItemsView uxMessagesItemsView;
        private DevExpress.XtraGrid.Columns.GridColumn authorPersonName;
        private DevExpress.XtraEditors.ListBoxControl uxThreads;
        private DevExpress.XtraEditors.GroupControl uxMessagesGroup;
        private DevExpress.XtraEditors.MemoEdit uxMessagesTypingBoxEdit;
        private DevExpress.XtraEditors.HtmlContentControl uxMessagesTypingBox;
        private DevExpress.XtraGrid.Columns.GridColumn createdAt;
        private DevExpress.XtraGrid.Columns.GridColumn content;
        private DevExpress.XtraGrid.Columns.GridColumn avatar;
        private DevExpress.XtraGrid.Columns.GridColumn attachmentFileName;
        private DevExpress.XtraEditors.HtmlContentControl uxMessagesToolbar;
        private DevExpress.XtraEditors.HtmlContentControl uxThreadsToolbarSearch;
        private DevExpress.XtraEditors.MemoEdit uxThreadsToolbarTypingBoxEdit;
        private DevExpress.XtraEditors.HtmlContentControl uxThreadsTabs;
        private DevExpress.XtraEditors.HtmlContentControl uxNoThreadPage;
        private DevExpress.XtraEditors.PanelControl uxMainPanel;
        private DevExpress.XtraEditors.HtmlContentControl uxThreadsToolbar;
        private Optima.Common.View.WinForms.Controls.OpPanel uxErrorPanel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxRegistrationCodeBottomLabel1;
        private Optima.Common.View.WinForms.Controls.OpImage opImage2;
        private DevExpress.XtraEditors.HtmlContentControl uxMessagesTypingBox_ThreadClosed;
        private Optima.Common.View.WinForms.Components.OpPopupMenu uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie;
        private Optima.Common.View.WinForms.Components.OpPopupMenu uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione;

        /// <summary>
        /// The new-thread dialog is closed after base disposal, so it does not outlive the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            CloseIKsg24ChatNowyWatekView();
        }

        /// <summary>
        /// Lays out the panels and wires the list, typing-box, toolbar, tab and ribbon events to
        /// the handlers above. Its ItemHeight of 72 is what CalculatePageItemsCount divides by.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(iKsg24ChatView));
            this.htmlTemplate_Threads = new DevExpress.Utils.Html.HtmlTemplate();
            this.uxThreadsGroup = new DevExpress.XtraEditors.GroupControl();
            this.uxThreads = new DevExpress.XtraEditors.ListBoxControl();
            this.uxMessagesGroup = new DevExpress.XtraEditors.GroupControl();
            this.uxMessages = new DevExpress.XtraGrid.GridControl();
            this.uxMessagesItemsView = new DevExpress.XtraGrid.Views.Items.ItemsView();
            this.authorPersonName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.createdAt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.content = new DevExpress.XtraGrid.Columns.GridColumn();
            this.avatar = new DevExpress.XtraGrid.Columns.GridColumn();
            this.attachmentFileName = new DevExpress.XtraGrid.Columns.GridColumn();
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
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxThreadsGroup)).BeginInit();
            this.uxThreadsGroup.SuspendLayout();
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
            ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu)).BeginInit();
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
            this.htmlTemplate_Threads.Name = "htmlTemplate_Threads";
            resources.ApplyResources(this.htmlTemplate_Threads, "htmlTemplate_Threads");
            this.htmlTemplate_Threads.Tag = "Item Template";
            // 
            // uxThreadsGroup
            // 
            resources.ApplyResources(this.uxThreadsGroup, "uxThreadsGroup");
            this.uxThreadsGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxThreadsGroup.Controls.Add(this.uxThreads);
            this.uxThreadsGroup.Name = "uxThreadsGroup";
            // 
            // uxThreads
            // 
            this.uxThreads.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxThreads.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.uxThreads, "uxThreads");
            this.uxThreads.HtmlTemplates.AddRange(new DevExpress.Utils.Html.HtmlTemplate[] {
            this.htmlTemplate_Threads});
            this.uxThreads.ItemHeight = 72;
            this.uxThreads.Name = "uxThreads";
            this.uxThreads.SelectedIndexChanged += new System.EventHandler(this.uxThreads_SelectedIndexChanged);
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
            this.authorPersonName,
            this.createdAt,
            this.content,
            this.avatar,
            this.attachmentFileName});
            this.uxMessagesItemsView.GridControl = this.uxMessages;
            this.uxMessagesItemsView.HtmlTemplate.Styles = resources.GetString("uxMessagesItemsView.HtmlTemplate.Styles");
            this.uxMessagesItemsView.HtmlTemplate.Template = resources.GetString("uxMessagesItemsView.HtmlTemplate.Template");
            this.uxMessagesItemsView.Name = "uxMessagesItemsView";
            // 
            // authorPersonName
            // 
            this.authorPersonName.FieldName = "authorPersonName";
            this.authorPersonName.Name = "authorPersonName";
            resources.ApplyResources(this.authorPersonName, "authorPersonName");
            // 
            // createdAt
            // 
            this.createdAt.FieldName = "createdAt";
            this.createdAt.Name = "createdAt";
            resources.ApplyResources(this.createdAt, "createdAt");
            // 
            // content
            // 
            this.content.FieldName = "content";
            this.content.Name = "content";
            resources.ApplyResources(this.content, "content");
            // 
            // avatar
            // 
            this.avatar.FieldName = "Photo";
            this.avatar.Name = "avatar";
            resources.ApplyResources(this.avatar, "avatar");
            // 
            // attachmentFileName
            // 
            this.attachmentFileName.FieldName = "attachmentFileName";
            this.attachmentFileName.Name = "attachmentFileName";
            resources.ApplyResources(this.attachmentFileName, "attachmentFileName");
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
            this.uxMessagesToolbar.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.OnHtmlElementMouseUp_CloseThread);
            // 
            // uxThreadsToolbarSearch
            // 
            this.uxThreadsToolbarSearch.Controls.Add(this.uxThreadsToolbarTypingBoxEdit);
            this.uxThreadsToolbarSearch.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.uxThreadsToolbarSearch, "uxThreadsToolbarSearch");
            this.uxThreadsToolbarSearch.Name = "uxThreadsToolbarSearch";
            this.uxThreadsToolbarSearch.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.OnHtmlElementMouseUp_ThreadsToolbarSearch);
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
            this.uxThreadsToolbarTypingBoxEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxSearchTypingBoxEdit_OnKeyDown);
            this.uxThreadsToolbarTypingBoxEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uxSearchTypingBoxEdit_OnKeyPress);
            // 
            // uxThreadsTabs
            // 
            this.uxThreadsTabs.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxThreadsTabs.HtmlTemplate.Styles = resources.GetString("uxThreadsTabs.HtmlTemplate.Styles");
            this.uxThreadsTabs.HtmlTemplate.Template = resources.GetString("uxThreadsTabs.HtmlTemplate.Template");
            resources.ApplyResources(this.uxThreadsTabs, "uxThreadsTabs");
            this.uxThreadsTabs.Name = "uxThreadsTabs";
            this.uxThreadsTabs.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.OnHtmlElementMouseUp_ThreadsTabs);
            // 
            // uxNoThreadPage
            // 
            this.uxNoThreadPage.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.uxNoThreadPage, "uxNoThreadPage");
            this.uxNoThreadPage.HtmlTemplate.Styles = resources.GetString("uxNoThreadPage.HtmlTemplate.Styles");
            this.uxNoThreadPage.HtmlTemplate.Template = resources.GetString("uxNoThreadPage.HtmlTemplate.Template");
            this.uxNoThreadPage.Name = "uxNoThreadPage";
            this.uxNoThreadPage.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.OnHtmlElementMouseUp_AddNewThread_NoPage);
            // 
            // uxMainPanel
            // 
            resources.ApplyResources(this.uxMainPanel, "uxMainPanel");
            this.uxMainPanel.Controls.Add(this.uxMessagesTypingBox_ThreadClosed);
            this.uxMainPanel.Controls.Add(this.uxThreadsToolbar);
            this.uxMainPanel.Controls.Add(this.uxMessagesTypingBox);
            this.uxMainPanel.Controls.Add(this.uxMessagesToolbar);
            this.uxMainPanel.Controls.Add(this.uxMessagesGroup);
            this.uxMainPanel.Controls.Add(this.uxThreadsGroup);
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
            this.uxMessagesTypingBox_ThreadClosed.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.OnHtmlElementMouseUp_AddNewThread_ThreadClosedPanel);
            // 
            // uxThreadsToolbar
            // 
            this.uxThreadsToolbar.AutoScroll = false;
            this.uxThreadsToolbar.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.uxThreadsToolbar, "uxThreadsToolbar");
            this.uxThreadsToolbar.Name = "uxThreadsToolbar";
            this.uxThreadsToolbar.TabStop = false;
            this.uxThreadsToolbar.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.OnHtmlElementMouseUp_Threads_NoPage);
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
            // uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu
            // 
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu.DefaultItem = this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione;
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu.ItemLinks.Add(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione);
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu.ItemLinks.Add(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie);
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu.Name = "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu";
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione
            // 
            resources.ApplyResources(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione, "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione");
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.Id = 1000011;
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.Name = "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione";
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_NieeksportowaneLubZmienione_ItemClick);
            // 
            // uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie
            // 
            resources.ApplyResources(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie, "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie");
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.Id = 1000012;
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.Name = "uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie";
            this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenuItem_Wszystkie_ItemClick);
            // 
            // uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu
            // 
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu.DefaultItem = this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione;
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu.ItemLinks.Add(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe);
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu.ItemLinks.Add(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione);
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu.Name = "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu";
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione
            // 
            resources.ApplyResources(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione, "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione");
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.Id = 1000015;
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.Name = "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione";
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_NoweIZmienione_ItemClick);
            // 
            // uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe
            // 
            resources.ApplyResources(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe, "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe");
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.Id = 1000014;
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.Name = "uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe";
            this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenuItem_TylkoNowe_ItemClick);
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
            ((System.ComponentModel.ISupportInitialize)(this.uxThreadsGroup)).EndInit();
            this.uxThreadsGroup.ResumeLayout(false);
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
            ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24ChatWymianaDanychIWDWyslijDanePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxiKsg24ChatWymianaDanychIWDOdbierzDanePopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

#endregion

    }
}
