using Optima.Common.DataAccess;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;
using System;
using System.Linq;
using System.Text;

namespace Optima.Common.Logic.Services
{
	/// <summary>
	/// Serwis tworzący relacje pomiędzy dokumentami systemu Optima.
	/// </summary>
	public class DokRelacjeService
	{
		private readonly IDataContext _dataContext;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="dataContext">Kontekst danych.</param>
		public DokRelacjeService(IDataContext dataContext)
		{
			_dataContext = dataContext;
		}

		/// <summary>
		/// Tworzy relację pomiędzy dokumentem źródłowym a wybranym nowym (lub EDIGuid nowego).
		/// </summary>
		/// <param name="parentTyp">Optima Type dokumentu źródłowego.</param>
		/// <param name="parentId">Id dokumentu źródłowego.</param>
		/// <param name="dokumentTyp">Optima Type dokumentu nowego.</param>
		/// <param name="dokumentId">Id nowego dokumentu.</param>
		public void InsertIntoDokRelacje(OptimaType parentTyp, int parentId, OptimaType dokumentTyp, int dokumentId)
		{
			InsertIntoDokRelacje(parentTyp, parentId, dokumentTyp, dokumentId, string.Empty, 0);
		}

		/// <summary>
		/// Tworzy relację pomiędzy dokumentem źródłowym a wybranym nowym (lub EDIGuid nowego).
		/// </summary>
		/// <param name="parentTyp">Optima Type dokumentu źródłowego.</param>
		/// <param name="parentId">Id dokumentu źródłowego.</param>
		/// <param name="dokumentTyp">Optima Type dokumentu nowego.</param>
		/// <param name="dokumentId">Id nowego dokumentu.</param>
		/// <param name="guid">EDIGuid nowego dokumentu. Wymagany dla generacji dok. asortymentowych (WZ, FV lub PA z Tylko produkty). Można przekazać empty tylko w przypadku faktur multiMag.</param>
		public void InsertIntoDokRelacje(OptimaType parentTyp, int parentId, OptimaType dokumentTyp, int dokumentId, string guid)
		{
			InsertIntoDokRelacje(parentTyp, parentId, dokumentTyp, dokumentId, guid, 0);
		}

		/// <param name="flaga">0 - domyslnie, reszta jak jest informacja od id operacji; -1 - generacja przez operacje, dla ktorej nie ma odpowiednika w operacjach</param>
		public void InsertIntoDokRelacje(OptimaType parentTyp, int parentId, OptimaType dokumentTyp, int dokumentId, string guid, int flaga)
		{
			// An empty statement means one of the type or id arguments was zero, so nothing is
			// sent to the database and the call silently does nothing.
			string sqlInsert = Insert((int)parentTyp, parentId, (int)dokumentTyp, dokumentId, guid, flaga);

			if (!sqlInsert.IsNullOrEmpty())
			{
				_dataContext.SqlUtils.GetSqlString(sqlInsert, false);
			}
		}

		[System.ComponentModel.Localizable(false)]
		private string Insert(
			int parentTyp,
			int parentId,
			int dokumentTyp,
			int dokumentId,
			string guid,
			int flaga)
		{
			// A zero type or id cannot identify a document, so no relation is recorded for it.
			if (parentTyp == 0
				|| parentId == 0
				|| dokumentTyp == 0
				|| dokumentId == 0)
			{
				return string.Empty;
			}

			// Braces are stripped first so that "{x}" and "x" give the same stored value and the
			// duplicate check compares like with like.
			guid = RemoveCurlyBrackets(guid);

			var sb = new StringBuilder();
			// The existence check makes repeated calls with the same arguments insert only one
			// row.
			sb.Append("IF NOT EXISTS( SELECT * FROM CDN.DokRelacje WHERE");
			sb.AppendFormat(" DoR_ParentTyp = {0}", parentTyp);
			sb.AppendFormat(" AND DoR_ParentId = {0}", parentId);
			sb.AppendFormat(" AND DoR_Flaga = {0}", flaga);
			sb.AppendFormat(" AND DoR_DokumentTyp = {0}", dokumentTyp);
			sb.AppendFormat(" AND DoR_DokumentId = {0}", dokumentId);
			// With no guid the check ignores DoR_ParentGUID entirely, so an existing row with any
			// guid counts as a duplicate.
			if (!guid.IsNullOrEmpty())
			{
				sb.AppendFormat(" AND DoR_ParentGUID = {0}", guid.ToSql());
			}
			sb.Append(")");
			sb.AppendLine(" INSERT INTO [CDN].[DokRelacje]([DoR_ParentTyp],[DoR_ParentId],[DoR_DokumentTyp],[DoR_DokumentId],[DoR_Flaga], [DoR_ParentGUID])");
			// An empty guid is stored as NULL rather than as an empty string.
			sb.AppendFormat(" VALUES({0}, {1}, {2}, {3}, {4}, {5})", parentTyp, parentId, dokumentTyp, dokumentId, flaga,
				guid.IsNullOrEmpty() ? "NULL" : guid.ToSql());

			return sb.ToString();
		}

		[System.ComponentModel.Localizable(false)]
		private string RemoveCurlyBrackets(string guid)
		{
			if (guid.IsNullOrEmpty())
			{
				return string.Empty;
			}
			// Only a value wrapped on both ends is trimmed; "{x" stays as it is.
			if (guid.StartsWith("{") && guid.EndsWith("}"))
			{
				return guid.Sub(1, guid.Length - 2);
			}
			return guid;
		}
	}
}
