/*
 * Looks up accounting records by number with parameterized SQL and loads them as session objects.
 * Each Count method selects the record's key column from its default source and returns the
 * integer from GetSqlInt. The matching Find method treats 0 as not found and returns null;
 * otherwise it passes the value as the key to FindDocumentObject. Column and object names come
 * from DocumentObjectTypes.
 */
using System.Data.SqlClient;
using Optima.Common.Logic.DataReaders.Ksiegowosc;
using Optima.Common.Logic.DataReaders;
using Optima.Common.Logic;
using Optima.Common;
using SmartAssembly.Attributes;
using static DocumentObjectMapping.DocumentObjectTypes;

namespace VatDocumentData;
[DoNotPrune]
[DoNotPruneType]
internal class VatDocumentRepository
{
	#region 
	public static object FindDocumentObject(CDNBase.AdoSessionClass session, DocumentObjectMapping.DocumentObjectTypes.DocumentObjectKind type, int id)
	{
		// Builds the CreateObject filter from the mapping. For example, RejestrVat with id 42
		// becomes "VaN_VaNId=42" on "CDN.RejestryVAT".
		return session.CreateObject(Name(type), $"{Id(type)}={id}");
	}
	#endregion

	#region Ksiegowosc
	public static int CountVatDocumentsByNumber(string @dokument)
	{
		var sqlNumerDok = new System.Data.SqlClient.SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar)
		{
			Value = @dokument
		};

		var sqlRejVatList = new VaNListaDataReader(OptimaContext.Instance);
		// The number is passed as a parameter and wrapped in wildcards, so any document number
		// containing the text matches. Accounts and additional records use exact matches instead.
		return sqlRejVatList
		  .Select(Id(DocumentObjectKind.RejestrVat))
		  .FromDefaultSource()
		  .Where($"VaN_Dokument LIKE '%' +@NumerDok+ '%'")
		  .GetSqlInt(sqlNumerDok);
	}

	public static CDNRVAT.VAT FindVatDocument(string numer, CDNBase.AdoSessionClass ses)
	{
		int rejVatId = CountVatDocumentsByNumber(numer);
		if (rejVatId != 0)
		{
			return (CDNRVAT.VAT)FindDocumentObject(ses, DocumentObjectKind.RejestrVat, rejVatId);
		}

		return null;
	}

	public static int CountAccountsByNumber(string numerKonta)
	{
		var sqlNumerKonta = new SqlParameter("@numerKonta", System.Data.SqlDbType.NVarChar)
		{
			Value = numerKonta
		};

		var sqlAccList = new ListaKontKsiegowychDataReader(OptimaContext.Instance);
		// Matches Acc_Numer exactly through the @numerKonta parameter.
		return sqlAccList
		  .Select(Id(DocumentObjectKind.KontoKsiegowe))
		  .FromDefaultSource()
		  .Where("Acc_Numer = @numerKonta")
		  .GetSqlInt(sqlNumerKonta);
	}

	public static CDNKH.Konto FindAccount(string numerKonta, CDNBase.AdoSessionClass ses)
	{
		int kontoId = CountAccountsByNumber(numerKonta);
		if (kontoId != 0)
		{
			return (CDNKH.Konto)FindDocumentObject(ses, DocumentObjectKind.KontoKsiegowe, kontoId);
		}

		return null;
	}

	public static int CountAdditionalRecordsByNumber(string numer)
	{
		var sqlNumer= new SqlParameter("@numer", System.Data.SqlDbType.NVarChar)
		{
			Value = numer
		};

		var sqlEwiDodList = new EDNListaDataReader(OptimaContext.Instance);
		// Matches the full number EDN_NumerPelny exactly.
		return sqlEwiDodList
		  .Select(Id(DocumentObjectKind.EwidencjaDodatkowa))
		  .FromDefaultSource()
		  .Where("EDN_NumerPelny = @numer")
		  .GetSqlInt(sqlNumer);
	}

	public static CDNRVAT.EwidencjaDodatkowa FindAdditionalRecord(string numer, CDNBase.AdoSessionClass ses)
	{
		int ewiDodId = CountAdditionalRecordsByNumber(numer);
		if (ewiDodId != 0)
		{
			return (CDNRVAT.EwidencjaDodatkowa)FindDocumentObject(ses, DocumentObjectKind.EwidencjaDodatkowa, ewiDodId);
		}

		return null;
	}
	#endregion
}
