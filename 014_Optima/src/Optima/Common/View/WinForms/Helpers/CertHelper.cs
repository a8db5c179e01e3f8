/*
 * Resolves a signing certificate thumbprint. A given thumbprint is returned as-is when it matches
 * an available certificate. Otherwise the user picks one, either in a local selection dialog or
 * through RDPFile when data comes from a terminal client.
 */
namespace Optima.Common.View.WinForms.Helpers
{
	public class CertHelper
	{
        private Logic.OptimaContext optimaContext;
        private IViewFactory viewFactory;
        public CertHelper(Logic.OptimaContext _optimaContext,  IViewFactory _viewFactory)
        {
            optimaContext = _optimaContext;
            viewFactory = _viewFactory;
        }

        public string SelectCertificate(string title, string headerText, string description, string _thumbprint)
        {
            Logic.Helpers.CertificateHelper ch = new Logic.Helpers.CertificateHelper(optimaContext);
            var certificates = System.Linq.Enumerable.Select(ch.GetCertificates(false), c => new Logic.Certificates.SigningCertificate(c));
            // A null or empty thumbprint skips the lookup and goes straight to selection; a
            // thumbprint with no match also falls through to selection.
            if (!string.IsNullOrEmpty((_thumbprint)))
            {
                foreach (Logic.Certificates.SigningCertificate c in certificates)
                {
                    if (c.Thumbprint == _thumbprint)
                        return c.Thumbprint;
                }
            }

            if (!optimaContext.OptimaAccess.UseDataFromTerminalClient)
            {
                Optima.Common.View.Common.CertificateSelectionHelper csh = new Optima.Common.View.Common.CertificateSelectionHelper(viewFactory);
                var sc = csh.SelectCertificate(title, headerText, description);
                return sc.Thumbprint;
            }else
            {
                var rpdFile = new RDPFileLib.RDPFile();
                // Title and header are joined with a pipe into one argument, the description is
                // not passed on this path, and only the thumbprint out value is returned.
                rpdFile.CertificateSelectWithParams(title+"|"+headerText, out string _thumbprintOut, out string _selectedOut);
                return _thumbprintOut;
            }

        }
    }
}
