/*
 * Defines two immutable composite keys. TwoItemsKey pairs a required int with an optional int and
 * implements value equality, hashing and ==, so it can key dictionaries. TypAndId pairs Typ with
 * Id, offers Equals and GetHashCode, converts implicitly to and from int, and builds SQL WHERE
 * fragments from its values. Its podmiot filters compare the type column with
 * BussinessPodmiotType. For Kontrahent they widen or narrow the id match through the parent link
 * Knt_NadID in CDN.Kontrahenci.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using Optima.Common.Enums;

namespace Optima.Common.Helpers
{
	[DebuggerDisplay("FirstId = {FirstId}, SecondId = {SecondId} ")]
	public class TwoItemsKey : IEquatable<TwoItemsKey>, IId
	{
		private readonly int firstId;
		private readonly int? secondId;

		public int FirstId
		{
			get { return firstId; }
		}

		public int? SecondId
		{
			get { return secondId; }
		}

		public TwoItemsKey(int firstId, int? secondId)
		{
			this.firstId = firstId;
			this.secondId = secondId;
		}

		/// <summary>
		/// A zero FirstId, or a SecondId that satisfies IsNullOrDBNullOrZero, makes the key empty;
		/// IsNotEmpty needs both parts set.
		/// </summary>
		public bool IsEmpty
		{
			get { return FirstId == 0 || SecondId.IsNullOrDBNullOrZero(); }
		}

		public bool IsNotEmpty
		{
			get { return IsEmpty == false; }
		}

		#region IEquatable<TwoItemsKey> Members

		/// <summary>
		/// Keys match when FirstId is equal and the nullable SecondId values are equal, with two
		/// nulls counting as equal. The other == null test goes through the overloaded operator,
		/// which resolves to object.Equals without coming back into this method.
		/// </summary>
		public bool Equals(TwoItemsKey other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			if (other.FirstId == FirstId)
			{
				return other.SecondId.Equals(SecondId);
			}

			return false;
		}
		#endregion

		#region Object overrides

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Requires the exact type, so an instance of a derived type never equals a
			// TwoItemsKey.
			if (obj.GetType() != typeof(TwoItemsKey))
			{
				return false;
			}

			return Equals((TwoItemsKey)obj);
		}

		public override int GetHashCode()
		{
			// unchecked lets FirstId * 401 wrap on overflow. A null SecondId hashes as 0, so (5,
			// null) and (5, 0) share a hash but stay unequal.
			unchecked
			{
				return (FirstId * 401) ^ SecondId.GetHashCode();
			}
		}

        /// <summary>
        /// The two-argument Equals here is object.Equals, which handles null on either side and
        /// then calls the Equals(object) override.
        /// </summary>
        public static bool operator ==(TwoItemsKey left, TwoItemsKey right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(TwoItemsKey left, TwoItemsKey right)
        {
            return !Equals(left, right);

        }

		[Localizable(false)]
		public override string ToString()
		{
			return string.Format("FirstId: {0}, SecondId: {1}", FirstId, SecondId);
		}
		#endregion Object overrides

		#region IId
		/// <summary>
		/// IId exposes only FirstId, so keys that differ only in SecondId report the same Id.
		/// </summary>
		public int Id
		{
			get { return FirstId; }
		}
		#endregion
	}

	[DebuggerDisplay("Typ = {Typ}, Id = {Id} ")]
	[Localizable(false)]
	public class TypAndId : ITypAndId, IId
	{
		private readonly int typDokumentu;
		private readonly int id;

		#region Public propeties

		public int Typ
		{
			get { return typDokumentu; }
		}

		public int Id
		{
			get { return id; }
		}
		#endregion

		#region Ctor

		public TypAndId(int typ, int id)
		{
			typDokumentu = typ;
			this.id = id;
		}

		public TypAndId(BibliotekaDokumentowTyp typ, int id)
		{
			typDokumentu = (int)typ;
			this.id = id;
		}

		public TypAndId(BibliotekaDokumentowTyp typDokumentu)
			: this(typDokumentu, 0)
		{

		}

		public TypAndId(PodmiotType podmiotType, int podmiotID)
			: this((int)podmiotType, podmiotID)
		{

		}

		public TypAndId(OptimaType typDokumentu, int itemId)
			: this((int)typDokumentu, itemId)
		{

		}

		public TypAndId()
			: this(0, 0)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Empty when either part is zero, while IsFullEmpty needs both to be zero; for example,
		/// (0, 5) is empty but not fully empty.
		/// </summary>
		public bool IsEmpty
		{
			get { return Typ == 0 || Id == 0; }
		}

		public bool IsFullEmpty
		{
			get { return Typ == 0 && Id == 0; }
		}

		public bool IsNotEmpty { get { return !IsEmpty; } }
		#endregion

		#region Implicit operators

		/// <summary>
		/// Yields only Id, dropping Typ; a null instance throws NullReferenceException.
		/// </summary>
		public static implicit operator int(TypAndId v)
		{
			return v.Id;
		}

		/// <summary>
		/// The result has Typ 0, so it is always IsEmpty.
		/// </summary>
		public static implicit operator TypAndId(int d)
		{
			return new TypAndId(default(int), d);
		}
		#endregion

		#region IEquatable<TypAndId> Members

		public bool Equals(TypAndId other)
		{
			if (Typ == other.Typ && Id == other.Id)
				return true;
			return false;
		}
		#endregion

		#region Object overrides

		/// <summary>
		/// A null or non-TypAndId argument gives false; otherwise both Typ and Id must match.
		/// </summary>
		public override bool Equals(object obj)
		{
			var castedObj = obj as TypAndId;
			return castedObj != null && Equals(castedObj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// * binds tighter than ^, so Typ 1 and Id 5 give 419 ^ 5 = 422.
				return typDokumentu * 419 ^ id;
			}
		}

		public string HaMagSqlFilter
		{
			get { return string.Format("TrN_TypDokumentu={0} AND TrN_TrNId={1}", Typ, Id); }
		}

		public string KntSqlFilter
		{
			get { return PodSqlFilter("Knt_PodmiotTyp", "Knt_KntId"); }
		}

		public string KntSqlFilterAll
		{
			get { return PodSqlFilterAll("Knt_PodmiotTyp", "Knt_KntId"); }
		}

		public string KntMainCustomerSqlFilter
		{
			get { return GetFromMainCustomerFilterQuery("Knt_PodmiotTyp", "Knt_KntId"); }
		}

		public string PodmiotySqlFilter
		{
			get { return PodSqlFilter("Pod_PodmiotTyp", "Pod_PodId"); }
		}

		public string SqlFilter(string typColumnName, string idColumnName)
		{
			return string.Format("{0} = {1} AND {2} = {3}", typColumnName, Typ, idColumnName, Id);
		}

		public string PodSqlFilter(string typColumnName, string idColumnName)
		{
			return BuildPodSqlFilter(typColumnName, idColumnName, false);
		}

		public string PodSqlFilterAll(string typColumnName, string idColumnName)
		{
			return BuildPodSqlFilter(typColumnName, idColumnName, true);
		}

		/// <summary>
		/// With includeRelated and a Kontrahent Typ, the id condition widens to three sets: the
		/// record itself, every record whose Knt_NadID points to it, and the record its own
		/// Knt_NadID points to. In every other case both columns are compared directly. Example for
		/// Id 7: idColumn IN (SELECT 7 UNION SELECT Knt_KntID ... WHERE Knt_NadID = 7 UNION SELECT
		/// Knt_NadID ... WHERE Knt_KntID = 7).
		/// </summary>
		private String BuildPodSqlFilter(String typColumnName, String idColumnName, Boolean includeRelated = true)
		{
			StringBuilder builder = new StringBuilder();
			if (includeRelated && Typ == (int)PodmiotType.Kontrahent)
			{
				builder.AppendFormat("{0} = {1}", typColumnName, BussinessPodmiotType);
				builder.Append(" AND (");
				builder.AppendFormat("{0} IN (SELECT {1} UNION SELECT Knt_KntID FROM CDN.Kontrahenci WHERE Knt_NadID = {1} UNION SELECT Knt_NadID FROM CDN.Kontrahenci WHERE Knt_KntID = {1})", idColumnName, Id);
				builder.Append("     )");
			}
			else
			{
				builder.AppendFormat("{0} = {1} AND {2} = {3}", typColumnName, BussinessPodmiotType, idColumnName, Id);
			}
			return builder.ToString();
		}
	
		/// <summary>
		/// Maps Wspolnik to Pracownik and Odbiorca to Kontrahent, and passes other types through.
		/// The podmiot filters compare with this value, whereas SqlFilter and HaMagSqlFilter use
		/// Typ as stored.
		/// </summary>
		public int BussinessPodmiotType
		{
			get
			{
				if(Typ == (int)PodmiotType.Wspolnik)
					return (int)PodmiotType.Pracownik;
				else if(Typ == (int)PodmiotType.Odbiorca)
					return (int)PodmiotType.Kontrahent;

				return Typ;
			}
		}

		public bool IsPracownikLubWspolnik
		{
			get { return Typ == (int)PodmiotType.Wspolnik || Typ == (int)PodmiotType.Pracownik; }
		}

		public override string ToString()
		{
			return string.Format("Typ: {0}, Id: {1}", Typ, Id);
		}

		/// <summary>
		/// For a Kontrahent Typ, this matches the id column against the Knt_NadID of record Id when
		/// that link is set and non-zero, and against Id itself otherwise. If no row has Knt_KntId
		/// equal to Id, the subquery yields NULL and the comparison matches nothing.
		/// </summary>
		public String GetFromMainCustomerFilterQuery(string typColumnName, string idColumnName)
		{
			var sb = new StringBuilder();
			if (Typ == (int)PodmiotType.Kontrahent)
			{
				sb.AppendFormat("{0} = {1}", typColumnName, BussinessPodmiotType);
				sb.Append(" AND (");
				sb.AppendFormat("{0} = (SELECT CASE WHEN Knt_NadID IS NULL OR Knt_NadID=0 THEN Knt_KntId ELSE Knt_NadID END FROM CDN.Kontrahenci WHERE Knt_KntId={1})", idColumnName, Id);
				sb.Append("     )");
			}
			else
			{
				sb.AppendFormat("{0} = {1} AND {2} = {3}", typColumnName, BussinessPodmiotType, idColumnName, Id);
			}
			return sb.ToString();
		}
		#endregion

		#region STATIC Methods

		/// <summary>
		/// A typ of Pracownik accepts both Pracownik and Wspolnik items, any other non-zero typ
		/// needs an exact match, and zero lets every item through. Example: items (Pracownik, 3),
		/// (Wspolnik, 4) and (Kontrahent, 5) with Pracownik give "3,4".
		/// </summary>
		public static String ListOfIds(List<TypAndId> items, PodmiotType typ = PodmiotType.None)
		{
			var listOfIds = new StringBuilder();
			foreach (var item in items)
			{
				if (typ == PodmiotType.Pracownik)
				{
					if (typ != 0 && item.Typ != (int)PodmiotType.Pracownik && item.Typ != (int)PodmiotType.Wspolnik)
						continue;
				}
				else if (typ != 0 && item.Typ != (int)typ)
				{
					continue;
				}
				// Each id is followed by a comma, and a non-empty result then goes through
				// RemoveLastChar.
				listOfIds.Append((item.Id + ","));
			}
			var result = listOfIds.ToString();

			if (!result.IsNullOrEmpty())
			{
				result = result.RemoveLastChar();
			}

			return result;
		}

		/// <summary>
		/// Builds the same list from a raw int type: 0 keeps every item, and other values need Typ
		/// to match exactly, with no grouping of Pracownik and Wspolnik.
		/// </summary>
		public static String ListOfIds(List<TypAndId> items, int typ = 0)
		{
			var listOfIds = new StringBuilder();
			foreach (var item in items)
			{
				if (typ == 0 || item.Typ == typ)
					listOfIds.Append((item.Id + ","));
			}
			var result = listOfIds.ToString();

			if (!result.IsNullOrEmpty())
			{
				result = result.RemoveLastChar();
			}

			return result;
		}

		/// <summary>
		/// Reads the columns named Typ and Id from the reader's current row; a null reader returns
		/// null, and DBNull in either column becomes 0.
		/// </summary>
		public static TypAndId FromDataReader(IDataReader reader)
		{
			if (reader == null)
			{
				return null;
			}

			return new TypAndId(GetTypeFromReader(reader, "Typ"), GetId(reader, "Id"));
		}

		private static int GetId(IDataReader reader, string columnName)
		{
			int ordinal = reader.GetOrdinal(columnName);
			if (!reader.IsDBNull(ordinal))
			{
				return reader.GetInt32(ordinal);
			}
			return 0;
		}

		private static int GetTypeFromReader(IDataReader reader, string columnName)
		{
			int ordinal = reader.GetOrdinal(columnName);
			if (!reader.IsDBNull(ordinal))
			{
				// Typ is read with GetInt16, unlike Id with GetInt32, so the Typ column must come
				// back as a 16-bit integer.
				return reader.GetInt16(ordinal);
			}
			return 0;
		}
		#endregion
	}
}
