/*
 * Gives assistant commands lookup and document-building helpers over Optima sales and warehouse
 * data. Every query runs through a data reader built on the OptimaContext passed to the
 * constructor. Lookups match names, NIP fragments or document numbers with parameterised LIKE or
 * equality filters. They return an int id, a TypAndId pair, or a COM object opened in a session
 * the caller supplies. The creation methods build new IDokumentHaMag objects in that session,
 * choosing the buffer state and warehouses from operator settings or warehouse symbols, and
 * AddDocumentLine appends verified lines to them. None of the methods here calls Save.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System;

using Optima.Common.Logic;
using CDNBase;
using CDNHeal;
using CDNHlmn;
using CdnEntitiesViewReaders;
using SmartAssembly.Attributes;

namespace Sales.Integration
{
    [DoNotPruneType]
    [DoNotPrune]
    internal class SalesDataAccess
    {
        /// <summary>
        /// Kontekst sesji
        /// </summary>
        private OptimaContext m_Context;
        /// <summary>
        /// The context is kept for every data reader below and for the operator settings read in
        /// CreateWarehouseDocument.
        /// </summary>
        public SalesDataAccess(OptimaContext context)
        {
            m_Context = context;
        }

        /// <summary>
        /// Zwraca kartotekę Kontrahenta na podstawie fragmentu jego nazwy
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public IKontrahent GetCustomerByName(string nazwa, IAdoSession Session)
        {
            // Stays 0 when no active, non-anonymised customer matches, and the object is then
            // opened with the filter Knt_KntId=0.
            int knt_KntID = 0;
            SqlParameter nazwaParametr = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = nazwa };
            object[] objKontrahent = new Optima.Common.Logic.DataReaders.Handel.KntListaDataReader(m_Context).Select("Knt_KntID, Knt_NadId").FromDefaultSource().Where("Knt_Nieaktywny=0 AND Knt_LpAnonimizacji=0 AND Knt_Nazwa1 LIKE '%' + @Name + '%'").GetSqlValues(nazwaParametr);
            // Both selected columns must be present before the row is used: index 0 is Knt_KntID
            // and index 1 is Knt_NadId.
            if (objKontrahent!=null && objKontrahent.Length>=2)
            {
                //wyszukany kontrahent
                knt_KntID = Convert.ToInt32(objKontrahent[0]);
                //jeśli kontrahent jest płatnikiem, to korzystamy z nadrzędnego
                if (objKontrahent[1] != null && objKontrahent[1]!=DBNull.Value)
                {
                    int NadId = Convert.ToInt32(objKontrahent[1]);
                    // A positive parent id replaces the found one. For example, a match with id 12
                    // and Knt_NadId 5 opens customer 5, while a Knt_NadId of 0 or NULL keeps 12.
                    if (NadId > 0)//jeśli wpis nadrzędny
                    {
                        knt_KntID = NadId;
                    }
                }
            }

            // The int id is concatenated into the filter text, and the object lives in the
            // caller's session.
            var kontrahent = (IKontrahent)Session.CreateObject("CDN.Kontrahenci", "Knt_KntId=" + knt_KntID);


            return kontrahent;
        }
        /// <summary>
        /// Wyszukuje kartotekę Kontrahenta na podstawie jego niepełnego numeru NIP.
        /// </summary>
        /// <param name="nip"></param>
        /// <returns>KntID</returns>
        public int GetCustomerIdByNip(string nip)
        {
            SqlParameter nipParametr = new SqlParameter("@NIP", System.Data.SqlDbType.NVarChar) { Value = nip };
            // Hyphens are removed from the parameter inside SQL before the LIKE, so '123-45'
            // matches any KNT_NipPelny containing '12345'.
            return new Optima.Common.Logic.DataReaders.Handel.KntListaDataReader(m_Context).Select("Knt_KntID").FromDefaultSource().Where("KNT_NipPelny LIKE '%' + replace(@NIP, '-', '') + '%'").GetSqlInt(nipParametr);
        }
        /// <summary>
        /// Zwraca danego Płatnika na podstawie fragmentu nazwy
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public Optima.Common.Helpers.TypAndId FindEntityByName(string nazwa)
        {
            // Returned unchanged as (0, 0) when no active entity matches.
            Optima.Common.Helpers.TypAndId wynik = new Optima.Common.Helpers.TypAndId(0, 0);

            SqlParameter nazwaParametr = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = nazwa };
            // Reads the entities view, so the type comes from Pod_PodmiotTyp and is not fixed to
            // customers.
            object[] objKontrahent = new CdnEntitiesViewDataReader(m_Context).Select("Pod_PodmiotTyp, Pod_PodId, Pod_NadId").FromDefaultSource().Where("Pod_Nieaktywny=0 AND Pod_Nazwa1 LIKE '%' + @Name + '%'").GetSqlValues(nazwaParametr);
            if (objKontrahent != null && objKontrahent.Length >= 3)
            {
                //wyszukany płatnik
                int id = Convert.ToInt32(objKontrahent[1]);
                //jeśli kontrahent jest płatnikiem, to korzystamy z nadrzędnego
                if (objKontrahent[2] != null && objKontrahent[2] != DBNull.Value)
                {
                    // A positive Pod_NadId replaces the id, as in GetCustomerByName, but the type
                    // read from Pod_PodmiotTyp is kept.
                    int NadId = Convert.ToInt32(objKontrahent[2]);
                    if (NadId > 0)//jeśli wpis nadrzędny
                    {
                        id = NadId;
                    }
                }

                wynik = new Optima.Common.Helpers.TypAndId(Convert.ToInt32(objKontrahent[0]), id);
            }

            return wynik;
        }
        /// <summary>
        /// Zwraca identyfikatory faktur w buforze z zadanego okresu
        /// </summary>
        /// <param name="dataOd"></param>
        /// <param name="dataDo"></param>
        /// <returns>lista TrNID faktur</returns>
        internal List<int> GetPostedDocumentIdsInPeriod(DateTime dataOd, DateTime dataDo)
        {
            // Both bounds are sent as SqlDbType.Date and compared inclusively against Trn_DataDok.
            SqlParameter dataOdParametr = new SqlParameter("@OkresOd", System.Data.SqlDbType.Date) { Value = dataOd };
            SqlParameter dataDoParametr = new SqlParameter("@OkresDo", System.Data.SqlDbType.Date) { Value = dataDo};
            // Only rows with Trn_Bufor=1 are read.
            DataTable dt = new Optima.Common.Logic.DataReaders.Handel.FaListaDataReader(m_Context).Select("Trn_TrnID").FromDefaultSource().Where("Trn_Bufor=1 AND Trn_DataDok >= @OkresOd AND Trn_DataDok<=@OkresDo").GetSqlDataTable(dataOdParametr, dataDoParametr);
            List<int> ret = new List<int>();
            // An empty period gives an empty list, not null.
            ret.AddRange(dt.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row["Trn_TrnID"])));
            
            return ret;
        }
        /// <summary>
        /// Szuka towaru/usługi o zadanym ID
        /// </summary>
        /// <param name="idTwr"></param>
        /// <returns>TypAndId wartości towaru</returns>
        public Optima.Common.Helpers.TypAndId GetItemVendorRef(int idTwr)
        {
            SqlParameter nazwaParametr = new SqlParameter("@TwrID", System.Data.SqlDbType.NVarChar) { Value = idTwr };
            int towarID = new Optima.Common.Logic.DataReaders.Handel.ZasListaDataReader(m_Context).Select("Twr_KntId").FromDefaultSource().Where("TWR_TWRID=@TwrID").GetSqlInt(nazwaParametr);
            // A Twr_KntId above zero gives (1, Twr_KntId); any other value falls back to (1, 1).
            if (towarID > 0)
                return new Optima.Common.Helpers.TypAndId(1, towarID);
            return new Optima.Common.Helpers.TypAndId(1, 1); //default - sprzedaż w detalu

        }
        /// <summary>
        /// Przeszukuje nazwy towarów i usług i zwraca TwrID pierwszego pasującego
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public int GetItemIdByName(string nazwa)
        {
            SqlParameter nazwaParametr = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = nazwa };
            // Partial match: 'mleko' also finds 'mleko 2%'. GetItemIdByExactName below needs the
            // whole name.
            return new Optima.Common.Logic.DataReaders.Handel.ZasListaDataReader(m_Context).Select("Twr_TwrId").FromDefaultSource().Where("TWR_Nieaktywny=0 AND TWR_Nazwa LIKE '%' + @Name + '%'").GetSqlInt(nazwaParametr);
        }
        /// <summary>
        /// Porównuje dokładnie nazwy towarów i usług i zwraca TwrID pierwszego pasującego
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public int GetItemIdByExactName(string nazwa)
        {
            SqlParameter nazwaParametr = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = nazwa };
            // Equality on TWR_Nazwa, limited to active products like the partial search.
            return new Optima.Common.Logic.DataReaders.Handel.ZasListaDataReader(m_Context).Select("Twr_TwrId").FromDefaultSource().Where("TWR_Nieaktywny=0 AND TWR_Nazwa = @Name ").GetSqlInt(nazwaParametr);
        }

        /// <summary>
        /// Searches only documents with TrN_Bufor = 0, using a partial match on TrN_NumerPelny, so
        /// a short fragment can match several numbers.
        /// </summary>
        public int GetInvoiceIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.FaListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        /// <summary>
        /// Same filter as GetInvoiceIdByNumber. This method and each following
        /// Get…DocumentIdByNumber method differ only in the list reader class they query.
        /// </summary>
        public int GetPaDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.PAListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public int GetRoDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.ROListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public int GetZdDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.ZDListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public int GetPfDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.PFListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public int GetFzDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.FZListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        /// <summary>
        /// Same non-buffer, partial-number filter as above; only WZListaDataReader differs.
        /// </summary>
        public int GetWzDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.WZListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public int GetPzDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.PZListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public int GetRwDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.RWListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public int GetPwDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.PWListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        /// <summary>
        /// Same non-buffer, partial-number filter; only MMListaDataReader differs.
        /// </summary>
        public int GetMmDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.MMListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public int GetPwpDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.PWPListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        /// <summary>
        /// Same non-buffer, partial-number filter; only PIListaDataReader differs.
        /// </summary>
        public int GetPiDocumentIdByNumber(string numerfVS)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            return new Optima.Common.Logic.DataReaders.Handel.PIListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor = 0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
        }
        public IDokumentHaMag OpenDocumentByNumber(string numerfVS, IAdoSession Session)
        {
            SqlParameter nazwaParametr = new SqlParameter("@NumerDok", System.Data.SqlDbType.NVarChar) { Value = numerfVS };
            // Unlike the Get…DocumentIdByNumber lookups above, TrN_Bufor>=0 accepts both buffered
            // and non-buffered invoices.
            int idfaktura = new Optima.Common.Logic.DataReaders.Handel.FaListaDataReader(m_Context).Select("TrN_TrNID").FromDefaultSource().Where("TrN_Bufor>=0 AND TrN_NumerPelny LIKE '%' + @NumerDok + '%'").GetSqlInt(nazwaParametr);
            // The found id is concatenated into the filter and the document is opened in the
            // caller's session.
            return (IDokumentHaMag)Session.CreateObject("CDN.DokumentyHaMag", "TrN_TrNID=" + idfaktura);
        }

        /// <summary>
        /// Tworzy nowy dokument o zadanym rodzaju i podmiocie.
        /// </summary>
        /// <param name="rodzaj"></param>
        /// <param name="typDokumentu"></param>
        /// <param name="Session"></param>
        /// <param name="podmiot"></param>
        /// <returns>utworzony dokument</returns>
        public IDokumentHaMag CreateWarehouseDocument(int rodzaj, int typDokumentu, IAdoSession Session, Optima.Common.Helpers.TypAndId podmiot)
        {
            // AddNew on the CDN.DokumentyHaMag collection gives a new document that exists only in
            // the session's memory.
            var dok = (IDokumentHaMag)((ICollection)Session.CreateObject("CDN.DokumentyHaMag", null)).AddNew(null);
            dok.Rodzaj = rodzaj;
            dok.TypDokumentu = typDokumentu;

            // A document is created outside the buffer only when typDokumentu is 302 and the
            // operator's BlokadaFAPADoBufora equals 1.
            if (((IParametryOperatora)m_Context.OptimaAccess.LoginInfo.OperatorParam).BlokadaFAPADoBufora == 1 && typDokumentu == 302)
            {
                //jeśli operator ma ustawioną blokadę na wystawianie dokumentów do bufora.
                dok.Bufor = 0; //wystaw jako dokument ostateczny
            }
            else
            {
                dok.Bufor = 1;//w innym przypadku wystawiamy jako dokument buforowy dajac mozliwosc uzupelnienia danych i zatwierdzenia recznego
            }

            // Both flags are set to 0 for every document this method creates.
            dok.GenerujWZ = 0; //nie generuj WZ
            dok.Korekta = 0;

            int idMag = 0;
            // The operator's Magazyn symbol is passed through FieldValueConverter before matching.
            // Only an active warehouse with Mag_Typ 1 and exactly that symbol is used.
            if (string.IsNullOrEmpty(((IParametryOperatora)m_Context.OptimaAccess.LoginInfo.OperatorParam).Magazyn) == false) {
                SqlParameter nazwaParametr = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = m_Context.Data.FieldValueConverter.ConvertValue(((IParametryOperatora)m_Context.OptimaAccess.LoginInfo.OperatorParam).Magazyn, false) };
                object domyslnyMag = new Optima.Common.Logic.DataReaders.Handel.MagListaDataReader(m_Context).Select("Mag_MagId").FromDefaultSource().Where("Mag_Nieaktywny = 0 and Mag_Typ = 1 and Mag_Symbol = @Name ").GetSqlScalar(nazwaParametr);
                if (domyslnyMag != null && domyslnyMag != DBNull.Value) {
                    idMag = Convert.ToInt32(domyslnyMag); //pobiera domyślny magazyn operatora
                    dok.MagazynZrodlowyID = idMag;
                }
            }

            // When the operator's warehouse is found, it is already set as the source warehouse
            // above; otherwise a fallback is chosen here.
            if (idMag == 0) { //jeśli nie znaleziono magazynu zgodnego z ustawieniami operatora
                idMag = dok.ZnajdzMagazynDomyslny(0);//pobierz dowolny magazyn domyślny

                // If ZnajdzMagazynDomyslny(0) returns 0 or less, warehouse id 1 is used.
                if (idMag > 0)
                {
                    dok.MagazynZrodlowyID = idMag;
                }
                else
                {
                    //jeśli nie ma ani jednego magazynu domyślnego, to ustaw dowolny magazyn
                    dok.MagazynZrodlowyID = 1;
                }
            } 
            // The party type and id come straight from the TypAndId given, such as a
            // FindEntityByName result.
            dok.PodmiotTyp = podmiot.Typ;
            dok.PodID = podmiot.Id;

            return dok;
        }

        public IDokumentHaMag CreateWarehouseTransfer(IAdoSession Session, string magZrodlowy, string magDocelowy)
        {
            var dok = (IDokumentHaMag)((ICollection)Session.CreateObject("CDN.DokumentyHaMag", null)).AddNew(null);
            // Always type 312 with Rodzaj 312000, always buffered, with no operator settings
            // consulted.
            dok.Rodzaj = 312000;
            dok.TypDokumentu = 312;
            dok.Bufor = 1;
            dok.GenerujWZ = 0;

            int idMag = 0;
            SqlParameter nazwaParametr = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = magZrodlowy};
            // The source warehouse must be an active warehouse with Mag_Typ 1 whose symbol equals
            // magZrodlowy.
            object domyslnyMag = new Optima.Common.Logic.DataReaders.Handel.MagListaDataReader(m_Context).Select("Mag_MagId").FromDefaultSource().Where("Mag_Nieaktywny = 0 and Mag_Typ = 1 and Mag_Symbol = @Name ").GetSqlScalar(nazwaParametr);
            if (domyslnyMag != null && domyslnyMag != DBNull.Value)
            {
                idMag = Convert.ToInt32(domyslnyMag); //pobiera domyślny magazyn operatora
            }
            // The id found by symbol, or 0 when there was none, is passed to
            // ZnajdzMagazynDomyslny, and that call's result becomes the source. A result of 0 or
            // less falls back to 1.
            idMag = dok.ZnajdzMagazynDomyslny(idMag);
            if (idMag > 0)
            {
                dok.MagazynZrodlowyID = idMag;
            }
            else
            {
                dok.MagazynZrodlowyID = 1;
            }
            // Reset so that a target symbol with no match cannot reuse the source id.
            idMag = 0;
            nazwaParametr = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = magDocelowy };
            domyslnyMag = new Optima.Common.Logic.DataReaders.Handel.MagListaDataReader(m_Context).Select("Mag_MagId").FromDefaultSource().Where("Mag_Nieaktywny = 0 and Mag_Typ = 1 and Mag_Symbol = @Name ").GetSqlScalar(nazwaParametr);
            if (domyslnyMag != null && domyslnyMag != DBNull.Value)
            {
                idMag = Convert.ToInt32(domyslnyMag); //pobiera domyślny magazyn operatora
            }
            // The target gets no default-warehouse step: a symbol with no match goes straight to
            // warehouse 1.
            if (idMag > 0)
            {
                dok.MagazynDocelowyID = idMag;
            }
            else
            {
                dok.MagazynDocelowyID = 1;
            }
            // The party is always type 1, id 1 for transfers.
            dok.PodmiotTyp = 1;
            dok.PodID = 1;
            return dok;
        }


        /// <summary>
        /// dodaje element do dokumentu
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="idTwr"></param>
        /// <param name="il"></param>
        public void AddDocumentLine(IDokumentHaMag doc, int idTwr, decimal il)
        {
            //polecenie dodające wiersz do dokumentu w pamięci (nie w bazie)
            IElementHaMag el = (IElementHaMag)doc.Elementy.AddNew(null);

            // The quantity is converted from decimal to double for the COM property.
            el.TowarID = idTwr;
            el.Ilosc = Convert.ToDouble(il);

            try
            {
                // AddNew has already added the line before Verify runs. A failure is rethrown as
                // ApplicationException carrying el.TowarKod and the original message.
                el.Verify();
            }
            catch(Exception ex)
            {
                throw new ApplicationException(string.Format("Błąd zapisu towaru {0}. {1}", el.TowarKod, ex.Message));
            }
        }
        /// <summary>
        /// Przeszukuje nazwy grup towarów i usług i zwraca TwGID pierwszej pasującej
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns>GIDNumer grp</returns>
        public int GetProductGroupIdByCode(string nazwa)
        {
            SqlParameter nazwaParametr = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar) { Value = nazwa };
            // Exact TwG_Kod match limited to TWG_GidTyp -16, TWG_GROTyp -16 and TWG_GRONumer 0,
            // unlike the LIKE match ProductGroupPriceCommand uses for groups.
            return new Optima.Common.Logic.DataReaders.Handel.TwGListaDataReader(m_Context).Select("TwG_GIDNumer").FromDefaultSource().Where("TWG_GidTyp = -16 AND TWG_GROTyp = -16 AND TWG_GRONumer = 0 AND TwG_Kod = @Name").GetSqlInt(nazwaParametr);
        }
    }
}
