/*
 * Holds filter settings and turns them into SQL condition text for three queries: a Knt_Kwota
 * threshold, and conditions on BZp_ and Bzd_ columns. Init resets every setting and sets Today to
 * the current date. The caller then sets the properties and reads the three getters, and each
 * getter builds its string anew on every read. No getter adds a condition unless
 * NierozliczonePlatnosciTakNie is true.
 */
namespace Optima.Common.DataAccess.Slowniki
{
   using System;
   using System.ComponentModel;
   using System.Globalization;
   using System.Text;

   using Optima.Common.DataAccess.Common;
   using Optima.Common.DataAccess.Helper;
   using Optima.Common.Enums;
   using Optima.Common.Helpers;
   using Optima.Common.Properties;

   #region Interface

   public class PlatnosciNierozliczoneFilterValues
   {
      /// <summary>
      /// Decides how Today is written as a SQL literal in BnkZdarzeniaFilter.
      /// </summary>
      private readonly DbServerType _dbServerType;

      #region Publiczne konstruktory i metody

      public PlatnosciNierozliczoneFilterValues(DbServerType dbServerType)
      {
         _dbServerType = dbServerType;
      }

      /// <summary>
      /// After Init, NierozliczoneSymbolWaluty and WalutaSystemowa are both empty and so compare
      /// equal. If the currency flag is then switched on without setting either value, the currency
      /// conditions take the form that also accepts a blank currency.
      /// </summary>
      public void Init()
      {
         NierozliczonePlatnosciTakNie = false;
         NierozliczonePrzeterminowaneTakNie = false;
         NierozliczoneProgTakNie = false;
         NierozliczoneRodzajPlatnika = 0;
         NierozliczoneProgKwota = 0;
         NierozliczoneWalutaTakNie = false;
         NierozliczoneSymbolWaluty = string.Empty;
         Today = DateTime.Today;
         WalutaSystemowa = string.Empty;
      }

      #endregion

      #region Pola

      [Localizable(false)]
      public string KwotaLimitFilter
      {
         get
         {
            StringBuilder filter = new StringBuilder();

            // The result is empty unless both flags are true. The text starts with a space and has
            // no AND, so the caller must join it. Invariant culture keeps a dot as the decimal
            // separator, e.g. 1500.5 gives " Knt_Kwota > 1500.5".
            if (NierozliczonePlatnosciTakNie && NierozliczoneProgTakNie)
               filter.AppendFormat(CultureInfo.InvariantCulture, " Knt_Kwota > {0}", NierozliczoneProgKwota);

            return filter.ToString();
         }
      }

      [Localizable(false)]
      public string BnkZapisyFilter
      {
         get
         {
            // Starting from 1=1 lets every later condition be appended with AND; with nothing
            // enabled, the filter is just 1=1.
            StringBuilder filter = new StringBuilder("1=1");

            if (NierozliczonePlatnosciTakNie)
            {
               // NierozliczoneRodzajPlatnika 0 gives direction -1 and any other value gives 1;
               // BnkZdarzeniaFilter uses the opposite mapping.
               filter.AppendFormat(" AND BZp_Kierunek = {0}", NierozliczoneRodzajPlatnika == 0 ? -1 : 1);

               // If the chosen currency equals WalutaSystemowa, rows with a blank currency also
               // match.
               if (NierozliczoneWalutaTakNie)
                  filter.AppendFormat(NierozliczoneSymbolWaluty == WalutaSystemowa ? " AND (BZp_Waluta = '' OR BZp_Waluta = {0})" : " AND BZp_Waluta = {0}", NierozliczoneSymbolWaluty.ToSql());
            }

            return filter.ToString();
         }
      }

      [Localizable(false)]
      public string BnkZdarzeniaFilter
      {
         get
         {
            StringBuilder filter = new StringBuilder("1=1");

            if (NierozliczonePlatnosciTakNie)
            {
               filter.AppendFormat(" AND Bzd_Kierunek = {0}", NierozliczoneRodzajPlatnika == 0 ? 1 : -1);

               // Keeps only rows whose Bzd_DataReal is strictly before Today.
               if (NierozliczonePrzeterminowaneTakNie)
                  filter.AppendFormat(" AND Bzd_DataReal < {0}", Today.ToSql(_dbServerType));

               if (NierozliczoneWalutaTakNie)
                  filter.AppendFormat(NierozliczoneSymbolWaluty == WalutaSystemowa ? " AND (BZd_Waluta = '' OR BZd_Waluta = {0})" : " AND BZd_Waluta = {0}", NierozliczoneSymbolWaluty.ToSql());
            }

            return filter.ToString();
         }
      }

      public bool NierozliczonePlatnosciTakNie
      {
         get;
         set;
      }

      public bool NierozliczonePrzeterminowaneTakNie
      {
         get;
         set;
      }

      public int NierozliczoneRodzajPlatnika
      {
         get;
         set;
      }

      public bool NierozliczoneProgTakNie
      {
         get;
         set;
      }

      public decimal NierozliczoneProgKwota
      {
         get;
         set;
      }

      public bool NierozliczoneWalutaTakNie
      {
         get;
         set;
      }

      public string NierozliczoneSymbolWaluty
      {
         get;
         set;
      }

      public DateTime Today { get; set; }

      public string WalutaSystemowa { get; set; }

      #endregion
   }

   #endregion
}
