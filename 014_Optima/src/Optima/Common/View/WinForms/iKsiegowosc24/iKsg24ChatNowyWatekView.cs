/*
 * Starts a new conversation thread with an office client. The user picks a recipient from a list
 * the presenter loads, types a subject and a message body, and may add one attachment, then
 * everything is sent through the presenter. The full constructor checks the operator's
 * correspondence permission, starts the API helper in the background, and wires the attachment
 * helper to three callbacks that swap the content control's HTML template. OnLoad fills images,
 * templates and the recipient list, and switches to the error panel if the list is null. Clicking
 * the send element in the header first validates the fields with RestoreView, then calls
 * presenter.AddNewThread, and on success sets ThreadSuccessfullyAdded and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils.Html;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using Optima.Common;
using Optima.Common.View.iKsg24;
using Optima.Common.View.Presenters.iKsg24;

namespace Optima.Common.View.WinForms.iKsiegowosc24
{
    [View(ViewId.iKsg24ChatNowyWatek), Procedure(ProcedureId.iKsg24ChatNowyWatek)]
    public partial class iKsg24ChatNowyWatekView : OpForm, IiKsg24ChatNowyWatekView
	{
        /// <summary>
        /// Set to true only after presenter.AddNewThread returns true, right before Close, so the
        /// caller can tell a sent thread from a form closed without sending.
        /// </summary>
        public bool ThreadSuccessfullyAdded = false;

        // Service communication
        private iKsg24ChatNowyWatekPresenter presenter;
        /// <summary>
        /// Assigned only in the constructor that takes a ViewContext, and used by
        /// CheckRestartService to check and restart the service session.
        /// </summary>
        private iKsg24APIHelper apiHelper;
        /// <summary>
        /// Holds the current attachment's file name, content and size, which attachmentAction_Add
        /// and the send handler read.
        /// </summary>
        private iKsg24Attachment attachment;

        // Contractor's id
        private int ContractorId;


        /// <summary>
        /// Builds the controls and nothing else, leaving presenter, apiHelper and attachment unset.
        /// OnLoad calls the presenter, so a form that is actually shown needs the other
        /// constructor.
        /// </summary>
        public iKsg24ChatNowyWatekView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// _clientId defaults to 0 and is later passed to LoadOfficeClients in OnLoad to decide
        /// which recipient is preselected.
        /// </summary>
        public iKsg24ChatNowyWatekView(ViewContext context, int _clientId = 0) : base(context)
        {
            InitializeComponent();
            this.ContractorId = _clientId;
            // The presenter has to exist before the permission check, because that check reads
            // operator parameters through presenter.Context.
            presenter = new iKsg24ChatNowyWatekPresenter(this);
            // When the operator's correspondence right equals 0, construction stops with a message
            // exception, so neither the API service nor the attachment helper is created.
            if (presenter.Context.OptimaAccess.LoginInfo.OperatorParam.iKsg24_PrawoDoKorespondowaniaZKlientamiBiura == 0)
                throw new Optima.Common.Exceptions.OptimaMessageException(OptimaMessageId.iKsg24BrakUprawnienDoKorespondencji);

            // API Service helper
            apiHelper = new iKsg24APIHelper(presenter.Context, Context, this, false);
            // Start service as a background process
            apiHelper.StartService(false);
            // Attachment helper
            attachment = new iKsg24Attachment(presenter.Context, this.attachmentAction_Add, this.attachmentAction_Delete, this.attachmentAction_Reset, this.ViewManager);
        }

        /// <summary>
        /// Images are loaded before templates, and both are loaded before the recipient list is
        /// bound.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Loads svg images
            LoadSvgImages();
            // Loads HTML templates
            LoadHtmlTemplates();

            // Starts at -1, meaning no preselection; LoadOfficeClients overwrites it through the
            // out parameter.
            int DefSelected = -1;
            List<string> clients = presenter.LoadOfficeClients(this.ContractorId, out DefSelected);

            // A null list means the clients could not be loaded. The form then shows the error
            // panel in place of the input group.
            if (clients == null)
            {
                ShowErrorMessageDialog();
            }
            else
            {
                // Load clients list to combobox
                uxRecipientClientDropDown.DataSource = clients;

                // Set selected recipient client
                uxRecipientClientDropDown.SelectedIndex = DefSelected;
                // Focus goes to the first field still needing input: the drop-down when no
                // recipient is preselected, otherwise the subject.
                if (uxRecipientClientDropDown.SelectedIndex == -1)
                {
                    uxRecipientClientDropDown.Select();
                }
                else
                {
                    uxSubject.Select();
                }

                this.uxRecipientClientDropDown.Properties.DrawEditorButtonBackground = false;
            }
        }

        #region Public methods
        /// <summary>
        /// Checks and restarts service if it's needed e.g.
        /// after login to optima when the session is already active
        /// </summary>
        public void CheckRestartService()
        {
            // Is current login to API service authorized?
            if (apiHelper.IsUnauthorizedAccess())
            {
                apiHelper.RestartService();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Displays error message and hides normal view
        /// </summary>
        private void ShowErrorMessageDialog()
        {
            // Recipient, subject and content all sit inside uxOKGroup, so hiding it removes the
            // whole input area.
            uxOKGroup.Visible = false;
            uxErrorPanel.Visible = true;
            // Shows border
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
        }

        /// <summary>
        /// Loads svg images to html controls
        /// </summary>
        private void LoadSvgImages()
        {
            SvgImageCollection svgImageCollection = new SvgImageCollection();
            svgImageCollection.Add("AddNewThreadSend", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatNewThreadSend_svg);

            this.uxHeaderHtmlControl.HtmlImages = svgImageCollection;
            // Setting the template to null before assigning it makes the assignment a real change
            // even when the same text is already there, so the control picks up the new image
            // collection.
            this.uxHeaderHtmlControl.HtmlTemplate.Template = null;
            this.uxHeaderHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_header_html;
            
            // The content control gets its own collection, holding only the image for deleting an
            // attachment.
            SvgImageCollection svgImageAttachmentCollection = new SvgImageCollection();
            svgImageAttachmentCollection.Add("DelAttachment", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatDelAttachment_svg);

            this.uxContentHtmlContentControl.HtmlImages = svgImageAttachmentCollection;
        }

        /// <summary>
        /// Loads html templates for html controls
        /// </summary>
        private void LoadHtmlTemplates()
        {
            // The header template set in LoadSvgImages is assigned again here, together with its
            // styles; the other three controls get their template and styles only here.
            this.uxHeaderHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_header_html;
            this.uxHeaderHtmlControl.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_header_css;
            this.uxRecipientClientHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_recipient_html;
            this.uxRecipientClientHtmlControl.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_recipient_css;
            this.uxSubjectHtmlContentControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_subject_html;
            this.uxSubjectHtmlContentControl.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_subject_css;
            this.uxContentHtmlContentControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_html;
            this.uxContentHtmlContentControl.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_css;
        }

        /// <summary>
        /// Returns recipient client id
        /// </summary>
        /// <returns></returns>
        private int GetRecientClientId()
        {
            // Maps the selected display string back to an id through the presenter.
            // Convert.ToString turns a missing selection into an empty string, and RestoreView
            // treats a result of -1 as no recipient.
            return presenter.GetRecipcientId(Convert.ToString(uxRecipientClientDropDown.SelectedItem));
        }

        /// <summary>
        /// Condition to restore view if no recipient is selected or someone forgot to put a subject or content
        /// </summary>
        private bool RestoreView()
        {
            // Fields are checked in the order recipient, subject, content; the first empty one
            // gets focus and false is returned. Example: recipient chosen, subject empty, so focus
            // moves to the subject and the send is abandoned.
            bool Result = false;

            if (GetRecientClientId() == -1)
            {
                uxRecipientClientDropDown.Select();
            }
            else if (String.IsNullOrEmpty(uxSubject.Text))
            {
                uxSubject.Select();
            }
            else if (String.IsNullOrEmpty(uxContent.Text))
            {
                uxContent.Select();
            }
            else
            {
                Result = true;
            }

            return Result;
        }

        /// <summary>
        /// Shows the attached file in the content control
        /// </summary>
        private void attachmentAction_Add()
        {
            // The ":attachment:" placeholder in the template is replaced with the attached file's
            // name, so the content area shows that name.
            this.uxContentHtmlContentControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_delete_attachment_html.Replace(":attachment:", attachment.attFileName);
        }

        /// <summary>
        /// Restores the content control after the attachment is deleted
        /// </summary>
        private void attachmentAction_Delete()
        {
            // Delete and reset both bring back the plain content template without an attachment
            // name.
            this.uxContentHtmlContentControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_html;
        }

        /// <summary>
        /// Restores the content control after the attachment is reset
        /// </summary>
        private void attachmentAction_Reset()
        {
            this.uxContentHtmlContentControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_html;
        }
        #endregion

        #region Events
        /// <summary>
        /// Change focus in form between subject and content controls and others
        /// e.g. before : recipients ->  subject -> content
        ///      after  : recipients <-> subject <-> content
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Tab is handled by hand to cycle recipient, subject, content and back to recipient,
            // with Shift+Tab going the reverse way; other modifiers do nothing. Controls are
            // matched by AccessibleName, except the plain-Tab check for the drop-down, which
            // compares the control itself.
            if (e.KeyCode == Keys.Tab)
            {
                switch (e.Modifiers)
                {
                    case Keys.None: // (none) - preset
                        if (ActiveControl == uxRecipientClientDropDown)
                        {
                            uxSubject.Select();
                        }
                        else if (ActiveControl.AccessibleName == "uxSubject")
                        {
                            uxContent.Select();
                        }
                        else if (ActiveControl.AccessibleName == "uxContent" || ActiveControl.AccessibleName == "uxContentHtmlContentControl")
                        {
                            uxRecipientClientDropDown.Select();
                        }
                        break;
                    case Keys.Shift: // (shift) - back
                        if (ActiveControl.AccessibleName == "uxRecipientClientDropDown")
                        {
                            uxContent.Select();
                        }
                        else if (ActiveControl.AccessibleName == "uxSubject")
                        {
                            uxRecipientClientDropDown.Select();
                        }
                        else if (ActiveControl.AccessibleName == "uxContent" || ActiveControl.AccessibleName == "uxContentHtmlContentControl")
                        {
                            uxSubject.Select();
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Events for attachment icon inside html control
        /// </summary>
        private void OnElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
        {
            // Element ids come from the content templates. attachmentLink asks the helper to add a
            // file and delAttachmentButton asks it to delete one; the helper was given the
            // attachmentAction callbacks in the constructor.
            if (e.ElementId == "attachmentLink")
            {
                attachment.OnAction(AttachmentAction.Add);
            }
            else if (e.ElementId == "delAttachmentButton")
            {
                attachment.OnAction(AttachmentAction.Del);
            }
        }

        /// <summary>
        /// Events for send button inside html control
        /// </summary>
        private void UxHeaderHtmlControl_ElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
        {
            // The send button element and its image element are both accepted as a click on send.
            if (e.ElementId == "addNewThreadSendButton" || e.ElementId == "addNewThreadSend")
            {
                if (!RestoreView())
                {
                    return;
                }

                // The recipient id is looked up again from the current selection. If AddNewThread
                // returns false, the form stays open with the entered text intact.
                if (presenter.AddNewThread(GetRecientClientId(), uxSubject.Text, uxContent.Text, attachment.attFileName, attachment.attFileContent, Convert.ToInt32(attachment.attFileSize)))
                {
                    ThreadSuccessfullyAdded = true;
                    Close();
                }
            }
        }
        #endregion
    }
}
