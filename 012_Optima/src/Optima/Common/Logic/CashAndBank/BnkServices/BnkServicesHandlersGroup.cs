
/*
 * Groups public delegate fields so one object can carry callbacks for choosing a certificate,
 * reading a PIN or signature-declaration PIN, and accepting a payments batch.
 */
namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public class BnkServicesHandlersGroup
    {
        /// <summary>
        /// Each field is a plain delegate that stays null until a caller assigns it, so invoking a
        /// handler that was never set throws NullReferenceException.
        /// </summary>
        public SelectCertificateThumbprintFromCertStoreDelegate SelectCertificateThumbprintFromCertStoreHandler;
        public SelectCertificateFilePathDelegate SelectCertificateFilePathHandler;
        public SelectCertificateFromCryptographicCardSelectorDelegate SelectCertificateFromCryptographicCardSelectorHandler;
        public CheckOrSelectCertificateThumbprintDelegate SelectCertificateWithTitleAndBodyAndThumbprintForCDCHandler;
        public SelectCertificateThumbprintDelegate selectCertificateWithTitleAndBodyForCDCHandler;
        public GetUserSignatureDeclarationAcceptancePinDelegate GetUserSignatureDeclarationAcceptancePinHandler;
        public GetPinDelegate GetPinHandler;
        public AcceptPaymentsBatchDelegate AkceptujPaczkePrzelewowSantanderWizardHandler;
    }
}
