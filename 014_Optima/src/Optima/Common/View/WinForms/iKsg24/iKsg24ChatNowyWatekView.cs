/*
 * Provides a form for starting a new conversation thread with an office client: the user picks a
 * recipient, types a subject and body, may attach one file, and sends. The constructor creates the
 * presenter and refuses to build the form when the operator's permission flag is zero. It also
 * makes sure the shared service instance exists. OnLoad installs SVG images and HTML templates and
 * fills the recipient list from the presenter. Clicks inside the HTML controls are routed by
 * element id either to the attachment helper, which calls back here to swap the content template,
 * or to the send path, which validates the fields and passes everything to the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CDNBase;
using DevExpress.Utils.Html;
using iKsiegowosc24Service;
using log4net;
using Optima.Common.Exceptions;
using Optima.Common.View.iKsg24;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.iKsg24;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.iKsg24
{
    [ViewAttribute((ViewId)1869)]
    [Optima.Common.Procedure((ProcedureId)30944)]
    public class iKsg24ChatNowyWatekView : OpForm, IiKsg24ChatNowyWatekView
    {
        /// <summary>
        /// Callers can read this after the form closes. It becomes true only when the presenter
        /// reports the thread was added, and stays false when the user closes the form or sending
        /// fails.
        /// </summary>
        public bool ThreadSuccessfullyAdded;

        private iKsg24ChatNowyWatekPresenter presenter;
        private iKsg24APIHelper apiHelper;
        private iKsg24Attachment attachment;

        /// <summary>
        /// Client id given to the constructor, 0 when none is passed. OnLoad hands it to the
        /// presenter to choose which recipient to preselect.
        /// </summary>
        private Int32 officeClientId;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevExpress.XtraEditors.HtmlContentControl uxHeaderHtmlControl;
        private DevExpress.XtraEditors.HtmlContentControl uxRecipientClientHtmlControl;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxRecipientClientDropDown;
        private DevExpress.XtraEditors.HtmlContentControl uxSubjectHtmlContentControl;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxSubject;
        private DevExpress.XtraEditors.HtmlContentControl uxContentHtmlControl;
        private DevExpress.XtraEditors.MemoEdit uxContent;
        private Optima.Common.View.WinForms.Controls.OpPanel uxContentPanel;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
        private Optima.Common.View.WinForms.Controls.OpGroup uxOKGroup;
        private Optima.Common.View.WinForms.Controls.OpPanel uxErrorPanel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxRegistrationCodeBottomLabel1;
        private Optima.Common.View.WinForms.Controls.OpImage opImage2;

        /// <summary>
        /// Konstruktor tworzący formularz iKsg24ChatNowyWatekView.
        /// </summary>
        public iKsg24ChatNowyWatekView()
        {
            InitializeComponent();
            ThreadSuccessfullyAdded = false;
            presenter = null;
            apiHelper = null;
            attachment = null;
            officeClientId = 0;
        }

        /// <summary>
        /// Order matters here: the presenter must exist before its Context is read for the
        /// permission check. The exception is thrown before apiHelper and attachment are created,
        /// so an operator without the right gets no usable form.
        /// </summary>
        public iKsg24ChatNowyWatekView(ViewContext context, Int32 _clientId = 0) : base(context)
        {
            InitializeComponent();
            ThreadSuccessfullyAdded = false;
            presenter = null;
            apiHelper = null;
            attachment = null;
            officeClientId = 0;
            officeClientId = _clientId;
            
            presenter = new iKsg24ChatNowyWatekPresenter(this);
            if (presenter.Context.OptimaAccess.LoginInfo.OperatorParam.iKsg24_PrawoDoKorespondowaniaZKlientamiBiura == 0)
            {
                throw new OptimaMessageException(OptimaMessageId.iKsg24ThreadInvalidAuth);
            }

            // apiHelper is created before the service check because CreateService is called on it
            // when the global service instance is still null.
            apiHelper = new iKsg24APIHelper(presenter.Context, this.Context, this);
            // gdy instancja serwisu nie istnieje, tworzymy ją
            if (presenter.Context.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null)
                apiHelper.CreateService(false);
            // The attachment helper gets three callbacks from this form; it invokes them to switch
            // the content HTML between the attach-link and the attached-file layouts.
            attachment = new iKsg24Attachment(presenter.Context, Attachment_DelAttachment, Attachment_AddAttachment, Attachment_RemoveAttachment, ViewManager);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Images are set before templates; SetSvgImageCollection already assigns the header
            // template, and LoadHtmlTemplates assigns it again together with its styles.
            SetSvgImageCollection();
            LoadHtmlTemplates();
            int selectedIndex;
            // The presenter returns the display strings for the drop-down and, through the out
            // parameter, the index matching officeClientId. A null list switches the form to the
            // error panel instead of the editor group.
            List<String> officeClients = presenter.LoadOfficeClients(officeClientId, out selectedIndex);
            if (officeClients == null)
            {
                AccessDenied();
            }
            else
            {
                uxRecipientClientDropDown.DataSource = officeClients;
                uxRecipientClientDropDown.SelectedIndex = selectedIndex;
                // With no preselection (index -1) focus goes to the recipient drop-down; otherwise
                // it goes straight to the subject.
                if (uxRecipientClientDropDown.SelectedIndex == -1)
                    uxRecipientClientDropDown.Select();
                else 
                    uxSubject.Select();
                uxRecipientClientDropDown.Properties.DrawEditorButtonBackground = false;
            }
        }

        /// <summary>
        /// Restarts the service only when apiHelper reports unauthorized access; otherwise does
        /// nothing.
        /// </summary>
        public void CheckRestartService()
        {
            if (apiHelper.UnauthorizedAccess())
                apiHelper.RestartService();
        }

        /// <summary>
        /// Swaps the editor group for the error panel, so no send button is reachable.
        /// </summary>
        void AccessDenied()
        {
            uxOKGroup.Visible = false;
            uxErrorPanel.Visible = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
        }

        /// <summary>
        /// Metoda odpowiada za przypisanie w odpowiedncich kontrolkach HTML odpowiednich ikon (.svg). Ikony wyświetlane są
        /// przy dodawaniu nowego wątku/wiadomości: przycisk wysłania w nagłówku oraz przycisk usunięcia załącznika
        /// w polu treści.
        /// </summary>
        void SetSvgImageCollection()
        {
            DevExpress.Utils.SvgImageCollection uxHeaderHtmlControlSvgImages = new DevExpress.Utils.SvgImageCollection();
            uxHeaderHtmlControlSvgImages.Add("AddNewThreadSend", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatNewThreadSend_svg);
            uxHeaderHtmlControl.HtmlImages = uxHeaderHtmlControlSvgImages;
            uxHeaderHtmlControl.HtmlTemplate.Template = null; //musimy wyzerować template aby zaciągnał również obrazy
            uxHeaderHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_header_html;
            
            DevExpress.Utils.SvgImageCollection uxContentHtmlControlSvgImages = new DevExpress.Utils.SvgImageCollection();
            uxContentHtmlControlSvgImages.Add("DelAttachment", Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.ChatDelAttachment_svg);
            // Only the content control's images are set here; its template comes from
            // LoadHtmlTemplates and is later replaced by the attachment callbacks.
            uxContentHtmlControl.HtmlImages = uxContentHtmlControlSvgImages;
        }

        /// <summary>
        /// Replaces the templates and stylesheets that InitializeComponent loaded from the form's
        /// resources with the ones from iKsiegowosc24Resources, one pair per HTML control.
        /// </summary>
        void LoadHtmlTemplates()
        {
            uxHeaderHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_header_html;
            uxHeaderHtmlControl.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_header_css;

            uxRecipientClientHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_recipient_html;
            uxRecipientClientHtmlControl.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_recipient_css;

            uxSubjectHtmlContentControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_subject_html;
            uxSubjectHtmlContentControl.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_subject_css;

            uxContentHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_html;
            uxContentHtmlControl.HtmlTemplate.Styles = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_css;
        }

        /// <summary>
        /// Maps the selected display string back to a client id through the presenter.
        /// Convert.ToString turns a null selection into an empty string. ValidateRequiredFields
        /// treats -1 as "no valid recipient".
        /// </summary>
        Int32 GetOfficeClientId()
        {
            return presenter.GetRecipcientId(Convert.ToString(uxRecipientClientDropDown.SelectedItem));
        }

        /// <summary>
        /// Tab cycles recipient, subject, content and back to recipient; Shift+Tab goes the other
        /// way. The plain-Tab recipient case compares the control reference, the rest compare
        /// AccessibleName strings, so a control with any other name leaves focus where WinForms put
        /// it.
        /// </summary>
        void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (e.Modifiers == Keys.None)
                {
                    if (ActiveControl == uxRecipientClientDropDown)
                        uxSubject.Select();
                    else if (ActiveControl.AccessibleName == "uxSubject")
                        uxContent.Select();
                    else if (ActiveControl.AccessibleName == "uxContent" || ActiveControl.AccessibleName == "uxContentHtmlContentControl")
                        uxRecipientClientDropDown.Select();
                }
                else if (e.Modifiers == Keys.Shift)
                {
                    if (ActiveControl.AccessibleName == "uxRecipientClientDropDown")
                        uxContent.Select();
                    else if (ActiveControl.AccessibleName == "uxSubject")
                        uxRecipientClientDropDown.Select();
                    else if (ActiveControl.AccessibleName == "uxContent" || ActiveControl.AccessibleName == "uxContentHtmlContentControl")
                        uxSubject.Select();
                }
            }
        }

        /// <summary>
        /// Routes clicks by HTML element id: the attachment link adds a file, the delete button
        /// removes it, and any other id is ignored.
        /// </summary>
        void UxContentHtmlControl_ClickedOnHtmlElement(object sender, DevExpress.Utils.Html.DxHtmlElementMouseEventArgs e)
        {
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
        /// Either of two element ids starts a send.
        /// </summary>
        void UxHeaderHtmlControl_ClickedOnHtmlElement(object sender, DevExpress.Utils.Html.DxHtmlElementMouseEventArgs e)
        {
            if (e.ElementId == "addNewThreadSendButton" || e.ElementId == "addNewThreadSend")
            {                
                // Validation comes first, so the presenter is called only with a recipient id
                // other than -1 and a non-empty subject and body.
                if (!ValidateRequiredFields()) return; // sprawdzamy czy wszystkie wymagane pola są wypełnione
                // The attachment's name, content and size go with the message; the size is
                // converted to Int32 here. On a false result nothing changes, so the form stays
                // open with the user's input intact.
                if (presenter.AddNewThread(
                    GetOfficeClientId(), 
                    uxSubject.Text, 
                    uxContent.Text, 
                    attachment.attFileName,
                    attachment.attFileContent,
                    Convert.ToInt32(attachment.attFileSize)
                    )) // dodajemy wątek
                {
                    ThreadSuccessfullyAdded = true;
                    Close();
                }
            }
        }

        /// <summary>
        /// Fields are checked in a fixed order (recipient, subject, content). Only the first
        /// missing one gets focus: e.g. with a recipient chosen and both subject and body empty,
        /// focus lands on the subject and false is returned.
        /// </summary>
        Boolean ValidateRequiredFields()
        {
            if (GetOfficeClientId() == -1)
            {
                uxRecipientClientDropDown.Select();
                return false;
            }
            else if (string.IsNullOrEmpty(uxSubject.Text))
            {
                uxSubject.Select();
                return false;
            }
            else if (string.IsNullOrEmpty(uxContent.Text))
            {
                uxContent.Select();
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(iKsg24ChatNowyWatekView));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.uxHeaderHtmlControl = new DevExpress.XtraEditors.HtmlContentControl();
            this.uxRecipientClientHtmlControl = new DevExpress.XtraEditors.HtmlContentControl();
            this.uxRecipientClientDropDown = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxSubject = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxSubjectHtmlContentControl = new DevExpress.XtraEditors.HtmlContentControl();
            this.uxContentHtmlControl = new DevExpress.XtraEditors.HtmlContentControl();
            this.uxContent = new DevExpress.XtraEditors.MemoEdit();
            this.uxContentPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            this.uxOKGroup = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.uxErrorPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegistrationCodeBottomLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage2 = new Optima.Common.View.WinForms.Controls.OpImage();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHeaderHtmlControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRecipientClientHtmlControl)).BeginInit();
            this.uxRecipientClientHtmlControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRecipientClientDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSubjectHtmlContentControl)).BeginInit();
            this.uxSubjectHtmlContentControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxContentHtmlControl)).BeginInit();
            this.uxContentHtmlControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxContent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxContentPanel)).BeginInit();
            this.uxContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOKGroup)).BeginInit();
            this.uxOKGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).BeginInit();
            this.uxErrorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // uxHeaderHtmlControl
            // 
            resources.ApplyResources(this.uxHeaderHtmlControl, "uxHeaderHtmlControl");
            this.uxHeaderHtmlControl.AutoScroll = false;
            this.uxHeaderHtmlControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxHeaderHtmlControl.HtmlTemplate.Styles = resources.GetString("uxHeaderHtmlControl.HtmlTemplate.Styles");
            this.uxHeaderHtmlControl.HtmlTemplate.Template = resources.GetString("uxHeaderHtmlControl.HtmlTemplate.Template");
            this.uxHeaderHtmlControl.Name = "uxHeaderHtmlControl";
            this.uxHeaderHtmlControl.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.UxHeaderHtmlControl_ClickedOnHtmlElement);
            // 
            // uxRecipientClientHtmlControl
            // 
            resources.ApplyResources(this.uxRecipientClientHtmlControl, "uxRecipientClientHtmlControl");
            this.uxRecipientClientHtmlControl.AutoScroll = false;
            this.uxRecipientClientHtmlControl.Controls.Add(this.uxRecipientClientDropDown);
            this.uxRecipientClientHtmlControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxRecipientClientHtmlControl.HtmlTemplate.Styles = resources.GetString("uxRecipientClientHtmlControl.HtmlTemplate.Styles");
            this.uxRecipientClientHtmlControl.HtmlTemplate.Template = resources.GetString("uxRecipientClientHtmlControl.HtmlTemplate.Template");
            this.uxRecipientClientHtmlControl.Name = "uxRecipientClientHtmlControl";
            this.uxRecipientClientHtmlControl.TabStop = false;
            // 
            // uxRecipientClientDropDown
            // 
            resources.ApplyResources(this.uxRecipientClientDropDown, "uxRecipientClientDropDown");
            this.uxRecipientClientDropDown.Name = "uxRecipientClientDropDown";
            this.uxRecipientClientDropDown.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxRecipientClientDropDown.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxRecipientClientDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxRecipientClientDropDown.Properties.Buttons"))))});
            this.uxRecipientClientDropDown.Properties.DropDownRows = 10;
            this.uxRecipientClientDropDown.Properties.NullText = resources.GetString("uxRecipientClientDropDown.Properties.NullText");
            this.uxValidationProvider.SetRequired(this.uxRecipientClientDropDown, true);
            // 
            // uxSubject
            // 
            resources.ApplyResources(this.uxSubject, "uxSubject");
            this.uxSubject.MenuManager = this.uxRibbon;
            this.uxSubject.Name = "uxSubject";
            this.uxSubject.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxSubject.Properties.MaxLength = 100;
            this.uxSubject.Properties.NullText = resources.GetString("uxSubject.Properties.NullText");
            this.uxValidationProvider.SetRequired(this.uxSubject, true);
            // 
            // uxSubjectHtmlContentControl
            // 
            resources.ApplyResources(this.uxSubjectHtmlContentControl, "uxSubjectHtmlContentControl");
            this.uxSubjectHtmlContentControl.AutoScroll = false;
            this.uxSubjectHtmlContentControl.Controls.Add(this.uxSubject);
            this.uxSubjectHtmlContentControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxSubjectHtmlContentControl.HtmlTemplate.Styles = resources.GetString("uxSubjectHtmlContentControl.HtmlTemplate.Styles");
            this.uxSubjectHtmlContentControl.HtmlTemplate.Template = resources.GetString("uxSubjectHtmlContentControl.HtmlTemplate.Template");
            this.uxSubjectHtmlContentControl.Name = "uxSubjectHtmlContentControl";
            this.uxSubjectHtmlContentControl.TabStop = false;
            // 
            // uxContentHtmlControl
            // 
            this.uxContentHtmlControl.AutoScroll = false;
            this.uxContentHtmlControl.Controls.Add(this.uxContent);
            this.uxContentHtmlControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.uxContentHtmlControl, "uxContentHtmlContentControl");
            this.uxContentHtmlControl.HtmlTemplate.Styles = resources.GetString("uxContentHtmlContentControl.HtmlTemplate.Styles");
            this.uxContentHtmlControl.HtmlTemplate.Template = resources.GetString("uxContentHtmlContentControl.HtmlTemplate.Template");
            this.uxContentHtmlControl.Name = "uxContentHtmlContentControl";
            this.uxContentHtmlControl.TabStop = false;
            this.uxContentHtmlControl.ElementMouseClick += new DevExpress.Utils.Html.DxHtmlElementMouseEventHandler(this.UxContentHtmlControl_ClickedOnHtmlElement);
            // 
            // uxContent
            // 
            resources.ApplyResources(this.uxContent, "uxContent");
            this.uxContent.Name = "uxContent";
            this.uxContent.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxContent.Properties.Appearance.Font")));
            this.uxContent.Properties.Appearance.Options.UseFont = true;
            this.uxContent.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxContent.Properties.NullValuePrompt = resources.GetString("uxContent.Properties.NullValuePrompt");
            this.uxContent.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.uxContent.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
            this.uxValidationProvider.SetRequired(this.uxContent, true);
            // 
            // uxContentPanel
            // 
            resources.ApplyResources(this.uxContentPanel, "uxContentPanel");
            this.uxContentPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxContentPanel.Controls.Add(this.uxContentHtmlControl);
            this.uxContentPanel.Name = "uxContentPanel";
            // 
            // uxOKGroup
            // 
            this.uxOKGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.uxOKGroup.Controls.Add(this.uxHeaderHtmlControl);
            this.uxOKGroup.Controls.Add(this.uxSubjectHtmlContentControl);
            this.uxOKGroup.Controls.Add(this.uxRecipientClientHtmlControl);
            this.uxOKGroup.Controls.Add(this.uxContentPanel);
            resources.ApplyResources(this.uxOKGroup, "uxOKGroup");
            this.uxOKGroup.Name = "uxOKGroup";
            // 
            // uxErrorPanel
            // 
            resources.ApplyResources(this.uxErrorPanel, "uxErrorPanel");
            this.uxErrorPanel.Controls.Add(this.opLabel2);
            this.uxErrorPanel.Controls.Add(this.uxRegistrationCodeBottomLabel1);
            this.uxErrorPanel.Controls.Add(this.opImage2);
            this.uxErrorPanel.Name = "uxErrorPanel";
            // 
            // opLabel2
            // 
            this.opLabel2.AllowHtmlString = true;
            this.opLabel2.Appearance.Options.UseTextOptions = true;
            this.opLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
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
            // iKsg24ChatNowyWatekView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxOKGroup);
            this.Controls.Add(this.uxErrorPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("iKsg24ChatNowyWatekView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.Name = "iKsg24ChatNowyWatekView";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
            this.Controls.SetChildIndex(this.uxErrorPanel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxOKGroup, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHeaderHtmlControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRecipientClientHtmlControl)).EndInit();
            this.uxRecipientClientHtmlControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxRecipientClientDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSubjectHtmlContentControl)).EndInit();
            this.uxSubjectHtmlContentControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxContentHtmlControl)).EndInit();
            this.uxContentHtmlControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxContent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxContentPanel)).EndInit();
            this.uxContentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOKGroup)).EndInit();
            this.uxOKGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorPanel)).EndInit();
            this.uxErrorPanel.ResumeLayout(false);
            this.uxErrorPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// These explicit IView members forward to the Form's own Load event, Visible property and
        /// Close method, so code holding the view interface drives the real form.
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

        bool IView.Visible
        {
            get { return Visible; }
        }

        void IView.Close()
        {
            Close();
        }

        /// <summary>
        /// Poniższe metody są wywoływane z <see cref="Optima.Common.View.WinForms.iKsg24.iKsg24Attachment.OnAttachmentAction"/>.
        /// Mają wpływ na zmianę wyglądu pola w którym można dodać oraz usunąć załącznik w wiadomości. Konfiguracja widoku odbywa się
        /// poprzez zmianę template (plików html). Po dodaniu załącznika wyświetla się sekcja z jego nazwą pozwalająca na jego usunięcie.
        /// W wyniku operacji nastąpi nadpisanie aktualnego widoku o nowy.
        /// </summary>
        void Attachment_DelAttachment()
        {
            // Shows the attached-file section: the ":attachment:" placeholder in the template is
            // replaced with the current attachment file name. Assigning a new template replaces
            // the whole content layout.
            uxContentHtmlControl.HtmlTemplate.Template =
                Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_delete_attachment_html.Replace(":attachment:", attachment.attFileName);
        }
        /// <summary>
        /// Restores the plain content template with the attach link.
        /// </summary>
        void Attachment_AddAttachment()
        {
            uxContentHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_html;
        }
        /// <summary>
        /// Same template as Attachment_AddAttachment, so after removal the content area returns to
        /// its initial attach-link layout.
        /// </summary>
        void Attachment_RemoveAttachment()
        {
            uxContentHtmlControl.HtmlTemplate.Template = Optima.Common.View.WinForms.Properties.iKsiegowosc24Resources.add_new_thread_content_html;
        }
    }
}
