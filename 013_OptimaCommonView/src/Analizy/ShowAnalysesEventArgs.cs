/*
 * Event data that handlers fill in. They add links to the collection the raiser supplied, which is
 * kept by reference, and they may set DefaultAnalysis, which otherwise stays null.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.Analizy;

namespace Optima.Common.View.Analizy
{
    public class ShowAnalysesEventArgs : EventArgs
    {
        private readonly ICollection<PodlaczenieAnalizy> analysisLinks;
        private Analiza defaultAnalysis;

        public ShowAnalysesEventArgs(ICollection<PodlaczenieAnalizy> analysisLinks)
        {
            this.analysisLinks = analysisLinks;
        }

        public ICollection<PodlaczenieAnalizy> AnalysesLinks
        {
            get { return analysisLinks; }
        }

        public Analiza DefaultAnalysis
        {
            get { return defaultAnalysis; }
            set { defaultAnalysis = value; }
        }
    }
}
