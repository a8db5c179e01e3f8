namespace Optima.Common.Logic.Analizy
{
    using System.Collections.Generic;
    using Optima.Common.Logic.Services;

    //
    // Interfejs: IRepozytoriumAnaliz
    //
    /// <summary>
    /// Interfejs IRepozytoriumAnaliz.
    /// </summary>
    public interface IRepozytoriumAnaliz
    {
        /// <summary>
        /// Funkcja ładuje węzeł głównym modułu Analizy.
        /// </summary>
        /// <param name="ladujProcedury">Parametr ładuje podęzły.</param>
        /// <param name="cache">Paramer określa czy będe używany cache.</param>
        /// <returns>Metoda zwraca główny węzeł.</returns>
        DrzewoAnalizRoot LadujWezelRoota(bool ladujProcedury, bool cache);

        /// <summary>
        /// Funkcja ładuje węzeł dla modułu Analizy.
        /// </summary>
        /// <param name="procID">Procedura startowa w programie z której chcemy skorzystać.</param>
        /// <param name="ladujKonteksty">Parametr określa czy mają być załadowane węzły w głąb.</param>
        /// <param name="panelAnaliz">Parametr określający czy jestem na panelu Analiz.</param>
        /// <param name="pokazujWszystkieModulyPaneluAnaliz">Parametr ustawiony na True z pomocą parametru panelAnaliz określa czy wszystkie węzły mają być załadowane.</param>
        /// <param name="ulubione">Określa czy załadowane moją zostać tylko węzły ulubione.</param>
        /// <param name="cache">Paramer określa czy będe używany cache.</param>
        /// <returns>Metoda zwraca załadowany węzeł.</returns>
        DrzewoAnalizProcedura LadujWezelProcedury(ProcedureId procID, bool ladujKonteksty, bool panelAnaliz, bool pokazujWszystkieModulyPaneluAnaliz, bool ulubione, bool cache);

        /// <summary>
        /// Funkcja ładuje węzeł kontekstu dla modułu Analizy.
        /// </summary>
        /// <param name="procID">Procedura startowa w programie z której chcemy skorzystać.</param>
        /// <param name="kontID">Identyfikator kontekstu.</param>
        /// <param name="panelAnaliz">Parametr określający czy jestem na panelu Analiz.</param>
        /// <param name="pokazujWszystkieModulyPaneluAnaliz">Parametr ustawiony na True z pomocą parametru panelAnaliz określa czy wszystkie węzły mają być załadowane.</param>
        /// <param name="ulubione">Określa czy załadowane moją zostać tylko węzły ulubione.</param>
        /// <param name="cache">Paramer określa czy będe używany cache.</param>
        /// <returns>Metoda zwraca załadowany węzeł kontekstu.</returns>
        DrzewoAnalizKontekst LadujWezelKontekstu(ProcedureId procID, int kontID, bool panelAnaliz, bool pokazujWszystkieModulyPaneluAnaliz, bool ulubione, bool cache);

        /// <summary>
        /// Funkcja ładuje informacje o węźle startowym do cachu.
        /// </summary>
        /// <param name="procID">Procedura startowa w programie z której chcemy skorzystać.</param>
        /// <param name="kontID">Identyfikator kontekstu.</param>
        void CacheLadujWezel(ProcedureId procID, int kontID);

        /// <summary>
        /// Metoda ładuje dane startowe analizy.
        /// </summary>
        /// <param name="analiza">Obiekt analizy.</param>
        void LadujDaneStartoweAnalizy(Analiza analiza);

        /// <summary>
        /// Metoda ładuje wszystkie dane analizy.
        /// </summary>
        /// <param name="analiza">Obiekt analizy.</param>
        void LadujDaneKompletneAnalizy(Analiza analiza);

        /// <summary>
        /// Metoda ładuje zablokowanych operatorów dla analizy.
        /// </summary>
        /// <param name="analiza">Obiekt analizy.</param>
        /// <returns>Metoda zwraca wciągniętych operatorów.</returns>
        IList<ZakazDoAnalizy> LadujZablokowanychOperatorow(Analiza analiza);

        /// <summary>
        /// Metoda ładuje podłączenia dla analizy.
        /// </summary>
        /// <param name="analiza">Obiekt Analizy.</param>
        /// <returns>Metoda zwraca pobrane podłączenia dla analizy.</returns>
        IList<PodlaczenieAnalizy> LadujPodAnalizy(Analiza analiza);

        /// <summary>
        /// Metoda ładuje podłaczenie analizy.
        /// </summary>
        /// <param name="pa">Obiekt analizy.</param>
        /// <param name="cache">Parametr określa czy do pracy będzie używany cache.</param>
        void LadujDanePodlaczeniaAnalizy(PodlaczenieAnalizy pa, bool cache);

        /// <summary>
        /// Metoda wypełnia tabele zaznaczen Optimy.
        /// </summary>
        /// <param name="analiza">Obiekt analizy.</param>
        void WypelnijTabeleZaznaczen(Analiza analiza);

        /// <summary>
        /// Metoda kasuje tabele zaznaczeń z obiektu Analizy.
        /// </summary>
        /// <param name="analiza">Analiza.</param>
        void WyczyscTabeleZaznaczen(Analiza analiza);

        /// <summary>
        /// Metoda zapisuje zmiany dotyczące analizy.
        /// </summary>
        /// <param name="analiza">Analiza.</param>
        void ZapiszAnalize(Analiza analiza);

        /// <summary>
        /// Metoda zapisuje zmiany dotyczące Layoutu analizy.
        /// </summary>
        /// <param name="analiza">Anlaiza.</param>
        void ZapiszLayoutAnalizy(Analiza analiza);

        /// <summary>
        /// Metoda zapisuje i podłacza punkt analizy.
        /// </summary>
        /// <param name="analiza">Analiza do zapisania.</param>
        /// <param name="procID">Procedura startowa.</param>
        /// <param name="kontID">Kontekst w procedurze.</param>
        void ZapiszIPodlaczAnalize(Analiza analiza, int procID, int kontID);

        /// <summary>
        /// Metoda zapisuje i podłacza analize dla nad analizy.
        /// </summary>
        /// <param name="analiza">Analiza do zapisania.</param>
        /// <param name="nadAnlID">Nad analiza.</param>
        void ZapiszIPodlaczAnalize(Analiza analiza, int nadAnlID);

        /// <summary>
        /// Metoda podłacza punkt analizy do procedury startowej.
        /// </summary>
        /// <param name="analiza">Analiza do podłączenia.</param>
        /// <param name="procID">Procedura startowa.</param>
        /// <param name="kontID">Kontekst w procedurze.</param>
        /// <returns>Metoda zwraca podłączoną analizę do procedury startowej.</returns>
        PodlaczenieAnalizy PodlaczAnalize(Analiza analiza, int procID, int kontID);

        /// <summary>
        /// Metoda podłacza analize dla nad analizy.
        /// </summary>
        /// <param name="analiza">Analiza do podłączenia.</param>
        /// <param name="nadAnlID">Nad analiza.</param>
        /// <returns>Metoda zwraca podłączenie analizy dla nad analizy.</returns>
        PodlaczenieAnalizy PodlaczAnalize(Analiza analiza, int nadAnlID);

        /// <summary>
        /// Metoda odłancza analize.
        /// </summary>
        /// <param name="analiza">Analiza do odłaczenia odłączenia.</param>
        /// <param name="procID">Procedura startowa.</param>
        /// <param name="kontID">Kontekst w procedurze.</param>
        void OdlaczAnalize(Analiza analiza, int procID, int kontID);

        /// <summary>
        /// Metoda odłancza analize dla nad analizy.
        /// </summary>
        /// <param name="analiza">Analiza do odłączenia.</param>
        /// <param name="nadAnlID">Nad analiza.</param>
        void OdlaczAnalize(Analiza analiza, int nadAnlID);

        /// <summary>
        /// Metoda przejacza analizę.
        /// </summary>
        /// <param name="podlaczenieAnalizy">Podlaczenie analizy do przełączenia.</param>
        /// <param name="procID">ProcID podczepianej analizy.</param>
        /// <param name="kontID">KontID podczepianej analizy.</param>
        /// <param name="nadAnlID">ID nad analizy podczepianej analizy.</param>
        /// <returns>Metoda zwraca przelaczoną analize.</returns>
        PodlaczenieAnalizy PrzelaczAnalize(PodlaczenieAnalizy podlaczenieAnalizy, int procID, int kontID, int nadAnlID);

        /// <summary>
        /// Metoda podnosi analizę.
        /// </summary>
        /// <param name="podlaczenieAnalizy">Podłączenie analizy do podniesienia.</param>
        void PodniesAnalize(PodlaczenieAnalizy podlaczenieAnalizy);

        /// <summary>
        /// Metoda obniza analize.
        /// </summary>
        /// <param name="podlaczenieAnalizy">Analiza do obniżenia.</param>
        void ObnizAnalize(PodlaczenieAnalizy podlaczenieAnalizy);

        /// <summary>
        /// Metoda usuwa analize.
        /// </summary>
        /// <param name="analiza">Analiza do usunięcia.</param>
        void UsunAnalize(Analiza analiza);

        /// <summary>
        /// Metoda ustawia warunek podłączenia analizy.
        /// </summary>
        /// <param name="pa">Podłączenie analizy do określenia warunku.</param>
        /// <param name="warunek">Warunek podłączenia.</param>
        void UstawWarunekPodlaczeniaAnalizy(PodlaczenieAnalizy pa, string warunek);

        /// <summary>
        /// Metoda ustawia domyślność analizy dla danego punktu podłączenia.
        /// </summary>
        /// <param name="pa">Podłączenie do określenia.</param>
        /// <param name="domyslna">parametr określa czy Analiza ma być domyślna.</param>
        void UstawDomyslnoscPodlaczeniaAnalizy(PodlaczenieAnalizy pa, bool domyslna);

        /// <summary>
        /// Metoda pobiera Id domyślnej analizy.
        /// </summary>
        /// <param name="procID">ProcId <see cref="Common.ProcedureId"/> programu w celu poszukania analizy dla danej procedury.</param>
        /// <param name="kontID">KontId identyfikator kontekstu w procedurze.</param>
        /// <param name="domyslnaStandardowa">out parametr określa czy analiza jest standardowa.</param>
        /// <param name="domyslnaID">out parametr zwraca ID analizy.</param>
        void PobierzIDDomyslnejAnalizy(ProcedureId procID, int kontID, out bool domyslnaStandardowa, out int domyslnaID);

        /// <summary>
        /// Metoda ładuje dane startowe wstawki analizy.
        /// </summary>
        /// <param name="wstawka">Obecny obiekt wstawki.</param>
        void LadujDaneStartoweWstawkiAnalizy(WstawkaAnalizy wstawka);

        /// <summary>
        /// Metoda ładuje dane kompletne wstawki analizy.
        /// </summary>
        /// <param name="wstawka">Obecny obiekt wstawki.</param>
        void LadujDaneKompletneWstawkiAnalizy(WstawkaAnalizy wstawka);

        /// <summary>
        /// Metoda zapisuje wstawki analiz.
        /// </summary>
        /// <param name="wstawka">Wstawka do zapisania ( w przypadku nowej ID=0).</param>
        void ZapiszWstawkeAnalizy(WstawkaAnalizy wstawka);

        /// <summary>
        /// Metoda usuwa wstawki analiz.
        /// </summary>
        /// <param name="wstawka">Wstawka do usunięcia.</param>
        void UsunWstawkeAnalizy(WstawkaAnalizy wstawka);

        /// <summary>
        /// Metoda ładuje dane ulubienia analizy.
        /// </summary>
        /// <param name="ulubienie">Obecny obiekt ulubienia analizy.</param>
        void LadujDaneUlubieniaAnalizy(UlubienieAnalizy ulubienie);

        /// <summary>
        /// Metoda zapisuje utworzone ulubienie analizy.
        /// </summary>
        /// <param name="ulubienie">Ulubienie do zapisu.</param>
        void ZapiszUlubienieAnalizy(UlubienieAnalizy ulubienie);

        /// <summary>
        /// Metoda zapisuje zmiany dotyczącę ulubienia analizy.
        /// </summary>
        /// <param name="ulubienie">Ulubienie analizy do usunięcia.</param>
        void UsunUlubienieAnalizy(UlubienieAnalizy ulubienie);

        /// <summary>
        /// Metoda ładuje dane zakazu dla analizy.
        /// </summary>
        /// <param name="zakaz">Obecny obiekt analizy do zakazu.</param>
        void LadujDaneZakazuDoAnalizy(ZakazDoAnalizy zakaz);

        /// <summary>
        /// Metoda zapisuje wprowadzony zakaz analizy.
        /// </summary>
        /// <param name="zakaz">Zakaz analizy do zapisu.</param>
        void ZapiszZakazDoAnalizy(ZakazDoAnalizy zakaz);

        /// <summary>
        /// Metoda usuwa zakaz dla analizy.
        /// </summary>
        /// <param name="zakaz">Zakaz analizy do usuniecia.</param>
        void UsunZakazDoAnalizy(ZakazDoAnalizy zakaz);

        /// <summary>
        /// Metoda ładuje kod operatora dla zakazu analizy.
        /// </summary>
        /// <param name="zakaz">Obecny obiekt zakazu.</param>
        /// <returns>Metoda zwraca kod operatora.</returns>
        string LadujKodOperatoraZakazuDoAnalizy(ZakazDoAnalizy zakaz);

        /// <summary>
        /// Metoda ładuje Id operatora dla zakazu analizy.
        /// </summary>
        /// <param name="zakaz">Obecny obiekt zakazu.</param>
        /// <returns>Metoda zwraca ID operatora zakazu.</returns>
        int LadujIDOperatoraZakazuDoAnalizy(ZakazDoAnalizy zakaz);

        /// <summary>
        /// Metoda szuka analizy po podanym tekście.
        /// </summary>
        /// <param name="szukanyTekst">Szukany tekst.</param>
        /// <returns>Metoda zwraca znalezione analizy.</returns>
        List<ZnalezionaAnaliza> SzukajTekstu(string szukanyTekst);

        /// <summary>
        /// Odtwarza standardowe analizy z serwera.
        /// </summary>
        void OdtwarzajStandardoweAnalizy();

        /// <summary>
        /// Sprawdza Mozliwość dodania analizy.
        /// </summary>
        /// <param name="analiza">Analiza analiza do sprawdzenia.</param>
        void SprawdzMozliwoscDodaniaAnalizy(Analiza analiza);

        /// <summary>
        /// Sprawdza możliwość zmiany analizy.
        /// </summary>
        /// <param name="analiza">Analiza analiza do sprawdzenia.</param>
        void SprawdzMozliwoscZmianyAnalizy(Analiza analiza);

        /// <summary>
        /// Sprawdza możliwość usunięcia analizy.
        /// </summary>
        /// <param name="analiza">Analiza analizy do sprawdzenia.</param>
        void SprawdzMozliwoscUsunieciaAnalizy(Analiza analiza);

        /// <summary>
        /// Sprawdza możliwość podłączenia analizy.
        /// </summary>
        /// <param name="analiza">Analiza analizy do sprawdzenia.</param>
        /// <param name="procID">Procedura startowa do sprawdzenia.</param>
        /// <param name="kontID">Kontekst w procedurze dla sprawdzenia.</param>
        /// <param name="nadAnlID">ID analizy dla analizy do sprawdzenia.</param>
        void SprawdzMozliwoscPodlaczeniaAnalizy(Analiza analiza, int procID, int kontID, int nadAnlID);

        /// <summary>
        /// Sprawdza możliwość odłączenia analizy.
        /// </summary>
        /// <param name="analiza">Analiza analizy do sprawdzenia.</param>
        /// <param name="procID">Procedura startowa do sprawdzenia.</param>
        /// <param name="kontID">Kontekst w procedurze dla sprawdzenia.</param>
        /// <param name="nadAnlID">ID analizy dla analizy do sprawdzenia.</param>
        void SprawdzMozliwoscOdlaczeniaAnalizy(Analiza analiza, int procID, int kontID, int nadAnlID);

        /// <summary>
        /// Sprawdza możliwość przełączenia analizy.
        /// </summary>
        /// <param name="podlaczenieAnalizy">Podlaczenie analizy do sprawdzenia.</param>
        /// <param name="procID">Procedura startowa do sprawdzenia.</param>
        /// <param name="kontID">Kontekst w procedurze dla sprawdzenia.</param>
        /// <param name="nadAnlID">ID analizy dla analizy do sprawdzenia.</param>
        void SprawdzMozliwoscPrzelaczeniaAnalizy(PodlaczenieAnalizy podlaczenieAnalizy, int procID, int kontID, int nadAnlID);

        /// <summary>
        /// Sprawdza możliwość podniesienia lub obniżenia analizy.
        /// </summary>
        /// <param name="podlaczenieAnalizy">Podlaczenie analizy do sprawdzenia.</param>
        void SprawdzMozliwoscPodniesieniaObnizeniaAnalizy(PodlaczenieAnalizy podlaczenieAnalizy);

        /// <summary>
        /// Sprawdza możliwość utworzenia wstawki analizy.
        /// </summary>
        /// <param name="wstawka">Wstawka analizy do sprawdzenia.</param>
        void SprawdzMozliwoscDodaniaWstawki(WstawkaAnalizy wstawka);

        /// <summary>
        /// Sprawdza możliwość zmiany wstawki analizy.
        /// </summary>
        /// <param name="wstawka">Wstawka analizy do sprawdzenia.</param>
        void SprawdzMozliwoscZmianyWstawki(WstawkaAnalizy wstawka);

        /// <summary>
        /// Sprawdza możliwość usunięcia wstawki analizy.
        /// </summary>
        /// <param name="wstawka">Wstawka analizy do sprawdzenia.</param>
        void SprawdzMozliwoscUsunieciaWstawki(WstawkaAnalizy wstawka);

        /// <summary>
        /// Sprawdza możliwość utworzenia ulubienia analizy.
        /// </summary>
        /// <param name="ulubienie">Ulubienie analizy do sprawdzenia.</param>
        void SprawdzMozliwoscDodaniaUlubieniaAnalizy(UlubienieAnalizy ulubienie);

        /// <summary>
        /// Sprawdza możliwość zmiany ulubienia analizy.
        /// </summary>
        /// <param name="ulubienie">Ulubienie analizy do sprawdzenia.</param>
        void SprawdzMozliwoscZmianyUlubieniaAnalizy(UlubienieAnalizy ulubienie);

        /// <summary>
        /// Sprawdza możliwość usunięcia ulubienia analizy.
        /// </summary>
        /// <param name="ulubienie">Ulubienie analizy do sprawdzenia.</param>
        void SprawdzMozliwoscUsunieciaUlubieniaAnalizy(UlubienieAnalizy ulubienie);

        /// <summary>
        /// Sprawdza możliwość utworzenia zakazu dla analizy.
        /// </summary>
        /// <param name="zakaz">Zakaz analizy do sprawdzenia.</param>
        void SprawdzMozliwoscDodaniaZakazu(ZakazDoAnalizy zakaz);

        /// <summary>
        /// Sprawdza możliwość zmini zakazu dla analizy.
        /// </summary>
        /// <param name="zakaz">Zakaz analizy do sprawdzenia.</param>
        void SprawdzMozliwoscZmianyZakazu(ZakazDoAnalizy zakaz);

        /// <summary>
        /// Sprawdza możliwość usunia zakazu dla analizy.
        /// </summary>
        /// <param name="zakaz">Zakaz analizy do sprawdzenia.</param>
        void SprawdzMozliwoscUsunieciaZakazu(ZakazDoAnalizy zakaz);

        /// <summary>
        /// Metoda ladująca analizę i sprawdzająca czy analiza jest dostępna do przerabiania dla operatora, który ją otworzył.
        /// </summary>
        /// <param name="analiza">Analiza do sprawdzenia.</param>
        /// <param name="Oper">Nazwa operatora, który edytował analizę.</param>
        /// <param name="zaakceptowane">Parametr określże czy operator został zaakceptowany.</param>
        /// <returns>Metoda zwraca prawdę albo fałsz.</returns>
        bool ZablokujDoEdycjiAnalizy(Analiza analiza, out string Oper, bool zaakceptowane);

        /// <summary>
        /// Metoda zwalniająca analizę przez operatora, który ją otworzył lub przerob lub zakończył przerabianie.
        /// </summary>
        /// <param name="analiza">Analiza do zwolnienia.</param>
        /// <param name="Oper">Nazwa operatora.</param>
        /// <returns>Metoda zwraca prawdę albo fałsz.</returns>
        bool ZwolnijEdycjeAnalizy(Analiza analiza, out string Oper);

        /// <summary>
        /// Ładuje akronim operatora.
        /// </summary>
        /// <param name="id">Identyfikator operatora.</param>
        /// <returns>Metoda zwraca akronim operatora.</returns>
        string LadujKodOperatora(int id);

        /// <summary>
        /// Metoda ładująca analizę i sprawdzająca czy analiza jest dostępna do przerabiania dla operatora, który ją otworzył.
        /// </summary>
        /// <param name="wstawka">Wstawka do sprawdzenia.</param>
        /// <param name="Oper">Nazwa operatora.</param>
        /// <param name="zaakceptowane">Parametr określże czy operator został zaakceptowany.</param>
        /// <returns>Metoda zwraca prawdę albo fałsz.</returns>
        bool ZablokujDoEdycjiWstawki(WstawkaAnalizy wstawka, out string Oper, bool zaakceptowane);

        /// <summary>
        /// Metoda zwalniająca analizę przez operatora, który ją otworzył lub przerob lub zakończył przerabianie.
        /// </summary>
        /// <param name="wstawka">Wstawka do zwolnienia.</param>
        /// <param name="Oper">Nazwa operatora.</param>
        /// <returns>Metoda zwraca prawdę albo fałsz.</returns>
        bool ZwolnijEdycjeWstawki(WstawkaAnalizy wstawka, out string Oper);
    }
}
