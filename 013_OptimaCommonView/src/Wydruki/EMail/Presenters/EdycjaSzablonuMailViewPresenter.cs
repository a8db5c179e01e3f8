/*
 * Drives the edit window for an e-mail template of one TemplateType. OnLoad creates, loads or
 * clones an EMailTemplate. When the view has a linked procedure id, it also sets the view's
 * default flag from cdn.MailSzablonyDomyslne, then hands the template to the view. TrySave copies
 * body, account and recipients from the view and saves, linking the template to the procedure if
 * requested. It then stores the new ID as ItemKey and rewrites the default-template row for that
 * procedure. OnLoad must run before TrySave and GetSessionItemKey, because both read the template
 * it sets.
 */
using CDNBase;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Wydruki.EMail;
using Optima.Common.View.Presenters;
using Optima.Common.View.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Optima.Common.View.Wydruki.EMail.Presenters
{
    public class EdycjaSzablonuMailViewPresenter : KeyEditPresenter<IEdycjaSzablonuMailView>
    {
        private EMailTemplatesRepository _eMailTemplatesRepository;
        private readonly TemplateType _templateType;
        private EMailTemplate _eMailTemplate;

        public EdycjaSzablonuMailViewPresenter(IEdycjaSzablonuMailView view, TemplateType templateType)
          : base(view)
        {
            this._templateType = templateType;
        }

        /// <summary>
        /// Created on first read with the presenter's template type and then reused, so every
        /// template this presenter builds shares one repository.
        /// </summary>
        private EMailTemplatesRepository EMailTemplatesRepos
        {
            get => this._eMailTemplatesRepository ?? (this._eMailTemplatesRepository = new EMailTemplatesRepository(this._templateType));
            set => this._eMailTemplatesRepository = value;
        }

        private bool IsSpvMode => this.Context.SupervisorMode;

        protected override void OnLoad()
        {
            base.OnLoad();
            // A plain add starts from ID 0 with fresh author data. Edit and clone both load the
            // existing template from ItemKey, which is cast to int.
            if (this.View.EditMode == EditMode.Add && !this.View.Clone)
            {
                this._eMailTemplate = new EMailTemplate(0, this.EMailTemplatesRepos, this._templateType);
                this.SetLogInfo(this._eMailTemplate);
            }
            else
            {
                this._eMailTemplate = new EMailTemplate((int)this.View.ItemKey, this.EMailTemplatesRepos, this._templateType);
                this._eMailTemplate.LoadFullData();
                if (this.View.LinkProcId.HasValue)
                {
                    // Looks up which template is the default for the linked procedure, for
                    // operator 0 and this template type. ISNULL maps a null id to 0. The checkbox
                    // is ticked only when that id equals the loaded template's ID.
                    string cmdText = string.Format("SELECT ISNULL(MSzD_MSzID,0) FROM cdn.MailSzablonyDomyslne WHERE MSzD_ProcID = {0} AND MSzD_OpeID = 0 AND MSzD_Typ={1}", this.View.LinkProcId, (int)this._templateType);
                    this.View.Domyslny = this.Context.Data.SqlUtils.GetSqlInt(cmdText, true, new SqlParameter[0]) == this._eMailTemplate.ID;
                }
            }
            // A clone keeps the loaded content but resets ID to 0, appends the localized copy
            // suffix to the name, and replaces the author and modifier data with the current
            // operator and time.
            if (this.View.Clone)
            {
                this._eMailTemplate.ID = 0;
                this._eMailTemplate.Name = this._eMailTemplate.Name + " (" + Properties.Resources.Copy + ")";
                this.SetLogInfo(this._eMailTemplate);
            }
            this.View.SetItem(this._eMailTemplate);
            this.View.CheckReadonlyMode();
        }

        /// <summary>
        /// Sets both the creator and the modifier to the logged-in operator and marks the template
        /// as predefined (1) only in supervisor mode. Each timestamp comes from its own
        /// DateTime.Now call.
        /// </summary>
        private void SetLogInfo(EMailTemplate eMailTemplate)
        {
            eMailTemplate.Predefiniowany = this.IsSpvMode ? 1 : 0;
            eMailTemplate.OpeModID = this.Context.LoginData.Login.OperatorID;
            eMailTemplate.OpeModKod = this.Context.LoginData.Login.OperatorParam.Akronim;
            eMailTemplate.OpeModNazwisko = this.Context.LoginData.Login.OperatorParam.Nazwisko;
            eMailTemplate.OpeZalID = this.Context.LoginData.Login.OperatorID;
            eMailTemplate.OpeZalKod = this.Context.LoginData.Login.OperatorParam.Akronim;
            eMailTemplate.OpeZalNazwisko = this.Context.LoginData.Login.OperatorParam.Nazwisko;
            eMailTemplate.TS_Mod = DateTime.Now;
            eMailTemplate.TS_Zal = DateTime.Now;
        }

        /// <summary>
        /// Maps active e-mail account ids to the text "description [address]". An operator whose
        /// DostepDoKontInnychOperatorow is 0 sees only accounts linked to them through
        /// MailUzytkownicyKont, made distinct because of the join. Any other value lists every
        /// active account.
        /// </summary>
        public Dictionary<int, string> KontaOperatora()
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();
            string cmdText = this.Context.OptimaAccess.LoginInfo.OperatorParam.DostepDoKontInnychOperatorow == 0 ? "SELECT DISTINCT MKE_MKEID, MKE_OpisOd, MKE_EMail FROM CDN.MailUzytkownicyKont JOIN CDN.MailKontaEmail ON MUK_MKEID=MKE_MKEID WHERE MKE_Nieaktywne=0 AND MUK_OpeID=" + this.Context.OptimaAccess.LoginInfo.OperatorID.ToString() : "SELECT MKE_MKEID, MKE_OpisOd, MKE_EMail FROM CDN.MailKontaEmail WHERE MKE_Nieaktywne=0";
            foreach (DataRow row in (InternalDataCollectionBase)this.Context.Data.SqlUtils.GetSqlDataTable(cmdText, true).Rows)
                dictionary.Add(Convert.ToInt32(row["MKE_MKEID"]), string.Format("{0} [{1}]", row["MKE_OpisOd"], row["MKE_EMail"]));
            return dictionary;
        }

        protected override bool TrySave(bool requestClose)
        {
            this._eMailTemplate.Body = this.View.TemplateTextContet;
            this._eMailTemplate.DefaultMKEID = this.View.DefaultMKEID;
            this._eMailTemplate.Do = this.View.Do;
            this._eMailTemplate.Dw = this.View.Dw;
            this._eMailTemplate.Udw = this.View.Udw;
            // Linking goes through the repository only when the view asks for add-and-link and a
            // procedure id is present. Otherwise the template saves itself.
            if (this.View.AddAndLink && this.View.LinkProcId.HasValue)
                this.EMailTemplatesRepos.SaveAndLinkTemplate(this._eMailTemplate, this.View.LinkProcId.Value);
            else
                this._eMailTemplate.Save();
            // Runs after saving so that a new or cloned template, which started with ID 0, is
            // keyed by the ID it has after the save.
            this.View.ItemKey = this._eMailTemplate.ID;
            if (this.View.LinkProcId.HasValue)
            {
                // When the template is marked as default, every existing default for this
                // procedure, operator 0 and type is deleted before the insert, so this code leaves
                // at most one such row. When it is not marked, only a row pointing at this
                // template is removed, and another template's default stays.
                if (this.View.Domyslny)
                {
                    string cmdText1 = string.Format("DELETE FROM cdn.MailSzablonyDomyslne WHERE MSzD_ProcID = {0} AND MSzD_OpeID = 0 AND MSzD_Typ={1}", this.View.LinkProcId, (int)this._templateType);
                    this.Context.Data.SqlUtils.ExecuteSqlQuery(cmdText1, true);
                    string cmdText2 = string.Format("INSERT INTO cdn.MailSzablonyDomyslne(MSzD_MSzID, MSzD_ProcID, MSzD_OpeID, MSzD_Typ) VALUES({0}, {1}, 0, {2})", this._eMailTemplate.ID, this.View.LinkProcId, (int)this._templateType);
                    this.Context.Data.SqlUtils.ExecuteSqlQuery(cmdText2, true);
                }
                else
                {
                    string cmdText = string.Format("DELETE FROM cdn.MailSzablonyDomyslne WHERE MSzD_MSzID = {0} AND MSzD_ProcID = {1} AND MSzD_OpeID = 0 AND MSzD_Typ={2}", this._eMailTemplate.ID, this.View.LinkProcId, (int)this._templateType);
                    this.Context.Data.SqlUtils.ExecuteSqlQuery(cmdText, true);
                }
            }
            // The base save runs last, after the template and default rows are written.
            return base.TrySave(requestClose);
        }

        /// <summary>
        /// Returns 0 for an add or clone that has not been saved yet.
        /// </summary>
        protected override object GetSessionItemKey() => this._eMailTemplate.ID;

        /// <summary>
        /// Picks the word form by length: 1 uses the znak resource, 2 to 4 use znaki, and 0 or 5
        /// and above use wiele_znakow. For example, a length of 3 gives the znaki form and a length
        /// of 12 gives wiele_znakow.
        /// </summary>
        public string TextCounterDescription(string message)
        {
            int length = message.Length;
            string str = Properties.Resources.EdycjaSzablonuMailViewPresenter_wiele_znakow;
            if (length == 1)
                str = Properties.Resources.EdycjaSzablonuMailViewPresenter_znak;
            else if (length > 1 && length < 5)
                str = Properties.Resources.EdycjaSzablonuMailViewPresenter_znaki;
            return string.Format(Properties.Resources.EdycjaSzablonuMailViewPresenter_Szablon_zawiera_0_1, length, str);
        }
    }
}
