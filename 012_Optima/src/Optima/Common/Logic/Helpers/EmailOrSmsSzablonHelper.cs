using Optima.Common.Logic.Logistyka;
using System.Collections.Generic;

namespace Optima.Common.Logic.Helpers
{
	using System.ComponentModel;
	using System.Data.SqlClient;

	using Optima.Common.DataAccess;
	using Optima.Common.DataAccess.Logistyka.Resources;
	using Optima.Common.Logic.Utils;

	/// <summary>
	/// EmailOrSmsSzablonHelper
	/// </summary>
	[Localizable(false)]
	public class EmailOrSmsSzablonHelper
	{
		private readonly EmailOrSms m_emailOrSms;
		private readonly IDataContext m_dataContext;
		private ProcedureId m_procedureId;

		/// <summary>
		/// Dla której procedury realizujemy funkcjonalność.
		/// </summary>
		public ProcedureId ProcedureId
		{
			get { return m_procedureId; }
			set { m_procedureId = value; }
		}

		/// <summary>
		/// Tworzy nową instancję klasy <see cref="EmailOrSmsSzablonHelper"/>.
		/// </summary>
		/// <param name="email">EmailOrSms.</param>
		/// <param name="dataContext">Kontekst.</param>
		/// <param name="procedureId">ProcedureId.</param>
		public EmailOrSmsSzablonHelper(EmailOrSms email, IDataContext dataContext, ProcedureId procedureId)
		{
			this.m_emailOrSms = email;
			this.m_dataContext = dataContext;
			this.ProcedureId = procedureId;
		}

		/// <summary>
		/// Sprawdza czy wskazany szablon istnieje
		/// </summary>
		/// <param name="szablonId"></param>
		/// <returns></returns>
		public bool SzablonExists(int szablonId)
		{
			// Id 0 stands for "no template" and always counts as existing; any other id costs a
			// full dictionary load.
			return szablonId == 0 || Szablony().Keys.Contains(szablonId);
		}

        /// <summary>
        /// Pobiera słownik szablonów.
        /// </summary>
        /// <param name="addEmptyItem"></param>
        public IDictionary<int, string> Szablony(bool addEmptyItem = true)
		{
			// Any value other than Email is handled as SMS.
			return this.m_emailOrSms == EmailOrSms.Email
				? this.SzablonyEmail(addEmptyItem)
				: this.SzablonySms(addEmptyItem);
		}

		private IDictionary<int, string> SzablonyEmail(bool addEmptyItem)
		{
			return SlownikiCrm.SzablonyEmail(this.m_dataContext, this.ProcedureId, addEmptyItem);
		}

		private IDictionary<int, string> SzablonySms(bool addEmptyItem)
		{
			return SlownikiCrm.SzablonySms(m_dataContext, this.ProcedureId, addEmptyItem);
		}

		/// <summary>
		/// Komunikat o nieistniejącym szablonie
		/// </summary>
		/// <returns></returns>
		public string SzablonNieIstniejeMessage
		{
			get
			{
				return this.m_emailOrSms == EmailOrSms.Email
					? CrmResources.SzablonNieIstniejeMessage_Szablon_e_mail_wskazany_na_akcji_nie_istnieje
					: CrmResources.SzablonNieIstniejeMessage_Szablon_SMS_wskazany_na_akcji_nie_istnieje;
			}
		}

		/// <summary>
		/// Pobiera z bazy danych ciąg znaków dla szablonu.
		/// </summary>
		/// <param name="szablonId">Szablon.</param>
		/// <param name="columnName">Nazwa kolumny.</param>
		/// <returns></returns>
		public string GetFromSzablon(int szablonId, string columnName)
		{
			// The column name cannot be a parameter, so it is prefixed with MSz_ and each ']' is
			// doubled to keep it inside the bracketed identifier.
			string sql = @"SELECT TOP 1 [MSz_" + (columnName ?? string.Empty).Replace("]", "]]")
					+ @"] FROM [CDN].[MailSzablony] WHERE MSz_MSzID = @szablonId";

			// The template id goes in as a typed int parameter, not as text in the SQL.
			return m_dataContext.SqlUtils.GetSqlString(sql, true,
				new SqlParameter("@szablonId", System.Data.SqlDbType.Int) { Value = szablonId });
		}

	}
}
