/*
 * Lists mailing templates, either e-mail or SMS depending on the TemplateType given to the
 * constructor, lets the user filter them with two check boxes, and opens the matching edit form.
 * The constructor creates a ListaSzablonowMailPresenter for that template type and attaches it,
 * and later the presenter's Template decides which edit view id is returned. Both check boxes send
 * each change to presenter.FilterChanged, and ShowLinked and ShowUnlinked expose their checked
 * state through the view interface. Link mode fixes the filter at unlinked only.
 */
namespace Optima.Common.View.WinForms.Wydruki.EMail
{
    #region Using Directives

    using Optima.Common.Logic.Wydruki.EMail;
    using Optima.Common.View.Wydruki;
    using Optima.Common.View.Wydruki.EMail;
    using Optima.Common.View.Wydruki.EMail.Presenters;

    using System;

    using Optima.Common.View.Presenters;

    using DevExpress.XtraBars;
    using Controls;
    using Optima.Common.View.WinForms.Properties;

    #endregion (Using Directives)

    [ViewAttribute(ViewId.ListaSzablonowMailView)]
    [ProcedureAttribute(ProcedureId.LinkingMailTemplates)]
    public partial class ListaSzablonowMailView : OpListForm, IListaSzablonowMailView
    {
        /// <summary>
        /// Only builds the controls; no context, printout arguments or presenter are set.
        /// </summary>
        public ListaSzablonowMailView()
        {
            this.InitializeComponent();
        }

        #region Fields

        private ListaSzablonowMailPresenter presenter;
        private ViewContext viewContext;
        private PrintoutsContextEventArgs contextEventArgs;
        private bool linkMode;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// The args are kept only so that edit forms opened from this list can be given them in
        /// CreateEditForm.
        /// </summary>
        public ListaSzablonowMailView(ViewContext context, PrintoutsContextEventArgs args, TemplateType template)
            : base(context)
        {
            this.InitializeComponent();
            this.viewContext = context;
            this.contextEventArgs = args;
            presenter = new ListaSzablonowMailPresenter(this, template);
            this.AttachPresenter(presenter);
            // TemplateType.Mail gets the e-mail title and status message; any other value gets the
            // SMS ones.
            if (template == TemplateType.Mail)
            {
                this.uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.ListaSzablonowMailView_Lista_szablonow_e_mail);
                Text = Wydruki_Resources.ListaSzablonowMailView_Lista_szablonow_e_mail;
            }
            else
            {
                this.uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.ListaSzablonowMailView_Lista_szablonow_SMS);
                Text = Wydruki_Resources.ListaSzablonowMailView_Lista_szablonow_SMS;
            }
        }
        #endregion

        #region Properties

        /// <inheritdoc />
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs after base.OnShown so that the SMS ribbon item is hidden once the form is on
            // screen.
            this.uxSmsButtonItem.Visibility = BarItemVisibility.Never;
        }
        public bool LinkMode
        {
            get
            {
                return linkMode;
            }
            set
            {
                linkMode = value;
                // True forces the filter to unlinked templates only and makes both check boxes
                // read-only, so the user cannot change it. Writing the Checked values can raise
                // CheckedChanged, which refilters through the presenter. False only stores the
                // flag.
                if (value)
                {
                    ShowLinked = false;
                    ShowUnlinked = true;
                    this.uxShowLinked.ReadOnly = true;
                    this.uxShowUnlinked.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Zmiennej numer procedury źródłowej.
        /// </summary>
        private int linkProcId;

        /// <inheritdoc />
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

        /// <inheritdoc />
        public bool ShowLinked
        {
            // Reads and writes the check box directly, so assigning here behaves like a user click
            // and can trigger FilterChanged.
            get { return uxShowLinked.Checked; }
            set { uxShowLinked.Checked = value; }
        }
        /// <inheritdoc />
        public bool ShowUnlinked
        {
            get { return uxShowUnlinked.Checked; }
            set { uxShowUnlinked.Checked = value; }
        }
        #endregion Properties

        #region Methods
        private void uxShowUnlinked_CheckedChanged(object sender, EventArgs e)
        {
            presenter.FilterChanged();
        }

        private void uxShowLinked_CheckedChanged_1(object sender, EventArgs e)
        {
            presenter.FilterChanged();
        }

        /// <summary>
        /// Overrides the designer's EditViewId: Template Mail gives MailingTemplateView, and
        /// anything else, such as SMS, gives MailingTemplateViewSMS.
        /// </summary>
        protected override ViewId GetEditViewId(GetEditViewIdEventArgs e)
        {
            if (presenter.Template != TemplateType.Mail)
                return ViewId.MailingTemplateViewSMS;

            return ViewId.MailingTemplateView;
        }

        protected override OpEditForm CreateEditForm(GetEditViewIdEventArgs e)
        {
            OpEditForm result = base.CreateEditForm(e);
            // Forms that do not implement IEdycjaSzablonuMailView are returned unchanged; the
            // others first get the stored printout context with false.
            if (result is IEdycjaSzablonuMailView)
            {
                ((IEdycjaSzablonuMailView)result).InitParameters(this.contextEventArgs, false);
            }

            return result;
        }
        #endregion Methods
    }
}
