/*
 * Duplicates an existing trade or warehouse document found by its full number.
 * CopyTradeDocumentCommand reads "dokument_numer" and asks FindDocumentId to try a chain of
 * SalesDataAccess lookups until one returns a non-zero id. FindDocumentId records a procedure id
 * for that hit in the procedureIds list that ProcedureIds() exposes. After IsEligible passes, the
 * command loads the document in a new session, adds a copy through the DokumentyHaMag collection,
 * saves, and reports the copy's number through DocumentNumberArgs.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using SmartAssembly.Attributes;
using CDNBase;
using CDNHlmn;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using AiAssistantCommands;
using CommandAttributes;
using Sales.Integration;

namespace CopyTradeDocument
{
    [DoNotPruneType]
    [DoNotPrune]
    [AiAssistantCommand(AiAssistantCommandType.CopyTradeDocument)]
    internal class CopyTradeDocumentCommand : LicensedCommandBase<DocumentNumberData.DocumentNumberArgs>
    {
        /// <summary>
        /// Filled by FindDocumentId, which adds at most one id per call; ProcedureIds() returns
        /// this same list.
        /// </summary>
        List<ProcedureId> procedureIds;

        public CopyTradeDocumentCommand()
        {
            procedureIds = new List<ProcedureId>();
        }

        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return procedureIds;
        }

        private static bool HasValue(IDictionary<string, object> arguments, string key)
        {
            return arguments.ContainsKey(key) && arguments[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> arguments, DocumentNumberData.DocumentNumberArgs result)
        {
            if (!HasValue(arguments, "dokument_numer"))
            {
                result.IsEnabled(false);
                return;
            }

            // The requested number is stored first; on success it is replaced by the copy's
            // number.
            string numerPelny = arguments["dokument_numer"].ToString();
            result.SetDocumentNumber(numerPelny);

            SalesDataAccess salesDataAccess = new SalesDataAccess(Context);

            // Zero from FindDocumentId means no lookup matched the number, and the result is
            // disabled.
            int trNId = FindDocumentId(result, salesDataAccess, numerPelny);

            if (trNId == 0)
            {
                result.IsEnabled(false);
                return;
            }

            // Eligibility is checked only after FindDocumentId, so procedureIds already holds the
            // id for the matched lookup when IsEligible runs.
            if (!IsEligible())
            {
                result.IsEnabled(false);
                return;
            }

            using (AdoSessionClass session = (AdoSessionClass)Context.OptimaAccess.CreateSession())
            {
                // Loads the source document by a TrN_TrNID filter built from the id found above.
                var doc = (IDokumentHaMag)session.CreateObject("CDN.DokumentyHaMag", "TrN_TrNID=" + trNId);
                // BlokadaGeneracjiPlatnosciPrzyZapisie(1) and NoVerify = 1 are set on the source
                // before AddNew is given it.
                doc.BlokadaGeneracjiPlatnosciPrzyZapisie(1);
                doc.NoVerify = 1;
                // AddNew on a fresh DokumentyHaMag collection is passed the loaded document and
                // returns the new one, whose NumerPelny is read after session.Save.
                var copy = (IDokumentHaMag)((ICollection)session.CreateObject("CDN.DokumentyHaMag", null)).AddNew(doc);
                session.Save();
                System.GC.KeepAlive(session);
                result.SetDocumentNumber(copy.NumerPelny);
                result.IsEnabled(true);
            }
        }

        /// <summary>
        /// Tries the lookups in a fixed order (invoice, Pa, Ro, Pf, Fz, Zd, Wz, Pz, Rw, Pw, Mm,
        /// Pwp, Pi) and stops at the first non-zero id. The procedure id for a hit is added by the
        /// block after that lookup: an invoice hit adds 25004 at the next step, a Pa hit adds
        /// 29048, and a Pi hit adds 25028 at the end. Example: if only GetRoDocumentIdByNumber
        /// returns 17, the Ro block stores 17, the Pf block's else adds 25039, and 17 is returned.
        /// When every lookup gives zero, zero is returned and nothing is added.
        /// </summary>
        private int FindDocumentId(DocumentNumberData.DocumentNumberArgs documentArgs, SalesDataAccess salesDataAccess, string documentNumber)
        {
            int result;
            result = salesDataAccess.GetInvoiceIdByNumber(documentNumber);

            if (result == 0)
                result = salesDataAccess.GetPaDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25004);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetRoDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)29048);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetPfDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25039);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetFzDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)29110);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetZdDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)29047);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetWzDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25042);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetPzDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25022);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetRwDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25024);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetPwDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25030);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetMmDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25032);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetPwpDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25034);
                return result;
            }

            if (result == 0)
                result = salesDataAccess.GetPiDocumentIdByNumber(documentNumber);
            else
            {
                procedureIds.Add((ProcedureId)25045);
                return result;
            }

            // The last lookup has no following else, so its hit is recorded here.
            if (result > 0)
            {
                procedureIds.Add((ProcedureId)25028);
                return result;
            }

            return result;
        }
    }
}

namespace DocumentNumberData
{
    class DocumentNumberArgs : AiAssistantParameters.FormattedCommandResult
    {
        string documentNumber;

        public string GetDocumentNumber()
        {
            return documentNumber;
        }

        public void SetDocumentNumber(string value)
        {
            documentNumber = value;
        }

        /// <summary>
        /// A single argument, the document number; after a successful copy this is the copy's
        /// number.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[]
            {
                this.GetDocumentNumber()
            };
        }
    }
}
