/*
 * Mail parameters for one automat: the mail account, the sending mode, the recipient, the list of
 * printouts, the procedure and template IDs, and the flag saying the item was created by an
 * automat. Through the base constructor, defaults are set first, and then the account ID and
 * sending mode are read from the automat's CrmAutomatyWind row. CheckKontoId is called separately
 * to make sure the loaded account is set and active, and it throws OptimaMessageException
 * otherwise.
 */
using Optima.Common.Helpers;

namespace Optima.Common.Logic.ExternalApp
{
    public class SoaMailParams : SoaConfigParams
    {
        private int kontoId;
        private Optima.Common.Logic.Mail.EmailSenderlWysylkaEnum wysylka;
        private string adresat;
        private System.Collections.Generic.List<string> wydruki;
        private int procedureId;
        private bool utworzonyPrzezAutomat;
        private int szablonId;

        /// <summary>
        /// The base constructor has already run InitializeProperties and GetFromDataBase by the
        /// time this body runs, so Wydruki is created only after the database values are loaded.
        /// </summary>
        public SoaMailParams(OptimaContext optimaContext, int automatId, string konfiguracjaPath = "")
          : base(optimaContext, automatId)
        {
            this.Wydruki = new System.Collections.Generic.List<string>();
        }

        public int KontoId
        {
            get
            {
                return this.kontoId;
            }
            set
            {
                this.kontoId = value;
            }
        }

        public Optima.Common.Logic.Mail.EmailSenderlWysylkaEnum Wysylka
        {
            get
            {
                return this.wysylka;
            }
            set
            {
                this.wysylka = value;
            }
        }

        public string Adresat
        {
            get
            {
                return this.adresat;
            }
            set
            {
                this.adresat = value;
            }
        }

        public System.Collections.Generic.List<string> Wydruki
        {
            get
            {
                return this.wydruki;
            }
            set
            {
                this.wydruki = value;
            }
        }

        public int ProcedureId
        {
            get
            {
                return this.procedureId;
            }
            set
            {
                this.procedureId = value;
            }
        }

        public bool UtworzonyPrzezAutomat
        {
            get
            {
                return this.utworzonyPrzezAutomat;
            }
            set
            {
                this.utworzonyPrzezAutomat = value;
            }
        }

        public int SzablonId
        {
            get
            {
                return this.szablonId;
            }
            set
            {
                this.szablonId = value;
            }
        }

        /// <summary>
        /// Defaults used before the database read, and kept when the read does not return exactly
        /// two values. The default sending mode is immediate sending, and UtworzonyPrzezAutomat is
        /// true.
        /// </summary>
        protected override void InitializeProperties(int automatId)
        {
            this.KontoId = 0;
            this.Wysylka = Optima.Common.Logic.Mail.EmailSenderlWysylkaEnum.WysylkaNatychmiast;
            this.ProcedureId = 0;
            this.SzablonId = 0;
            this.UtworzonyPrzezAutomat = true;
            this.Adresat = string.Empty;
        }

        /// <summary>
        /// The query must return exactly two values, account ID and sending mode, in that order. A
        /// null result or any other count leaves the defaults in place. The mode is cast straight
        /// from the stored integer.
        /// </summary>
        protected override void GetFromDataBase(int automatId)
        {
            object[] sqlValues = this.DataContext.SqlUtils.GetSqlValues(this.ParamsQuery(automatId));
            if (sqlValues == null || sqlValues.Length != 2)
                return;
            this.KontoId = sqlValues[0].GetInt();
            this.Wysylka = (Optima.Common.Logic.Mail.EmailSenderlWysylkaEnum)sqlValues[1].GetInt();
        }

        /// <summary>
        /// The checks run in order. A KontoId of 0 or less throws the "account required" message
        /// with the config path. An account marked inactive throws a second message that carries
        /// the account name and the path. Otherwise the method returns quietly.
        /// </summary>
        public void CheckKontoId(string konfiguracjaPath)
        {
            if (this.KontoId <= 0)
                throw new Optima.Common.Exceptions.OptimaMessageException(Optima.Common.OptimaMessageId.MsgAutomatSoaMailKontoRequired, new Optima.Common.MessageParameter(Optima.Common.MessageParameters.Path, konfiguracjaPath));
            if (!this.IsIdMailAccountInactive(this.KontoId))
                return;
            string mailAddress = this.GetMailAddress(this.KontoId);
            throw new Optima.Common.Exceptions.OptimaMessageException(Optima.Common.OptimaMessageId.MsgAutomatSoaMailKontoInactive, new Optima.Common.MessageParameter("%email", mailAddress), new Optima.Common.MessageParameter("%configPath", konfiguracjaPath));
        }

        /// <summary>
        /// The account counts as inactive only when MkE_Nieaktywne equals 1.
        /// </summary>
        private bool IsIdMailAccountInactive(int kontoId)
        {
            string sql = "SELECT TOP 1 MkE_Nieaktywne FROM cdn.MailKontaEMail WHERE MKE_MKEID = @id";
            return this.optimaContext.Data.SqlUtils.GetSqlInt(sql, true, new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int)
            {
                Value = kontoId
            }) == 1;
        }

        /// <summary>
        /// MkE_Nazwa is the value passed as %email in the inactive-account message.
        /// </summary>
        private string GetMailAddress(int kontoId)
        {
            string sql = "SELECT TOP 1 MkE_Nazwa FROM cdn.MailKontaEMail WHERE MKE_MKEID = @id";
            return this.optimaContext.Data.SqlUtils.GetSqlString(sql, true, new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int)
            {
                Value = kontoId
            });
        }

        /// <summary>
        /// Column order must match the indexes read in GetFromDataBase: index 0 is the account ID
        /// and index 1 is the sending mode.
        /// </summary>
        protected override string ParamsQuery(int itemId)
        {
            return "SELECT CrAK_MailKontoId, CrAK_MailWysylka FROM cdn.CrmAutomatyWind WHERE CrAK_CrakID = " + itemId.ToString();
        }
    }
}
