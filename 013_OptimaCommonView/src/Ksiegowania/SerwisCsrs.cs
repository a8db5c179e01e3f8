/*
 * Puts either an ISerwisRyc or an ISerwisKPR service behind one set of posting calls, so callers
 * can post documents without knowing which of the two they were given. Each constructor sets just
 * one of the two private fields. Every method tries SerwisRyc first and SerwisKPR second, and
 * falls back to a neutral result (Brak, an empty string, 0 or no action) when neither is set.
 * Because of this shared order, progress is advised and unadvised on the same service.
 */
using CDNKPRR;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Ksiegowania
{
    /// <summary>
    /// Serwis ksiegowania oparty o serwis ryczaltu albo serwis KPR.
    /// </summary>
    internal partial class SerwisCsrs
    {
        private ISerwisRyc _serwisRyc;
        private ISerwisKPR _serwisKPR;

        private ISerwisRyc SerwisRyc
        {
            get
            {
                return _serwisRyc;
            }
            set
            {
                _serwisRyc = value;
            }
        }

        private ISerwisKPR SerwisKPR
        {
            get
            {
                return _serwisKPR;
            }
            set
            {
                _serwisKPR = value;
            }
        }

        public SerwisCsrs(ISerwisRyc serwisRyc)
        {
            SerwisRyc = serwisRyc;
        }

        public SerwisCsrs(ISerwisKPR serwisKPR)
        {
            SerwisKPR = serwisKPR;
        }

        /// <summary>
        /// Rodzaj uzywanego serwisu.
        /// </summary>
        public RodzajSerwisu Rodzaj()
        {
            // A null service passed to a constructor leaves both fields null, and Rodzaj then
            // returns Brak.
            if (SerwisRyc != null)
                return RodzajSerwisu.Ryczalt;
            if (SerwisKPR != null)
                return RodzajSerwisu.KPR;
            return RodzajSerwisu.Brak;
        }

        /// <summary>
        /// Ksieguje seryjnie dokumenty o podanych identyfikatorach.
        /// </summary>
        /// <returns>Identyfikatory zaksiegowanych dokumentow oddzielone przecinkami.</returns>
        public string KsiegujDokumentySeryjnie(KsiegujHelper.TypDokumentu typDokumentu, string ids)
        {
            // The enum is passed to the service as its int value. The result is a comma-separated
            // ID list, which the posting helper splits to deselect the posted rows.
            if (SerwisRyc != null)
                return SerwisRyc.KsiegujDokumentySeryjnie((int)typDokumentu, ids);
            if (SerwisKPR != null)
                return SerwisKPR.KsiegujDokumentySeryjnie((int)typDokumentu, ids);
            return string.Empty;
        }

        /// <summary>
        /// Ksieguje pojedynczy dokument.
        /// </summary>
        public int KsiegujDokument(KsiegujHelper.TypDokumentu typDokumentu, int dokId)
        {
            // The posting helper treats a return of 0 as not posted, so with no service every
            // document stays selected.
            if (SerwisRyc != null)
                return SerwisRyc.KsiegujDokument((int)typDokumentu, dokId);
            if (SerwisKPR != null)
                return SerwisKPR.KsiegujDokument((int)typDokumentu, dokId);
            return 0;
        }

        public void AdviseProgress(IProgressEvents progress)
        {
            if (SerwisRyc != null)
            {
                SerwisRyc.AdviseProgress(progress);
                return;
            }
            if (SerwisKPR != null)
                SerwisKPR.AdviseProgress(progress);
        }

        /// <summary>
        /// The posting helper calls this from a finally block, so it runs even after a cancelled or
        /// failed posting.
        /// </summary>
        public void UnAdviseProgress()
        {
            if (SerwisRyc != null)
            {
                SerwisRyc.UnAdviseProgress();
                return;
            }
            if (SerwisKPR != null)
                SerwisKPR.UnAdviseProgress();
        }
    }
}
