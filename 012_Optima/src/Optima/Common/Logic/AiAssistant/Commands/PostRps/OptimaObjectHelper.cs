/*
 * Static helpers that find Optima records from text keys. Each Get…Id method queries a data reader
 * built on OptimaContext.Instance, passing the key as an NVarChar SQL parameter, and reads back
 * one integer id. The object-returning wrappers treat zero as "not found" and return null.
 * Otherwise they load the record through the caller's session with GetOptimaObject. The id query
 * therefore runs outside the session that later loads the object.
 */
namespace Optima.Common.Logic.AiAssistant.Commands.PostRps {
    using CDNBase;
    using CDNKH;
    using CDNRVAT;
    using Optima.Common.Logic.DataReaders.Ksiegowosc;
    using Optima.Common.Logic.OptimaEntity;
    using SmartAssembly.Attributes;

    [DoNotPrune, DoNotPruneType]
    class OptimaObjectHelper {
        public static object GetOptimaObject(AdoSessionClass session, OptimaTables table, int id) {
            // The filter is built as "<id column>=<id>" from the table's metadata. The id is an
            // int, so no quoting is needed.
            return session.CreateObject(table.Name(), string.Format("{0}={1}", table.Id(), id));
        }

        public static int GetVATIdByDokNumber(string NumerDok) {
            var accList = new VaNListaDataReader(OptimaContext.Instance);
            System.Data.SqlClient.SqlParameter NumerDokPar = new System.Data.SqlClient.SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = NumerDok };

            // LIKE with wildcards on both sides matches any VAT entry whose document field
            // contains the text, so a short number such as "12" can match many records.
            int tablicaId = ((Optima.Common.Logic.DataReaders.IDataReaderQueryResult)accList.Select(OptimaTables.VAT.Id()).FromDefaultSource().Where("VaN_Dokument LIKE '%' +@NumerDok+ '%'")).GetSqlInt(NumerDokPar);
            return tablicaId;
        }

        public static VAT GetVATByDokNumber(string NumerDok, AdoSessionClass session) {
            int Id = GetVATIdByDokNumber(NumerDok);
            if (Id != 0) {
                return (VAT)GetOptimaObject(session, OptimaTables.VAT, Id);
            }
            return null;
        }

        public static int GetKontoIdByKontoNumer(string numerKonta) {
            var accList = new ListaKontKsiegowychDataReader(OptimaContext.Instance);
            System.Data.SqlClient.SqlParameter numerKontaPar = new System.Data.SqlClient.SqlParameter("@numerKonta", System.Data.SqlDbType.NVarChar) { Value = numerKonta };

            // Unlike the VAT lookup, the account number must match exactly.
            int tablicaId = ((Optima.Common.Logic.DataReaders.IDataReaderQueryResult)accList.Select(OptimaTables.KontoKsiegowe.Id()).FromDefaultSource().Where("Acc_Numer = @numerKonta")).GetSqlInt(numerKontaPar);
            return tablicaId;
        }

        public static Konto GetKontoNrByKontoNumer(string numer, AdoSessionClass session) {
            int Id = GetKontoIdByKontoNumer(numer);
            // Zero is the only value treated as "not found" here. Any non-zero id is loaded.
            if (Id != 0) {
                return (Konto)GetOptimaObject(session, OptimaTables.KontoKsiegowe, Id);
            }
            return null;
        }

        /// <summary>
        /// Requires an exact match on the full number of the additional-register entry.
        /// </summary>
        public static int GetEwidencjaDodIdByEdnNumerPelny(string numer) {
            var ewList = new EDNListaDataReader(OptimaContext.Instance);
            System.Data.SqlClient.SqlParameter numerPar = new System.Data.SqlClient.SqlParameter("@numer", System.Data.SqlDbType.NVarChar) { Value = numer };

            int tablicaId = ((Optima.Common.Logic.DataReaders.IDataReaderQueryResult)ewList.Select(OptimaTables.EwidencjaDodatkowa.Id()).FromDefaultSource().Where("EDN_NumerPelny = @numer")).GetSqlInt(numerPar);
            return tablicaId;
        }

        public static EwidencjaDodatkowa GetEdnByNumer(string numer, AdoSessionClass session) {
            int Id = GetEwidencjaDodIdByEdnNumerPelny(numer);
            if (Id != 0) {
                return (EwidencjaDodatkowa)GetOptimaObject(session, OptimaTables.EwidencjaDodatkowa, Id);
            }
            return null;
        }
    }
}
