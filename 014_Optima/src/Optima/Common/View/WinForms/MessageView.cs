 /*
  * Shows a fixed dialog for a plain message or an OptimaMessage. The constructor picks an icon, up
  * to three answer buttons, a formatted title and the message text. It fills the Reason, Remedy
  * and Advanced tabs from the non-empty detail texts and keeps everything in an OptimaMessage for
  * logging and mail. OnLoad hides the send-mail and FAQ buttons as settings require and collapses
  * the details area; the toggle then switches the form between two recorded heights. Each answer
  * button carries its MessageButtons value in Tag, and SelectedMessageButton returns the clicked
  * value or, if none, the default button.
  */
 using System;
 using System.Collections.Generic;
 using System.ComponentModel;
 using System.Diagnostics;
 using System.Drawing;
 using System.Windows.Forms;
 using log4net;
 using Optima.Common.Helpers;
 using Optima.Common.Logic.Messages;
 using Optima.Common.Messages;
 using Optima.Common.View.WinForms.Messages;
 using Optima.Common.View.WinForms.Controls;
 using Optima.Common.Logic;
 using DevExpress.Utils;
 using DevExpress.XtraEditors;
 using Optima.ERP;
 using Optima.Common.View.WinForms.ViewResources;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;

 namespace Optima.Common.View.WinForms
 {
     public partial class MessageView : OpForm
     {
         /// <summary>
         /// Default button, refined by MessageButtonsHelper in ButtonsFromMessageButtons; it is
         /// also the result reported when no answer button was clicked.
         /// </summary>
         private MessageButtons showButton;
         /// <summary>
         /// Stays null until an answer button's Click stores its Tag.
         /// </summary>
         private MessageButtons? dialogResult;
         private readonly OptimaMessageId optimaMessageId;
         private OptimaMessage message;
         private static readonly ILog Log = LogManager.GetLogger(typeof(MessageView));
         /// <summary>
         /// Collapsed height, taken in OnLoad and restored on each collapse.
         /// </summary>
         private int withoutDetailsHeight;
         /// <summary>
         /// Expanded height, taken on the first expansion only, while resetHeight is true.
         /// </summary>
         private int withDetailsHeight;
         /// <summary>
         /// Holds Text as the unformatted title template, so the title can be reformatted later.
         /// </summary>
         private string titleCache;
         /// <summary>
         /// False when reason, remedy and advanced are all empty; PrepareSendReportButton then
         /// hides the mail button.
         /// </summary>
         private readonly bool showDetails;
         private bool showFaqButton = true;
         private bool showMailButton = true;
         private bool resetHeight = true;
         /// <summary>
         /// Hidden from debugger variable windows; the OnlyEscKeyIsActive property exposes it.
         /// </summary>
         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         private bool onlyEscKeyIsActive;

         /// <summary>
         /// Created the first time IsHtmlMessage is set to true, and null until then.
         /// </summary>
         private OpPanel uxHtmlMessagePanel;
         private OpLabel uxHtmlMessageLabel;

         /// <summary>
         /// Builds the controls and applies the ERP name to Text only; it sets no buttons, texts,
         /// title formatting or OptimaMessage, so message stays null.
         /// </summary>
         public MessageView()
         {
             InitializeComponent();
             Init();
             OnlyEscKeyIsActive = false;
         }
         /// <summary>
         /// Passes MessageButtons.None as the default, which GetRealDefaultButton then resolves.
         /// </summary>
         public MessageView(ViewContext context, string message, string title, string reason, string remedy, string advanced, MessageType type, MessageButtons buttons) : this(context, message, title, reason, remedy, advanced, type, buttons, MessageButtons.None)
         {
         }

         /// <summary>
         /// Passes showRememberAnswer false, so ShowRememberAnwser is not called.
         /// </summary>
         public MessageView(ViewContext context, string message, string title, string reason, string remedy, string advanced, MessageType type, MessageButtons buttons, MessageButtons defaultButton) : this(context, message, title, reason, remedy, advanced, type, buttons, defaultButton, false)
         {
         }

         /// <summary>The window of an OptimaMessage: its texts and buttons, its id for the FAQ button, and the message itself.</summary>
         public MessageView(ViewContext context, OptimaMessage message) : this(context, message.MessageText, string.Empty, message.Cause, message.Solution, message.Advanced, message.Type, message.Buttons, message.DefaultButton)
         {
             // This body runs after the chained constructor, whose PrepareOptimaMessage saw
             // message null and built a new OptimaMessage. The assignment swaps in the caller's
             // instance, so mail and log use it. The title is passed empty, so MessageTypeToName
             // supplies it.
             optimaMessageId = message.MessageId;
             this.message = message;
         }

         /// <summary>
         /// The main constructor; every other non-default constructor ends here.
         /// </summary>
         public MessageView(ViewContext context, string message, string title, string reason, string remedy, string advanced, MessageType type, MessageButtons buttons, MessageButtons defaultButton, bool showRememberAnswer, string rememberAnswerText = null) : base(context)
         {
             // Must be set before ButtonsFromMessageButtons, which passes it to
             // GetRealDefaultButton and compares each button against it.
             showButton = defaultButton;
             InitializeComponent();
             // Both branches leave Text as a template with three placeholders for SetTitle. BRMode
             // uses a fixed template, and the other branch substitutes the ERP name in the
             // designer's template.
             if (OptimaContext.Instance.OptimaAccess.BRMode)
             {
                 Text = "Dalnerix ERP Optima Operacje wielofirmowe {0}: {1}{2}";
             }
             else
             {
                 Init();
             }
             IconFromMessageType(type);
             ButtonsFromMessageButtons(type, buttons);
             TitleFromMessageType(type, title);
             MessageFromText(message);
             // The result is read in OnLoad by PrepareSendReportButton.
             showDetails = DetailsFromProps(reason, remedy, advanced);
             // Runs last; when message is already set it keeps that and ignores these arguments.
             PrepareOptimaMessage(message, reason, remedy, advanced, type, buttons, defaultButton);
             if (showRememberAnswer)
             {
                 // A null or empty text keeps the caption that comes from resources.
                 if (!string.IsNullOrEmpty(rememberAnswerText))
                 {
                     xRememberAnswerCheckBox.Properties.Caption = rememberAnswerText;
                 }
                 ShowRememberAnwser();
             }
         }

         /// <summary>
         /// Example: if the dialog closes without any answer button being clicked, the value is the
         /// default button resolved in the constructor.
         /// </summary>
         public MessageButtons SelectedMessageButton => dialogResult.HasValue ? dialogResult.Value : showButton;

         /// <summary>
         /// Meaningful only when the constructor showed the checkbox.
         /// </summary>
         public bool RememberAnswer => xRememberAnswerCheckBox.Checked;

         /// <summary>
         /// Read only in OnLoad, so it must be set before the form loads.
         /// </summary>
         [DefaultValue(true)]
         public bool ShowFaqButton
         {
             get => showFaqButton;
             set => showFaqButton = value;
         }

         /// <summary>
         /// Read only in OnLoad, so it must be set before the form loads.
         /// </summary>
         [DefaultValue(true)]
         public bool ShowMailButton
         {
             get => showMailButton;
             set => showMailButton = value;
         }

         /// <summary>
         /// The buttons are hidden and xMessage widened before base.OnLoad, and the initial
         /// collapse comes after it.
         /// </summary>
         protected override void OnLoad(EventArgs e)
         {
             PrepareSendReportButton();
             PrepareFaqButton();
             base.OnLoad(e);
             CollapsedMode(true);
         }

         protected override void OnShown(EventArgs e)
         {
             base.OnShown(e);
             // if we not clear the SelectionLength of xMessage TextEdit here,
             // the text is selected on shown (but ok if we click the text after the MesasgeView is shown)
             xMessage.SelectionLength = 0;
         }

         /// <summary>
         /// Any other type leaves xIcon without an image.
         /// </summary>
         private void IconFromMessageType(MessageType type)
         {
             switch (type)
             {
                 case MessageType.Error:
                     xIcon.ImageBase = SystemIcons.Error.ToBitmap();
                     break;
                 case MessageType.Warning:
                     xIcon.ImageBase = SystemIcons.Warning.ToBitmap();
                     break;
                 case MessageType.Info:
                     xIcon.ImageBase = SystemIcons.Information.ToBitmap();
                     break;
                 case MessageType.Question:
                     xIcon.ImageBase = SystemIcons.Question.ToBitmap();
                     break;
                 default:
                     break;
             }
         }

         /// <summary>
         /// Normalises the flags, collects up to three of them and maps them onto the buttons in
         /// reverse flag order.
         /// </summary>
         private void ButtonsFromMessageButtons(MessageType type, MessageButtons buttons)
         {
             var helper = new MessageButtonsHelper();

             buttons = helper.GetRealButtons(type, buttons);
             // The already-normalised buttons are passed here, so the default is resolved against
             // the final set.
             showButton = helper.GetRealDefaultButton(type, buttons, showButton);

             var buttonsCollection = new List<MessageButtons>();

             // Tests the nine single-bit values 1, 2, 4 … 256; bits above 256 are ignored.
             for (int i = 1; i <= 256; i *= 2)
             {
                 // Skips each bit that buttons lacks; the next line turns a set bit into its
                 // single-flag enum value.
                 if ((Convert.ToInt32(buttons) & i) <= 0) continue;
                 
                 var element = (MessageButtons)Enum.ToObject(typeof(MessageButtons), i);
                 // Details is never drawn as an answer button, so it does not count toward the
                 // limit of three.
                 if (element != MessageButtons.Details)
                 {
                     buttonsCollection.Add(element);
                 }
             }

             // The list is in ascending flag order and xButton1 gets the highest flag. Example:
             // flags A < B < C give xButton1=C, xButton2=B, xButton3=A; buttons not assigned keep
             // their designer visibility.
             switch (buttonsCollection.Count)
             {
                 case 0:
                     AcceptButton = null;
                     CancelButton = null;
                     break;
                 case 1:
                     SetButton(xButton1, buttonsCollection[0]);
                     // Read during construction; it is false unless set earlier.
                     if (OnlyEscKeyIsActive)
                     {
                         xButton1.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.OK;
                     }
                     break;
                 case 2:
                     SetButton(xButton1, buttonsCollection[1]);
                     SetButton(xButton2, buttonsCollection[0]);
                     break;
                 case 3:
                     SetButton(xButton1, buttonsCollection[2]);
                     SetButton(xButton2, buttonsCollection[1]);
                     SetButton(xButton3, buttonsCollection[0]);
                     break;
                 default:
                     // Four or more remaining flags fail construction.
                     throw new ArgumentException("The number of buttons cannot be greater than 3", "buttonFlags");
             }
         }

         /// <summary>
         /// Shows the button, stores the type in Tag for buttonX_Click, sets its caption and
         /// DialogResult, and selects it if it is the default button.
         /// </summary>
         protected virtual void SetButton(OpButton button, MessageButtons buttonType)
         {
             button.Visible = true;
             button.Tag = buttonType;
             switch (buttonType)
             {
                 // OK also becomes the form's AcceptButton, so Enter triggers it.
                 case MessageButtons.OK:
                     button.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.OK;
                     button.DialogResult = DialogResult.OK;
                     AcceptButton = button;
                     break;
                 case MessageButtons.Yes:
                     button.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.Yes;
                     button.DialogResult = DialogResult.Yes;
                     break;
                 case MessageButtons.No:
                     button.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.No;
                     button.DialogResult = DialogResult.No;
                     break;
                 case MessageButtons.Abort:
                     button.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.Abort;
                     button.DialogResult = DialogResult.Abort;
                     break;
                 case MessageButtons.Retry:
                     button.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.Retry;
                     button.DialogResult = DialogResult.Retry;
                     break;
                 case MessageButtons.Ignore:
                     button.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.Ignore;
                     button.DialogResult = DialogResult.Ignore;
                     break;
                 // Cancel also becomes CancelButton, which turns on CloseOnEscape.
                 case MessageButtons.Cancel:
                     button.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.Cancel;
                     button.DialogResult = DialogResult.Cancel;
                     CancelButton = button;
                     break;
                 // Help gets no DialogResult but a Click handler, and the Click handler is added
                 // on each call.
                 case MessageButtons.Help:
                     button.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.Help;
                     button.Click += buttonHelp_Click;
                     break;
                 // An unknown value hides the button but still leaves it tagged.
                 default:
                     button.Visible = false;
                     break;
             }
             // Focuses the default button, so it has focus when the dialog opens.
             if (buttonType == showButton)
             {
                 button.Select();
             }
         }

         private void PrepareOptimaMessage(string messageText, string cause, string solution, string advanced, MessageType type, MessageButtons buttons, MessageButtons defaultButton)
         {
             // Builds an OptimaMessage only when none was given, turning null texts into empty
             // strings.
             if (message == null)
             {
                 message = new OptimaMessage
                 {
                     MessageText = messageText ?? String.Empty,
                     Cause = cause ?? String.Empty,
                     Solution = solution ?? String.Empty,
                     Advanced = advanced ?? String.Empty,
                     Type = type,
                     Buttons = buttons,
                     DefaultButton = defaultButton
                 };
             }
         }

         /// <summary>
         /// Mails the visible text plus the whole message as its ToString output.
         /// </summary>
         private void buttonSendMail_Click(object sender, EventArgs e)
         {
             LogMailSender.Send(ViewManager, true, message.MessageText, message.ToString(), String.Empty);
         }

         private void buttonHelp_Click(object sender, EventArgs e)
         {
         }

         private void TitleFromMessageType(MessageType type, string customText)
         {
             // Restores the template before formatting, so a second call formats the template
             // rather than an already formatted title.
             TextCache();
             // An empty custom title falls back to the type's default name.
             SetTitle(!String.IsNullOrEmpty(customText) ? customText : MessageTypeToName(type), String.Empty);
         }

         /// <summary>
         /// Any other type gives an empty name, which leaves that placeholder blank.
         /// </summary>
         private string MessageTypeToName(MessageType type)
         {
             switch (type)
             {
                 case MessageType.Error:
                     return Optima.Common.View.WinForms.ViewResources.MessageViewResources.DefaultError;
                 case MessageType.Warning:
                     return Optima.Common.View.WinForms.ViewResources.MessageViewResources.DefaultWarning;
                 case MessageType.Info:
                     return Optima.Common.View.WinForms.ViewResources.MessageViewResources.DefaultInfo;
                 case MessageType.Question:
                     return Optima.Common.View.WinForms.ViewResources.MessageViewResources.DefaultQuestion;
                 default:
                     return String.Empty;
             }
         }

         /// <summary>
         /// The first call stores Text as the template, and later calls put it back into Text.
         /// </summary>
         private void TextCache()
         {
             if (String.IsNullOrEmpty(titleCache))
             {
                 titleCache = Text;
             }
             else
             {
                 Text = titleCache;
             }
         }

         /// <summary>
         /// Example: TitleWithCount(Warning, 3) fills the template with the version, the warning
         /// name and the suffix " (3)".
         /// </summary>
         private void TitleWithCount(MessageType type, int queueCount)
         {
             TextCache();
             SetTitle(MessageTypeToName(type), String.Format(" ({0})", queueCount));
         }

         /// <summary>
         /// Placeholder 0 takes the assembly file version, 1 the title and 2 the suffix.
         /// </summary>
         private void SetTitle(string title, string suffix)
         {
             Text = String.Format(Text, VersionFactory.GetAssemblyFileVersion(), title, suffix);
         }

         private void MessageFromText(string text)
         {
             xMessage.Text = text;
         }

         /// <summary>
         /// Each bool below is true when its text is null or empty.
         /// </summary>
         private bool DetailsFromProps(string reasonText, string remedyText, string advancedText)
         {
             bool reason = string.IsNullOrEmpty(reasonText);
             bool remedy = string.IsNullOrEmpty(remedyText);
             bool advanced = string.IsNullOrEmpty(advancedText);
             
             // With all three empty, the toggle is locked and every tab page keeps its designer
             // visibility.
             if (reason && remedy && advanced)
             {
                 LockUnlockShowDetailsButton();
                 return false;
             }
             // Otherwise each empty text hides its tab page and each non-empty text fills its text
             // area.
             if (reason)
             {
                 xReasonTabPage.PageVisible = false;
             }
             else
             {
                 xReason.Text = reasonText;
             }

             if (remedy)
             {
                 xRemedyTabPage.PageVisible = false;
             }
             else
             {
                 xRemedy.Text = remedyText;
             }

             if (advanced)
             {
                 xAdvancedTabPage.PageVisible = false;
             }
             else
             {
                 xAdvanced.Text = advancedText;
             }

             return true;
         }

         private void PrepareSendReportButton()
         {
             // The mail button stays only when there are details, a message that allows a report,
             // CIV is off and ShowMailButton is true.
             if (!showDetails || message == null || !message.AllowSendReport || OptimaContext.CIV || !ShowMailButton)
             {
                 buttonSendMail.Visible = false;
                 // Widens xMessage to end where the hidden button's right edge was. Example:
                 // button Right 400 and message Left 60 give a width of 340.
                 xMessage.Width = buttonSendMail.Bounds.Right - xMessage.Bounds.Left;
             }
         }

         private void PrepareFaqButton()
         {
             // The FAQ button shows only in the Optima ERP and when ShowFaqButton is true.
             if (!ErpInfo.IsOptima || !ShowFaqButton)
             {
                 buttonFaq.Visible = false;
             }
         }

         /// <summary>
         /// Called only when all detail texts are empty, so the toggle cannot open an empty tab
         /// control.
         /// </summary>
         private void LockUnlockShowDetailsButton()
         {
             this.xShowDetails.Lock(true);
         }

         
         private void ExpandedMode()
         {
             xDetails.Visible = true;
             // The first expansion records the form's current Height as the expanded height; later
             // expansions reuse it.
             if (resetHeight)
             {
                 withDetailsHeight = Height;
                 resetHeight = false;
             }
             // Caps the form at the current width and the expanded height.
             MaximumSize = new Size(Width, withDetailsHeight);
             Height = withDetailsHeight;
             
             // Clears each text selection, like OnShown does for xMessage.
             xReason.SelectionLength = 0;
             xRemedy.SelectionLength = 0;
             xAdvanced.SelectionLength = 0;

             xShowDetails.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.HideDetails;
         }

         private void CollapsedMode(bool initial)
         {
             xDetails.Visible = false;
             // The initial call sets no MaximumSize, and later collapses cap it at the collapsed
             // height.
             if (!initial)
             {
                 MaximumSize = new Size(Width, withoutDetailsHeight);
             }

             // On the initial call withoutDetailsHeight has not been recorded yet.
             Height = withoutDetailsHeight;
             if (initial)
             {
                 // Whatever Height the form takes after the assignment becomes the collapsed
                 // height that later collapses restore.
                 withoutDetailsHeight = Height;
             }

             xShowDetails.Text = Optima.Common.View.WinForms.ViewResources.MessageViewResources.ShowDetails;
         }

         /// <summary>
         /// Checked state drives the layout: checked expands the details area, unchecked collapses
         /// it.
         /// </summary>
         private void xShowDetails_CheckedChanged(object sender, EventArgs e)
         {
             if (xShowDetails.Checked)
             {
                 ExpandedMode();
             }
             else
             {
                 CollapsedMode(false);
             }
         }

         private void buttonX_Click(object sender, EventArgs e)
         {
             // The unboxing "as" gives null when Tag holds no MessageButtons, so
             // SelectedMessageButton then falls back to showButton.
             dialogResult = ((Control)sender).Tag as MessageButtons?;
         }

         private void ShowRememberAnwser()
         {
             xRememberAnswerCheckBox.Visible = true;
             // Offset is the checkbox height plus its top and bottom margins. Example: 20 + 3 + 3
             // moves each control below down by 26 pixels.
             var height = xRememberAnswerCheckBox.Height + xRememberAnswerCheckBox.Margin.Top + xRememberAnswerCheckBox.Margin.Bottom;
             this.buttonFaq.Location = new Point(this.buttonFaq.Location.X, this.buttonFaq.Location.Y + height);
             this.xButtonsPanel.Location = new Point(this.xButtonsPanel.Location.X, this.xButtonsPanel.Location.Y + height);
             this.xShowDetails.Location = new Point(this.xShowDetails.Location.X, this.xShowDetails.Location.Y + height);
             this.xAdvanced.Location = new Point(this.xAdvanced.Location.X, this.xAdvanced.Location.Y + height);
             this.xDetails.Location = new Point(this.xDetails.Location.X, this.xDetails.Location.Y + height);
         }


         private void Init()
         {
             // Skipped in design mode, so the designer keeps the raw template.
             if (!DesignModeCheck.DesignMode)
             {
                 this.Text = ErpResources.ReplaceDefaultErpName(Text);
             }
         }

         /// <summary>
         /// Escape closes the form only when SetButton has assigned a Cancel button.
         /// </summary>
         protected override bool CloseOnEscape
         {
             get { return CancelButton != null; }
         }

         /// <summary>
         /// Logs the formatted title, the message text, the buttons and the form's DialogResult at
         /// info level.
         /// </summary>
         protected override void OnClosed(EventArgs e)
         {
             base.OnClosed(e);
             if (Log.IsInfoEnabled)
             {
                 Log.InfoFormat("Message View Closed - Title: {0}, Message: {1}, Buttons: {2}, Result: {3}", Text, message.MessageText, message.Buttons, DialogResult);
             }
         }

         /// <summary>
         /// Uses the id from the OptimaMessage constructor; the other constructors leave it at its
         /// default value.
         /// </summary>
         private void buttonFaq_Click(object sender, EventArgs e)
         {
             OptimaContext.Instance.HelpRunner.Run(this.optimaMessageId);
         }

         protected override bool ProcessDialogKey(Keys keyData)
         {
             // Any key other than a bare Escape (modifiers included) returns false, so only Escape
             // reaches the dialog-key handling.
             if (OnlyEscKeyIsActive)
             {
                 if (!(keyData == Keys.Escape))
                 {
                     return false;
                 }
             }
             // Arrow keys are handled only without Ctrl or Alt; Shift is allowed.
             if ((keyData & (Keys.Control | Keys.Alt)) == Keys.None)
             {
                 switch (keyData & Keys.KeyCode)
                 {
                     case Keys.Left:
                     case Keys.Right:
                     case Keys.Up:
                     case Keys.Down:
                         bool forward = (keyData & Keys.KeyCode) == Keys.Right || (keyData & Keys.KeyCode) == Keys.Down; //use Down and Right Arrows to move forward
                         // The key is consumed only if focus actually moved; otherwise, for
                         // example with focus outside the buttons, the arrow goes to base
                         // handling.
                         if (SelectNextButtonInButtonsPanel(forward))
                         {
                             return true;
                         }
                         break;
                }
            }
             // Mono's message loop runs ProcessDialogKey outside its exception handling, so a click raised by a key
             // (Enter on the FAQ button whose browser cannot start) would leave the modal loop and end the program:
             // the exception goes to Application.ThreadException, as a clicked button's does.
             try
             {
                 return base.ProcessDialogKey(keyData);
             }
             catch (Exception e)
             {
                 Application.OnThreadException(e);
                 return true;
             }
         }

         /// <summary>
         /// Moves focus among the answer buttons and reports whether it moved.
         /// </summary>
         private bool SelectNextButtonInButtonsPanel(bool forward)
         {
             // The In check on ActiveControl runs first. SelectNextControl uses tab-stop controls
             // only, no nesting and wrapping, so Right on the last button returns to the first.
             return ActiveControl.In(xButton1, xButton2, xButton3) && xButtonsPanel.SelectNextControl(this.ActiveControl, forward, true, false, true);
         }
         
	    #region Html Controls - Experimental

        /// <summary>
        /// Set after construction, this limits ProcessDialogKey to Escape.
        /// </summary>
        public bool OnlyEscKeyIsActive { get => onlyEscKeyIsActive; set => onlyEscKeyIsActive = value; }

        /// <summary>
        /// Swaps xMessage for a label that renders HTML and opens clicked links.
        /// </summary>
        public bool IsHtmlMessage
        {
            // False until the label exists.
            get { return uxHtmlMessageLabel?.AllowHtmlString ?? false; }
            set
            {
                // Once the panel and label exist, later sets only swap visibility between them and
                // xMessage.
                if (uxHtmlMessageLabel != null)
                {
                    this.xMessage.Visible = !value;
                    this.uxHtmlMessagePanel.Visible = value;
                }
                else
                {
                    // Setting false before creation only makes sure xMessage is visible.
                    if (value)
                    {
                        // The panel copies xMessage's anchor, dock, location and size, so it takes
                        // its place.
                        uxHtmlMessagePanel = new OpPanel
                        {
                            Anchor = this.xMessage.Anchor,
                            Dock = this.xMessage.Dock,
                            Location = this.xMessage.Location,
                            Size = this.xMessage.Size,
                            Padding = new Padding(3,3,3,3)
                        };

                        // Keeps the panel the same size as xMessage when the form layout changes.
                        this.xMessage.SizeChanged += (sender, e) =>
                        {
                            uxHtmlMessagePanel.Size = this.xMessage.Size;
                        };

                        // Copies xMessage's text at this moment; later changes to xMessage.Text do
                        // not reach the label.
                        uxHtmlMessageLabel = new OpLabel
                        {
                            Text = this.xMessage.Text,
                            Dock = DockStyle.Fill,
                        };

                        uxHtmlMessageLabel.Appearance.Options.UseTextOptions = true;
                        uxHtmlMessageLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
                        uxHtmlMessageLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
                        uxHtmlMessageLabel.AllowHtmlString = true;
                        // Each click on a link opens it through a new UrlRunner.
                        uxHtmlMessageLabel.HyperlinkClick += (sender, e) =>
                        {
                            Optima.Common.Helpers.UrlRunner urlRunner = new UrlRunner(OptimaContext.Instance);
                            urlRunner.Run(e.Link, "");
                        };

                        this.uxHtmlMessagePanel.Controls.Add(uxHtmlMessageLabel);
                        this.Controls.Add(this.uxHtmlMessagePanel);
                    }
                    this.xMessage.Visible = !value;
                    if (uxHtmlMessagePanel != null)
                        this.uxHtmlMessagePanel.Visible = value;
                }
            }
        }
	    #endregion
    }
 }
