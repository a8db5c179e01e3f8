using System;
using OP_CSRSLib;
using OP_SEKLib;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic.Services;
using Optima.Common.View;
using Optima.Common.View.Enums;
using Optima.Results;

using CDNBase;
using CDNDeklaracje;
using Optima.Common.Enums;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using Optima.Common.View.ViewResources;
using Common = Optima.Common;

namespace Optima.Common.View.Common
{
    /// <summary>
    /// Klasa służąca do tworzenia obiektów na podstawie przekazanej w parametrze sesji
    /// Z założenia wykorzystamy to do stworzenia jednej klasy, która potrafi utworzyć odpowiedni obiekt na podstawie
    /// posiadanych danych
    /// </summary>
    public class CreateObjectService
    {
        private readonly IAdoSession _session;

        /// <summary>
        /// Konstruktor wymaga podania sesji dostępu do obiektów aplikacji INTEGRATOR.EXE
        /// </summary>
        /// <param name="session"></param>
        public CreateObjectService(CDNBase.IAdoSession session)
        {
            _session = session;
        }

        /// <summary>
        /// The raw Typ is cast to OptimaType without a check; an unknown value simply yields no
        /// collection id and therefore null.
        /// </summary>
        public object Document(Optima.Common.Helpers.TypAndId documentToCreate)
        {
            return Document((OptimaType) documentToCreate.Typ, documentToCreate.Id);
        }

        /// <summary>
        /// Funkcja tworzy widok dokumentu na podstawie danych obiektu "klientId" klasy ObjectId,
        /// która posiada informację o typie dokumentu oraz jego identyfikatorze
        /// </summary>
        /// <param name="typ">Typ obiektu, który chcemy utworzyć</param>
        /// <param name="id">Identyfikator obiektu do utworzenia</param>
        /// <returns>zwraca obiekt do widoku lub null</returns>
        public object Document(OptimaType typ, int id)
        {
            // Zero means "no type", so null is returned without asking for a collection id.
            if ((int) typ == 0)
            {
                return null;
            }
            string collectionId = ViewIdForOptimaType.CollectionId(typ);
            // Types with no collection mapping return null rather than throwing, so callers must
            // be ready for null.
            if (string.IsNullOrEmpty(collectionId))
            {
                return null;
            }

            string tablePrefix = ViewIdForOptimaType.OptimaTablePrefix(typ);
            // The filter is built from the table prefix twice and the id. For example, prefix
            // "TrN" and id 15 give "TrN_TrNId=15".
            string warunek = string.Format("{0}_{0}Id={1}", tablePrefix, id);
            return _session.CreateObject(collectionId, warunek);
        }

        /// <summary>
        /// Funkcja tworzy widok dokumentu na podstawie danych obiektu "relacja" klasy IDokRelacja
        /// który informuje o powiązaniach dokumentu z innym dokumentem lub innym podmiotem
        /// funkcja oprócz widoku zwraca także informacje o właściwym widoku tak obiektu jak i innego obiektu powiązanego
        /// np. dokumentu z wiadomością zwrócimy widoki obu tych elementów
        /// </summary>
        /// <param name="relacja">
        ///     parametr informuje jaki dokument chcemy zwrócić
        /// </param>
        /// <param name="viewId">
        ///     parametr out informujący o widoku dokumentu
        /// </param>
        /// <returns></returns>
        public object DocumentForDokRelacja(IDokRelacja relacja, out ViewId viewId)
        {
            // E-mail relations are keyed by the parent's GUID, not by DokumentId, so they take the
            // EMail path instead of the document path.
            if (relacja.ParentTyp == (int) OptimaType.Email || relacja.ParentTyp == (int) OptimaType.EmailOutlook)
            {
                return EMail((OptimaType) relacja.ParentTyp, relacja.ParentGUID, out viewId);
            }
            return Document(relacja.DokumentTyp, relacja.DokumentId, out viewId);
        }

