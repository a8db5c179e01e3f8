/*
 * Copies an existing trade document, identified by its number, into a new document. ExecuteCore
 * requires the number, then runs a chain of ResolveDocumentGrouping checks that turns the number
 * into a document id. The first check that returns a non-zero id ends the chain and appends its
 * matching procedure id to the list behind AssociatedProcedureIds. If an id was found and
 * CheckOptionalParameters passes, the source document is loaded in a session and passed to AddNew.
 * The new document is then saved and its full number is reported.
 */
namespace Optima.Common.Logic.AiAssistant.Commands.PostRps {
    using System.Collections.Generic;
    using Optima.Common;
    using Optima.Common.Logic.AiAssistant;
    using SmartAssembly.Attributes;

    /// <summary>
    /// Komenda umożliwia kopiowanie dokumentu handlowego
    /// </summary>
    [DoNotPrune]
    [AiAssistantCommand(AiAssistantCommandType.CopyTradeDocument)]
    [DoNotPruneType]
    class CopyTradeDocumentCommand : PostRpsCommand<CopyTradeDocumentResult> {
        /// <summary>
        /// Created empty in the constructor and only ever appended to. If one instance runs several
        /// times, the entries build up across runs.
        /// </summary>
        private List<ProcedureId> _associatedProcedureIds;

        /// <summary>
        /// The list stays empty until TestoweProceduryScaleniaDokumentow records a matching check.
        /// </summary>
        public override IReadOnlyCollection<ProcedureId> AssociatedProcedureIds => _associatedProcedureIds;

        private static bool parameterExists(IDictionary<string, object> data, string key) {
            return data.ContainsKey(key) && data[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> data, CopyTradeDocumentResult result) {
            if (!parameterExists(data, "dokument_numer")) {
                result.SetValid(false);
                return;
            }
            var numDokumentu = data["dokument_numer"].ToString();
            // The output starts as the requested number, so every failure path still reports which
            // document was asked for.
            result.dokument_numer_wynikowy = numDokumentu;

            ResolveDocumentGrouping command = new ResolveDocumentGrouping(this.Context);
            int dokumentId = TestoweProceduryScaleniaDokumentow(result, command, numDokumentu);
            // An id of zero means no check recognised the number, so nothing is copied.
            if (dokumentId == 0) {
                result.SetValid(false);
                return;
            }
            var parametersOptional = CheckOptionalParameters();
            if (parametersOptional) {
                using (var session = this.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass) {
                    var dokument = (CDNHlmn.IDokumentHaMag)session.CreateObject("CDN.DokumentyHaMag", string.Format("TrN_TrNID={0}", dokumentId));
                    // Both calls act on the source object before it is handed to AddNew as the
                    // template for the new document.
                    dokument.BlokadaGeneracjiPlatnosciPrzyZapisie(1);
                    dokument.NoVerify = 1;

                    // AddNew receives the loaded document rather than null, so the new item is
                    // built from the source.
                    var PInew = (CDNHlmn.IDokumentHaMag)((CDNBase.ICollection)session.CreateObject("CDN.DokumentyHaMag", null)).AddNew(dokument);
                    session.Save();
                    // Keeps the session referenced up to this point, after the save that the new
                    // document depends on.
                    System.GC.KeepAlive(session);

                    // Reports the number of the new copy.
                    result.dokument_numer_wynikowy = PInew.NumerPelny;
                    result.SetValid(true);
                }
            } else {
                result.SetValid(false);
                return;
            }
        }

        /// <summary>
        /// Each block either runs the next check when the id is still zero, or records the
        /// procedure of the check that just succeeded and returns. For example, if
        /// IsPossibleToGroupFinFak returns 42, the following block sees 42, adds
        /// DocumentGrouping_FinFakProc and returns 42. The order of the checks decides which one
        /// wins when several would match.
        /// </summary>
        private int TestoweProceduryScaleniaDokumentow(CopyTradeDocumentResult result, ResolveDocumentGrouping command, string numDokumentu) {
            int dokumentId;

            dokumentId = command.IsPossibleToGroupFizAcc(numDokumentu);
            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupFizWydAcc(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_FizAccProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupFinFak(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_FizWydAccProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupFinRez(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_FinFakProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupFk(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_FinRezProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupFkProjKostr(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_FkProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupRez(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_FkProjKostrProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupRw(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_RezProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupRwNarzFiz(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_RwProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupRwNarzWer(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_RwNarzFizProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupRwPrz(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_RwNarzWerProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupWzAcc(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_RwPrzProc);
                return dokumentId;
            }

            if (dokumentId == 0) {
                dokumentId = command.IsPossibleToGroupWz(numDokumentu);
            } else {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_WzAccProc);
                return dokumentId;
            }

            // The last check has no following block, so its success is recorded here. If every
            // check returns zero, nothing is recorded and zero is returned.
            if (dokumentId > 0) {
                _associatedProcedureIds.Add(ProcedureId.DocumentGrouping_WzProc);
                return dokumentId;
            }
            return dokumentId;
        }

        public CopyTradeDocumentCommand() {
            _associatedProcedureIds = new List<ProcedureId>();
        }
    }
}
