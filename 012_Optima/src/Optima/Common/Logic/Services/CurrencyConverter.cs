using System;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;
using CDNHeal;
using log4net;
using Optima.Common.Helpers;

using Optima.Common;

namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// Konwerter walut
    /// </summary>
    public class CurrencyConverter
    {
        #region Fields

        private readonly OptimaContext _optimaContext;

        /// <summary>
        /// Data, do której wykonuje się konwersja
        /// </summary>
        private readonly DateTime _today;

        /// <summary>
        /// Symbol kodu systemowego
        /// </summary>
        private readonly string _systemCurrencySymbol;

        private IAdoSession _session;
        private IAdoCollection _currencies;

        #endregion

        #region Construcotrs

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="today"></param>
        public CurrencyConverter(OptimaContext context, DateTime today)
        {
            _optimaContext = context;
            _today = today;
            _systemCurrencySymbol = context.OptimaAccess.SystemCurrencySymbol;
        }

        #endregion Constructors

        #region Private methods

        /// <summary>
        /// The session and currency collection are created lazily on first conversion and then
        /// reused for the converter's lifetime.
        /// </summary>
        private void InitSession()
        {
            if (_session == null)
            {
                _session = _optimaContext.LoginData.Login.CreateSession();
            }
            if (_currencies == null)
            {
                _currencies = (IAdoCollection)_session.CreateObject(@"CDN.Waluty", null);
            }
        }

        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Określa czy dana waluta jest walutą Systemową
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private bool IsSystem(string symbol)
        {
            return _systemCurrencySymbol.EqualsIC(symbol);
        }

        /// <summary>
        /// Przelicza wartość z jednej waluty do drugiej
        /// </summary>
        /// <param name="valueCurrency">Wartość do przeliczenia</param>
        /// <param name="sourceCurrency">Waluta źródłowa</param>
        /// <param name="targetCurrency">Waluta wynikowa</param>
        /// <returns>true, gdy nie wystąpiły problemy z przewalutowaniem, false gdy pojawił się błąd</returns>
        public bool Exchange(ref decimal valueCurrency,
                             string sourceCurrency, string targetCurrency)
        {
            // A zero amount converts to zero in any currency, so no quote is looked up and no
            // session is opened.
            if (valueCurrency == 0.0M)
                return true;

            sourceCurrency = TrimCurrencySymbol(sourceCurrency);
            targetCurrency = TrimCurrencySymbol(targetCurrency);

            // Comparison is ordinal and runs after trimming, so "pln", "'PLN'" and "N'PLN'" all
            // count as the same symbol and leave the amount unchanged.
            if (sourceCurrency.Equals(targetCurrency))
                return true;

            try
            {
                // The quote is always fetched for the non-system side; when the source is already
                // the system currency, the target's quote is the one needed.
                string currencySymbol = sourceCurrency;

                if (IsSystem(sourceCurrency))
                {
                    currencySymbol = targetCurrency;
                }

                InitSession();

                // First throws when no currency has this symbol; the catch below turns that into a
                // false return, and the amount keeps whatever value it had at that point.
                Notowanie notowanie = _currencies.Cast<IWaluta>().First(item => item.Symbol == currencySymbol).PobierzNotowanie(_today, null);
                    
                if (IsSystem(sourceCurrency))
                {
                    valueCurrency = notowanie.KursLM.ObliczKwoteWal(valueCurrency);
                }
                else
                {
                    // Foreign to foreign goes through the system currency: first to system with
                    // the source quote, then to the target with the target's own quote.
                    valueCurrency = notowanie.KursLM.ObliczKwoteSys(valueCurrency);

                    if (!IsSystem(targetCurrency))
                    {
                        notowanie = _currencies.Cast<IWaluta>().First(item => item.Symbol == targetCurrency).PobierzNotowanie(_today, null);
                        valueCurrency = notowanie.KursLM.ObliczKwoteWal(valueCurrency);
                    }
                }

                return true;
            }
            catch (COMException e)
            {
                // COM errors and other errors are logged the same way; both end in a false return.
                LogManager.GetLogger(typeof(CurrencyConverter)).Error(String.Format("Przewalutowanie: {0} {1} na {2}", valueCurrency, sourceCurrency, targetCurrency), e);
            }
            catch (Exception e)
            {
                LogManager.GetLogger(typeof(CurrencyConverter)).Error(String.Format("Przewalutowanie: {0} {1} na {2}", valueCurrency, sourceCurrency, targetCurrency), e);
            }

            return false;
        }

        /// <summary>
        /// Przelicza wartość z jednej waluty do drugiej z dokładnością do zaokrąglenia
        /// </summary>
        /// <param name="valueCurrency">Wartość do przeliczenia</param>
        /// <param name="sourceCurrency">Waluta źródłowa</param>
        /// <param name="targetCurrency">Waluta wynikowa</param>
        /// <param name="round">Precyzja zaokrąglenia</param>
        /// <returns>true, gdy nie wystąpiły problemy z przewalutowaniem, false gdy pojawił się błąd</returns>
        public bool ExchangePrecision(ref decimal valueCurrency, string sourceCurrency, string targetCurrency, int round)
        {
            if (valueCurrency == 0.0M)
                return true;

            sourceCurrency = TrimCurrencySymbol(sourceCurrency);
            targetCurrency = TrimCurrencySymbol(targetCurrency);

            if (sourceCurrency.Equals(targetCurrency))
                return true;

            try
            {
                string currencySymbol = sourceCurrency;

                if (IsSystem(sourceCurrency))
                {
                    currencySymbol = targetCurrency;
                }

                InitSession();

                Notowanie notowanie = _currencies.Cast<IWaluta>().First(item => item.Symbol == currencySymbol).PobierzNotowanie(_today, null);
                    
                if (IsSystem(sourceCurrency))
                {
                    // Quote KursM units of foreign currency cost KursL system units, so system to
                    // foreign multiplies by KursM/KursL. Example: L=4.5, M=1 turns 90 system into
                    // 20 foreign.
                    valueCurrency = Math.Round(valueCurrency*(decimal) notowanie.KursM/(decimal) notowanie.KursL, round);
                }
                else
                {
                    // Foreign to system multiplies by KursL/KursM; rounding happens after each
                    // leg, so a cross conversion rounds twice.
                    valueCurrency = Math.Round(valueCurrency*(decimal) notowanie.KursL/(decimal) notowanie.KursM, round);

                    if (!IsSystem(targetCurrency))
                    {
                        notowanie = _currencies.Cast<IWaluta>().First(item => item.Symbol == targetCurrency).PobierzNotowanie(_today, null);
                        valueCurrency = Math.Round(valueCurrency*(decimal) notowanie.KursM/(decimal) notowanie.KursL, round);
                    }
                }

                return true;
            }
            catch (COMException e)
            {
                LogManager.GetLogger(typeof(CurrencyConverter)).Error(String.Format("Przewalutowanie: {0} {1} na {2}", valueCurrency, sourceCurrency, targetCurrency), e);
            }
            catch (Exception e)
            {
                LogManager.GetLogger(typeof(CurrencyConverter)).Error(String.Format("Przewalutowanie: {0} {1} na {2}", valueCurrency, sourceCurrency, targetCurrency), e);
            }

            return false;
        }

        #endregion Public methods

        /// <summary>
        /// Ujednolica oznaczenie symbolu waluty
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        [System.ComponentModel.Localizable(false)]
        private string TrimCurrencySymbol(string symbol)
        {
            // A null or empty symbol means the system currency.
            if (string.IsNullOrEmpty(symbol))
                symbol = _systemCurrencySymbol;

            symbol = symbol.ToUpper();

            // Strips SQL-style quoting such as N'EUR' or 'EUR'; the N' form is checked first, so
            // both wrappers can be removed in turn.
            if (symbol.StartsWith("N'") && symbol.EndsWith("'"))
            {
                symbol = symbol.Substring(2, symbol.Length - 3);
            }

            if (symbol.StartsWith("'") && symbol.EndsWith("'"))
            {
                symbol = symbol.Substring(1, symbol.Length - 2);
            }

            return symbol;
        }
    }
}