        /// <summary>
        /// Funkcja tworzy widok dokumentu na podstawie danych obiektu "relacja" klasy IDokRelacja
        /// który informuje o powiązaniach dokumentu z innym dokumentem lub innym podmiotem
        /// funkcja zwraca jedynie widok dokumentu do jakiego jest przypisana relacja
        /// </summary>
        /// <param name="relacja">
        ///     parametr informuje jaki dokument chcemy zwrócić
        /// </param>
        /// <returns></returns>
        public object DocumentForDokRelacja(IDokRelacja relacja)
        {
            return Document((OptimaType)relacja.DokumentTyp, relacja.DokumentId);
        }

        /// <summary>
        /// Tworzenie obiektu IDokNag na podstawie danych identyfikacyjnych
        /// </summary>
        /// <param name="documentToShow">
        ///     Dane dokumentu do utworzenia dokumentu
        /// </param>
        /// <returns>Obiekt IDokNag lub null</returns>
        public IDokNag BibliotekaDokumentowItem(Optima.Common.Helpers.TypAndId documentToShow)
        {
            return BibliotekaDokumentowItem((OptimaType) documentToShow.Typ, documentToShow.Id);
        }
        
        /// <summary>
        /// Tworzenie obiektu IDokNag na podstawie danych identyfikacyjnych
        /// </summary>
        /// <param name="typDokumentu">
        ///     Typ dokumentu (BL_DokTyp)
        /// </param>
        /// <param name="dokumentId">
        ///     Id dokumentu biblioteki
        /// </param>
        /// <returns>Obiekt IDokNag lub null</returns>
        public IDokNag BibliotekaDokumentowItem(OptimaType typDokumentu, int dokumentId)
        {
            // Only single library documents are accepted; catalogue types or other types give null
            // before any object is created.
            if(typDokumentu != OptimaType.DokBibOtherSingle && typDokumentu != OptimaType.DokBibUmowaSingle)
            {
                return null;
            }
            // The cast throws if the created object is not an IDokNag; the type guard above keeps
            // this to library document types.
            return (IDokNag)Document(typDokumentu, dokumentId);
        }

        /// <summary>
        /// Tworzenie obiektu IDokNag na podstawie danych identyfikacyjnych
        /// </summary>
        /// <param name="typDokumentu">
        ///     Typ dokumentu (BibliotekaDokumentowTyp)
        /// </param>
        /// <param name="dokumentId">
        ///     Id dokumentu biblioteki
        /// </param>
        /// <returns>Obiekt IDokNag lub null</returns>
        public IDokNag BibliotekaDokumentowItem(BibliotekaDokumentowTyp typDokumentu, int dokumentId)
        {
            // Any value other than Other, including values not listed in the enum, maps to the
            // contract variant.
            var optimaType = (typDokumentu == BibliotekaDokumentowTyp.Other 
                ? OptimaType.DokBibOtherSingle 
                : OptimaType.DokBibUmowaSingle);
            return (IDokNag)Document(optimaType, dokumentId);
        }

        /// <summary>
        /// Tworzenie obiektu IDokKat na podstawie danych identyfikacyjnych
        /// </summary>
        /// <param name="typDokumentu">
        ///     Typ dokumentu (BibliotekaDokumentowTyp)
        /// </param>
        /// <param name="katalogId">
        ///     Id katalogu biblioteki
        /// </param>
        /// <returns>Obiekt IDokKat lub null</returns>
        public object BibliotekaDokumentowKatalogItem(BibliotekaDokumentowTyp typDokumentu, int katalogId)
        {
            var optimaType = (typDokumentu == BibliotekaDokumentowTyp.Other
                ? OptimaType.DokBibOtherCatalog
                : OptimaType.DokBibUmowaCatalog);
            // Returned as object rather than IDokNag because catalogue items are a different
            // interface.
            return Document(optimaType, katalogId);
        }

        /// <summary>
        /// Funkcja tworzy widok dokumentu na podstawie danych obiektu "documentToShow" klasy ObjectId,
        /// która posiada informację o typie dokumentu oraz jego identyfikatorze
        /// funkcja oprócz widoku zwraca także widok formy edycyjnej obiektu
        /// </summary>
        /// <param name="documentToShow">informacje o dokumencie</param>
        /// <param name="viewId">widok formy edycji obiektu</param>
        /// <returns>widok obiektu</returns>
        public object Document(Optima.Common.Helpers.TypAndId documentToShow, out ViewId viewId)
        {
            return Document(documentToShow.Typ, documentToShow.Id, out viewId);
        }

