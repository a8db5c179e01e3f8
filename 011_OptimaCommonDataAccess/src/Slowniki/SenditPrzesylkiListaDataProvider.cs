/*
 * Lists rows of CDN.SenditZleceniePrzesylki for one courier type, which is passed to the
 * constructor and stays fixed for the instance. The constructor registers columns and SQL
 * expressions that depend on that type, and MandatoryFilter limits rows to it. From adds the joins
 * those expressions rely on, including text from CDN.ZasobyJezykowe in the current UI language.
 * Type 7 gets its own shipping columns, and every other type gets Status and SZL_StatusNasz. Types
 * 4, 5 and 6 also get extra service label columns.
 */
namespace Optima.Common.DataAccess.Slowniki
{
   using System.Collections.Generic;
   using System.Threading;

   using Optima.Common.DataAccess.Common;
   using Optima.Common.DataAccess.Properties;
   using Optima.Common.Helpers;

   #region Interface

   public class SenditPrzesylkiListaDataProvider : ListDataProviderBaseWithAttributesExpressions
   {
      /// <summary>
      /// Courier type set at construction; it drives the expressions, the required fields, the
      /// joins and the mandatory filter.
      /// </summary>
      private int _typKuriera;
      private readonly string[] _defaultSorting = new[] { "SZL_NumerString", "SZL_NumerNr" };

      #region Public methods

