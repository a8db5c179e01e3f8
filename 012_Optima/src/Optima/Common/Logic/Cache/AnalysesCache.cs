using System;

namespace Optima.Common.Logic.Analizy
{
    /// <summary>
    /// The session's cache of analysis definitions (OptimaContext.AnalysesCache), read by the
    /// analysis managers; the counterpart of PrintoutsCache for printouts.
    /// </summary>
    public class AnalysesCache : IDisposable
    {
        private readonly CacheAnaliz analyses = new CacheAnaliz();

        public CacheAnaliz Analyses
        {
            get { return analyses; }
        }

        public void Clear()
        {
            analyses.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