        /// <summary>
        /// Funkcja tworzy widok dokumentu na podstawie danych obiektu "documentToShow" klasy ObjectId,
        /// która posiada informację o typie dokumentu oraz jego identyfikatorze
        /// funkcja oprócz widoku zwraca także widok formy edycyjnej obiektu
        /// </summary>
        /// <param name="klasaDok">Typ dokumentu</param>
        /// <param name="id">Id dokumentu</param>
        /// <param name="viewId">widok formy edycji obiektu</param>
        /// <returns>widok obiektu</returns>
        public object Document(int klasaDok, int id, out ViewId viewId)
        {
            return Document((OptimaType) klasaDok, id, out viewId);
        }
        
        /// <summary>
        /// Funkcja tworzy widok dokumentu na podstawie danych obiektu "documentToShow" klasy ObjectId,
        /// która posiada informację o typie dokumentu oraz jego identyfikatorze
        /// funkcja oprócz widoku zwraca także widok formy edycyjnej obiektu
        /// </summary>
        /// <param name="klasaDok">Typ dokumentu</param>
        /// <param name="id">Id dokumentu</param>
        /// <param name="viewId">widok formy edycji obiektu</param>
        /// <returns>widok obiektu</returns>
        public object Document(OptimaType klasaDok, int id, out ViewId viewId)
        {
            // The view id is derived from both the type and the created object, so it is looked up
            // after creation; result may be null at that point.
            object result = Document(klasaDok, id);
            viewId = ViewIdForOptimaType.GetViewId(klasaDok, result);
            return result;
        }

        /// <summary>
        /// Funkcja służy do utworzenia kontrahenta FK, PK lub PN o ID i typie przekazanym w parametrze podmiotTypeAndId
        /// funkcja wykorzystuje klasę KontrahentHelper, która odpowiada za właściwe przygotowanie obiektu kontrahenta
        /// w zależności od wskazanego Typu
        /// Obiekty utworzone przez funkcję są powiązane z obiektem IHistoria na podstawie daty wskazanej przez parametr Date
        /// </summary>
        /// <param name="podmiotTypeAndId">dane kontrahenta</param>
        /// <param name="date">data, do jakiej chcemy mieć wersję historyczną obiektu podmiotu</param>
        /// <param name="viewId">widok w zależności od typu podmiotu</param>
        /// <returns>widok podmiotu</returns>
        public object Podmiot(Optima.Common.Helpers.TypAndId podmiotTypeAndId, DateTime date, out ViewId viewId)
        {
            return Podmiot(podmiotTypeAndId.Typ, podmiotTypeAndId.Id, date, out viewId);
        }

        /// <summary>
        /// Funkcja służy do utworzenia kontrahenta FK, PK lub PN o ID i typie przekazanym w parametrze podmiotTypeAndId
        /// funkcja wykorzystuje klasę KontrahentHelper, która odpowiada za właściwe przygotowanie obiektu kontrahenta
        /// w zależności od wskazanego Typu
        /// Obiekty utworzone przez funkcję są powiązane z obiektem IHistoria na podstawie daty wskazanej przez parametr Date
        /// </summary>
        /// <param name="podmiotType">typ kontrahenta (int) może to być: 0- Pracownik; 1 - Klient; 2 - Dostawca</param>
        /// <param name="podmiotId">identyfikator kontrahenta</param>
        /// <param name="date">data, do jakiej chcemy mieć wersję historyczną obiektu podmiotu</param>
        /// <param name="viewId">widok w zależności od typu podmiotu</param>
        /// <returns>widok podmiotu</returns>
        public object Podmiot(int podmiotType, int podmiotId, DateTime date, out ViewId viewId)
        {
            return Podmiot((PodmiotType) podmiotType, podmiotId, date, out viewId);
        }