      public SenditPrzesylkiListaDataProvider(IDataContext dataContext, int typKuriera)
         : base(dataContext)
      {
         KeyField = "SZL_SZLID";
         AddFields("SZL_NumerPelny", "SZL_DataDok", "SZL_NumerNr", "SZL_NumerString", "SZL_Bufor", "SZL_DataWyslania",
                   "SZL_DataKurierOD", "SZL_OdbNazwa", "SZL_Odebral", "SZL_DataStatusu", "SZL_OdbEmail", "SZL_OdbTelefon", "SZL_OdbUlica", "SZL_OdbNrDomu",
                   "SZL_OdbNrLokalu", "SZL_OdbMiasto", "SZL_OdbKodPocztowy", "SZL_NumerZleceniaSendit", "SZL_NumerProtokoluOdbioru",
                   "SZL_FirmaKurierskaID", "SZL_NumerZleceniaOdbioru", "SZL_TypKuriera", "SZL_BladWalidacji", "SZL_NrListuPrzewozowego", "SZL_SANNazwa",
                   "SZL_OdbiorcaTyp", "SZL_OdbID", "SZL_UrzadNadaniaAdres",  "SZL_AllegroTransactionId",  "SZL_AllegroUserId", "SZL_KurierNazwa");

         // Odb and ADROdb come from the joins in From. SZL_PrzesylkaDoOddzialu picks which code is
         // shown, and isnull turns a missing match into an empty string.
         AddExpression("isnull(CASE WHEN SZL_PrzesylkaDoOddzialu =1 THEN ADROdb.SAN_Kod ELSE Odb.Pod_Kod end, '')", "Knt_OdbKod");
         AddExpression("isnull(CASE WHEN ADRNad.SAN_SANID > 0 THEN ADRNad.SAN_Kod ELSE '' end, '')", "SANKod");

         _typKuriera = typKuriera;
         // Aliases F and G used here exist only in the type 7 form of From, so these expressions
         // and that join must stay in step.
         if (typKuriera == 7)
         {
            AddField("SZL_ShippingStan");
            AddExpression("isnull(F.ZJE_Komunikat, '')", "ShippingStan");
            AddExpression("isnull(G.ZJE_Komunikat, '')", "ShippingStatus");
         }
         else
         {
            // Alias E is joined for every type; when no text exists for SZL_Status in the current
            // language, the raw status value is shown.
            AddExpression("isnull(E.ZJE_Komunikat, SZL_Status)", "Status");
            // The labels are read from resources once, at construction, and written into the SQL
            // as literals. SZL_Bufor 1 gives the first label, -1 the second, and any other value
            // the third.
            AddExpression(string.Format("CASE WHEN SZL_Bufor = 1 THEN '{0}' ELSE CASE WHEN SZL_Bufor = -1 THEN '{1}' ELSE '{2}' END END", Properties.Resources.SenditPrzesylki_Niewyslane, Properties.Resources.SenditPrzesylki_Anulowane, Properties.Resources.SenditPrzesylki_Wyslane), "SZL_StatusNasz");
         }

         // The CASE pairs SZL_TypPaczkiDPD with SZL_Serwis, e.g. 2 and 1 give 'Usługa Paczkowa
         // Paczka Ekstra 24'; any pair not listed gives an empty string.
         if (typKuriera == 4)
            AddExpression(@"(CASE  
WHEN SZL_TypPaczkiDPD = 0 AND SZL_Serwis=0  THEN 'Pocztex Ekspres 24' 
WHEN SZL_TypPaczkiDPD = 0 AND SZL_Serwis=1  THEN 'Pocztex Krajowy' 
WHEN SZL_TypPaczkiDPD = 1 THEN 'Pocztex Kurier 48'
WHEN SZL_TypPaczkiDPD = 2 AND SZL_Serwis=0 THEN 'Usługa Paczkowa Paczka 24'
WHEN SZL_TypPaczkiDPD = 2 AND SZL_Serwis=1 THEN 'Usługa Paczkowa Paczka Ekstra 24'
WHEN SZL_TypPaczkiDPD = 2 AND SZL_Serwis=2 THEN 'Usługa Paczkowa Paczka 48'
WHEN SZL_TypPaczkiDPD = 3 AND SZL_Serwis=0 THEN 'Paczka Pocztowa Ekonomiczna'
WHEN SZL_TypPaczkiDPD = 3 AND SZL_Serwis=1 THEN 'Paczka Pocztowa Priorytet'
WHEN SZL_TypPaczkiDPD = 4 AND SZL_Serwis=0 THEN 'Przesyłka polecona Ekonomiczna'
WHEN SZL_TypPaczkiDPD = 4 AND SZL_Serwis=1 THEN 'Przesyłka polecona Priorytet'
WHEN SZL_TypPaczkiDPD = 5 AND SZL_Serwis=0 THEN 'Przesyłka Firmowa polecona Ekonomiczna'
WHEN SZL_TypPaczkiDPD = 5 AND SZL_Serwis=1 THEN 'Przesyłka Firmowa polecona Piorytet'
WHEN SZL_TypPaczkiDPD = 6 AND SZL_Serwis=0 THEN 'Pocztex 2.0 Kurier'
ELSE '' 
END)", "UslugaPocztowa");

         // For types 5 and 6, three label columns are added. SZL_Serwis 0 and any unlisted code
         // give an empty string, and so do unlisted SZL_TypPaczkiDPD values in the two CASEs
         // below.
         if (typKuriera == 6 || typKuriera == 5)
         {
            AddExpression(string.Format(@"CASE SZL_Serwis  
WHEN 0 THEN '' 
WHEN 1 THEN '{0}'
WHEN 2 THEN '{1}'
WHEN 3 THEN '{2}'
ELSE '' 
END", Properties.Resources.SenditPrzesylki_InpostNadaniePaczkomat, Properties.Resources.SenditPrzesylki_InpostNadanieZlecenieOdbioru, Properties.Resources.SenditPrzesylki_InpostNadaniePOP), "SposobNadaniaInpost");
            AddExpression(@"CASE SZL_TypPaczkiDPD
WHEN 0 THEN 'Paczkomaty' 
WHEN 1 THEN 'Kurier'
ELSE '' 
END", "RodzajPrzesylkiInpost");
            AddExpression(@"CASE SZL_TypPaczkiDPD 
WHEN 0 THEN 'Paczkomaty 24' 
WHEN 1 THEN 'miniKurier24'
WHEN 2 THEN 'Kurier24'
ELSE '' 
END", "RodzajPrzesylkiInpostAllegro");
         }

      }
      #endregion

      #region Protected methods

      protected override void UpdateRequiredFields(IList<string> fields)
      {
         base.UpdateRequiredFields(fields);

         // These columns are loaded on every query, whatever was requested; type 7 adds two more
         // below.
         fields.AddIfNotContains("SZL_Bufor");
         fields.AddIfNotContains("SZL_NumerNr");
         fields.AddIfNotContains("SZL_NumerString");
         fields.AddIfNotContains("SZL_TypKuriera");
         fields.AddIfNotContains("SZL_OdbiorcaTyp");
         fields.AddIfNotContains("SZL_OdbID");

         if (_typKuriera == 7)
         {
            fields.AddIfNotContains("SZL_NumerZleceniaSendit");
            fields.AddIfNotContains("SZL_ShippingStan");
         }
      }

      #endregion

      #region Protected properties

      protected override string MandatoryFilter
      {
         get
         {
            // Limits rows to the courier type given to the constructor.
            return "SZL_TypKuriera = " + _typKuriera;
         }
      }

      protected override string From
      {
         get
         {
            // The language id is the LCID of the current thread's UI culture, read on each call.
            // It therefore follows the culture at query time, unlike the resource labels fixed in
            // the constructor.
            string fromClause = @"CDN.SenditZleceniePrzesylki A 
                    LEFT OUTER JOIN CDN.SenditAdresyNadawcze ADROdb ON SZL_OdbSANID=ADROdb.SAN_SANID
                    LEFT OUTER JOIN CDN.SenditAdresyNadawcze ADRNad ON SZL_SANID=ADRNad.SAN_SANID
                    LEFT OUTER JOIN CDN.PodmiotyView Odb ON Odb.Pod_PodId=A.SZL_OdbID AND A.SZL_OdbiorcaTyp=Odb.Pod_PodmiotTyp" +
                    " LEFT OUTER JOIN CDN.ZasobyJezykowe AS E ON E.ZJE_ID=A.SZL_Status AND E.ZJE_Jezyk=" + Thread.CurrentThread.CurrentUICulture.LCID.ToString();
            // F and G turn SZL_ShippingStan and SZL_ShippingStatus into text for the type 7
            // expressions.
            if (_typKuriera == 7)
            {
               fromClause = fromClause + " LEFT OUTER JOIN CDN.ZasobyJezykowe AS F ON F.ZJE_ID=A.SZL_ShippingStan AND F.ZJE_Jezyk=" + Thread.CurrentThread.CurrentUICulture.LCID.ToString()
                  + " LEFT OUTER JOIN CDN.ZasobyJezykowe AS G ON G.ZJE_ID=A.SZL_ShippingStatus AND G.ZJE_Jezyk=" + Thread.CurrentThread.CurrentUICulture.LCID.ToString();

            }

            return fromClause;
         }
      }

      protected override string[] DefaultSorting
      {
         get
         {
            return _defaultSorting;
         }
      }

      #endregion

      #region Public members

      /// <summary>
      /// Opens and closes a schema update with no changes in between, so any effect comes from the
      /// base's EndSchemaUpdate handling.
      /// </summary>
      public void UpdateExpression()
      {
         BeginSchemaUpdate();
         EndSchemaUpdate(false);
      }
      #endregion
   }

   #endregion
}
