using System;

namespace Optima.Common.Logic.JPK
{
    /// <summary>
    /// No class interface is generated, so COM clients reach this object only through late binding
    /// under the ProgId "CDNNET.JPK". Changing the Guid breaks existing registrations.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ProgId("CDNNET.JPK")]
    [System.Runtime.InteropServices.Guid("29C235BE-A139-426A-BEB7-1634A558280D")]
    public class JpkImport
    {
        private Optima.Jpk.ImportSupport.JpkImportHandler handler;

        //
        // Summary:
        //     Zdarzenie wywoływane po imporcie każdego kontrahenta z pliku JPK.
        public event EventHandler<object> CustomerImportHandler;

        //
        // Summary:
        //     Klasa odpowiedzialna za import danych JPK.
        public JpkImport()
        {
            // The handler loads the module in its constructor and throws if the module cannot be
            // loaded, so creating this object fails rather than yielding a partly usable importer.
            handler = new Optima.Jpk.ImportSupport.JpkImportHandler(OptimaContext.Instance.Data);
        }

        //
        // Summary:
        //     Zwraca lub ustawia klasę, dzięki której klasa dostanie informacje takie jak:
        //      - ustawiony prefiks przed numerem złożonym, gdzie parametr jest zależny od konfiguracji.
        public IJpkConfig Config
        {
            get
            {
                return handler.Config;
            }
            set
            {
                handler.Config = value;
            }
        }

        //
        // Summary:
        //     Zwraca lub ustawia ścieżkę głównego pliku JPK.
        public string File { get => handler.File; set => handler.File = value; }

        //
        // Summary:
        //     Zwraca lub ustawia czy jest nie podlega statusu płatności.
        public bool StatusPlatnosciNiePodlega { get => handler.StatusPlatnosciNiePodlega; set => handler.StatusPlatnosciNiePodlega = value; }

        //
        // Summary:
        //     Zwraca lub ustawia czy formę płatności do powiązanień z pliku JPK pobierać z kartoteki
        //     kontrahenta
        public bool FormaPlatnosciZKontrahenta { get => handler.FormaPlatnosciZKontrahenta; set => handler.FormaPlatnosciZKontrahenta = value; }

        //
        // Summary:
        //     Zwraca lub ustawia Id formy płatności do powiązań z pliku JPK
        public int FormaPlatnosciId { get => handler.FormaPlatnosciId; set => handler.FormaPlatnosciId = value; }

        //
        // Summary:
        //     Czy ma zakładać karty kontrahentów podczas importu
        public bool ZakladanieKartKontrahentow { get => handler.ZakladanieKartKontrahentow; set => handler.ZakladanieKartKontrahentow = value; }

        /// <summary>
        /// The register names are passed through unchanged; the module decides what they mean.
        /// </summary>
        public string RejestrZakupowAsString { get => handler.RejestrZakupowAsString; set => handler.RejestrZakupowAsString = value; }

        public string RejestrSprzedazyAsString { get => handler.RejestrSprzedazyAsString; set => handler.RejestrSprzedazyAsString = value; }

        //
        // Summary:
        //     Zwraca lub ustawia wartość logiczną odpowiadającą za import Rejestru sprzedaży
        public bool RejestrSprzedazy { get => handler.RejestrSprzedazy; set => handler.RejestrSprzedazy = value; }

        //
        // Summary:
        //     Zwraca lub ustawia wartość logiczną odpowiadającą za import Rejestru zakupów
        public bool RejestrZakupow { get => handler.RejestrZakupow; set => handler.RejestrZakupow = value; }

        //
        // Summary:
        //     Zwraca lub ustawia wartość logiczną odpowiadającą za zakres dat
        public bool ZakresDat { get => handler.ZakresDat; set => handler.ZakresDat = value; }

        //
        // Summary:
        //     Zwraca lub ustawia wartość DataOd
        public DateTime DataOd { get => handler.DataOd; set => handler.DataOd = value; }

        //
        // Summary:
        //     Zwraca lub ustawia wartość DataDo
        public DateTime DataDo { get => handler.DataDo; set => handler.DataDo = value; }

        //
        // Summary:
        //     Wykonuje import danych do programu Dalnerix ERP Optima .
        //     Import danych odbywa się zgodnie z ustawionymi wartościami pod parametrami (w
        //     tym Config i File)
        public void Import()
        {
            handler.Import();
        }

        //
        // Summary:
        //     Wykonuje import danych do programu Dalnerix ERP Optima, przekazując do modułu
        //     importu bieżący obiekt
        public void ImportWithOptimaJpkImportObject()
        {
            // The module receives this object so it can call OnCustomerImport back for each
            // imported customer.
            handler.ImportWithOptimaJpkImportObject(this);
        }

        //
        // Summary:
        //     Wywołuje zdarzenie CustomerImport handlera po imporcie kartoteki kontrahenta.
        public void OnCustomerImport(object e)
        {
            // With no subscribers the call is a no-op, so imports work without any handler
            // attached.
            if (CustomerImportHandler != null)
            {
                CustomerImportHandler(this, e);
            }
        }
    }
}