        /// <summary>
        /// Funkcja służy do utworzenia kontrahenta FK, PK lub PN o ID i typie przekazanym w parametrze podmiotTypeAndId
        /// funkcja wykorzystuje klasę KontrahentHelper, która odpowiada za właściwe przygotowanie obiektu kontrahenta
        /// w zależności od wskazanego Typu
        /// Obiekty utworzone przez funkcję są powiązane z obiektem IHistoria na podstawie daty wskazanej przez parametr Date
        /// </summary>
        /// <param name="podmiotType">typ kontrahenta (int) może to być: 0- Pracownik; 1 - Klient; 2 - Dostawca</param>
        /// <param name="podmiotId">identyfikator kontrahenta</param>
        /// <param name="date">data, do jakiej chcemy mieć wersję historyczną obiektu podmiotu</param>
        /// <param name="viewId">widok w zależności od typu podmiotu</param>
        /// <returns>widok podmiotu</returns>
        public object Podmiot(PodmiotType podmiotType, int podmiotId, DateTime date, out ViewId viewId)
        {
            // The session is cast from IAdoSession to ISession; this throws if the object passed
            // to the constructor does not implement both.
            object result = new KontrahentHelper().CreatePodmiot((CDNBase.ISession) _session, podmiotType, podmiotId, date);
            // The form view depends only on the subject type, not on whether creation succeeded.
            viewId = ViewIdForPodmiot.FormViewId(podmiotType);
            return result;
        }

        /// <summary>
        /// Funkcja utworzy obiekt pracownika CDN.Deklaracje2 (IDeklaracja2) na podstawie przekazanych danych
        /// wejściowych, jeżeli obiekt źródłowy będzie typu dokument. Jeżeli źródłem danych będzie pracownik
        /// to zwrócony zostanie widok w postaci CDN.PracTyt (IPracTyt)
        /// </summary>
        /// <param name="podmiotType">Typ kontrahenta docelowego - pracownika</param>
        /// <param name="podmiotId">Id pracownika docelowego</param>
        /// <param name="date">Data odniesienia wersji danych pracownika docelowego</param>
        /// <param name="objOptimaType">Typ obiektu źródłowego</param>
        /// <param name="objId">Id obiektu źródłowego</param>
        /// <param name="viewId">ViewId odpowiedniego formularza dla zwracanego obiektu</param>
        /// <returns>Obiekt dla formularza (IPracTyt lub IDeklaracja2)</returns>
        public object Pracownik(PodmiotType podmiotType, int podmiotId, DateTime date
            , OptimaType objOptimaType, int objId, out ViewId viewId)
        {
            // viewId starts at 0 so that a declaration type whose object is not an IDeklaracja2
            // still leaves the out value defined.
            viewId = 0;
            var result = new PracownikService().Create((CDNBase.ISession) _session, podmiotType, podmiotId, date, objOptimaType, objId);
            // For declarations, the form depends on the declaration's own type and version, so it
            // is read from the created object. Other types map directly from the source type.
            if (ViewIdForOptimaType.IsDeklar(objOptimaType))
            {
                var result2 = result as IDeklaracja2;
                if (result2 != null)
                {
                    viewId = ViewIdForOptimaType.ViewIdForDeklNag(result2.TypDeklar, result2.Wersja);
                }
            }
            else
            {
                viewId = ViewIdForOptimaType.FormViewId(objOptimaType);
            }

            return result;
        }

        /// <summary>
        /// Funkcja służy do utworzenia kontrahenta FK, PK lub PN o ID i typie przekazanym w parametrze podmiotTypeAndId
        /// funkcja wykorzystuje klasę KontrahentHelper, która odpowiada za właściwe przygotowanie obiektu kontrahenta
        /// w zależności od wskazanego Typu
        /// Obiekty utworzone przez funkcję są powiązane z obiektem IHistoria na podstawie daty wskazanej przez parametr Date
        /// </summary>
        /// <param name="podmiotTypeAndId">Typ i Id podmiotu</param>
        /// <param name="dateTime">data, do jakiej chcemy mieć wersję historyczną obiektu podmiotu</param>
        /// <returns>obiekt podmiotu</returns>
        public object Podmiot(Optima.Common.Helpers.TypAndId podmiotTypeAndId, DateTime dateTime)
        {
            // The view id is computed but discarded; use the out overload when the form is needed.
            ViewId viewId;
            return Podmiot((PodmiotType) podmiotTypeAndId.Typ, podmiotTypeAndId.Id, dateTime, out viewId);
        }

