// Stands in for CrystalDecisions.Windows.Forms of the Crystal Reports .NET engine: the report viewer control that 014's
// Wydruki/PrzegladarkaCrystalReportsNETView hosts. No engine is present, so the viewer shows no pages: it is a plain
// bordered control that holds the report it is given and the formulas set on it.
using System.Windows.Forms;

namespace CrystalDecisions.Windows.Forms
{
    /// <summary>The viewer's page area; without an engine no page view is created.</summary>
    public class PageView : Control
    {
    }

    public class CrystalReportViewer : Control
    {
        // The page area the caller looks up by this name to tear it down; stays null here.
        private PageView pageView = null;

        public object ReportSource { get; set; }

        public int ActiveViewIndex { get; set; }

        public BorderStyle BorderStyle { get; set; }

        public string SelectionFormula { get; set; }

        public string ViewTimeSelectionFormula { get; set; }

        public void CloseView(object viewInfo)
        {
            ReportSource = null;
            pageView = null;
        }
    }
}