        /// <summary>
        /// Funkcja służy do utworzenia kontrahenta FK, PK lub PN o ID i typie przekazanym w parametrze podmiotTypeAndId
        /// funkcja wykorzystuje klasę KontrahentHelper, która odpowiada za właściwe przygotowanie obiektu kontrahenta
        /// w zależności od wskazanego Typu
        /// Obiekty utworzone przez funkcję są powiązane z obiektem IHistoria na podstawie daty wskazanej przez parametr Date
        /// Obiekt zwrócony typu IHistoria zwrócony w parametrze retObjHistoria jest tym samym obiektem, który zwracany jest
        /// jako wartość funkcji, dlatego można korzystać zamiennie z obu tych zmiennych
        /// </summary>
        /// <param name="podmiotTypeAndId">Typ i Id podmiotu</param>
        /// <param name="dateTime">data, do jakiej chcemy mieć wersję historyczną obiektu podmiotu</param>
        /// <param name="returnIHistoria">parametr informuje czy ma zwrócić (oprócz obiektu "kontrahenta" także obiekt historyczny,
        /// jeżeli parametr jest wyłączony zwracany jest jedynie obiekt "kontrahenta"</param>
        /// <returns>obiekt podmiotu lub obiekt IHistoria</returns>
        public object Podmiot(Optima.Common.Helpers.TypAndId podmiotTypeAndId, DateTime dateTime, bool returnIHistoria)
        {
            return new KontrahentHelper().CreatePodmiot((CDNBase.ISession) _session, (PodmiotType) podmiotTypeAndId.Typ,
                podmiotTypeAndId.Id, dateTime, returnIHistoria);
        }

        /// <summary>
        /// Funkcja utworzy obiekt pracownika CDN.Deklaracje2 (IDeklaracja2) na podstawie przekazanych danych wejściowych
        /// </summary>
        /// <param name="podmiotItem">obiekt pracownika (dla kogo chcemy utworzyć deklarację)</param>
        /// <param name="itemDate">Data obowiązywania danych kontrahenta</param>
        /// <param name="optimaItem">Obiekt Optimowy (np. dokument RCW), który służy do utworzenia deklaracji</param>
        /// <param name="viewId">ViewId odpowiedniego formularza dla zwracanego obiektu</param>
        /// <returns>obiekt deklaracji typu CDN.DEKLARACJA2 lub obiekt pracownika typu CDN.PRACTYT</returns>
        public object Pracownik(Optima.Common.Helpers.TypAndId podmiotItem, DateTime itemDate, Optima.Common.Helpers.TypAndId optimaItem,
            out ViewId viewId)
        {
            return Pracownik((PodmiotType) podmiotItem.Typ, podmiotItem.Id, itemDate
                , (OptimaType) optimaItem.Typ, optimaItem.Id, out viewId);
        }

        /// <summary>
        /// viewId is set before the collection check, so it is filled in even when null is
        /// returned.
        /// </summary>
        public object EMail(OptimaType eMailType, string parentGuid, out ViewId viewId)
        {
            viewId = ViewIdForOptimaType.FormViewId(eMailType);
            object result = null;
            var collectionId = ViewIdForOptimaType.CollectionId(eMailType);
            if (string.IsNullOrEmpty(collectionId))
            {
                return null;
            }

            string tablePrefix = ViewIdForOptimaType.OptimaTablePrefix(eMailType);
            // Single quotes in the GUID are doubled so the value stays inside the SQL literal. A
            // null GUID becomes an empty literal.
            string where = tablePrefix + "_IdWiadomosci='" + (parentGuid ?? "").Replace("'", "''") + "'";

            // Creation failures are handled inside ComHelper.Try, so result stays null instead of
            // an exception reaching the caller.
            ComHelper.Try(() => result = _session.CreateObject(collectionId, where));

            return result;
        }
    }
}
