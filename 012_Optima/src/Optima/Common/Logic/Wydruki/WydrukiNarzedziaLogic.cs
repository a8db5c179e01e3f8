using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Narzędzia wydruków: pliki tymczasowe do usunięcia, unikalne nazwy plików wynikowych,
    /// ustawienie UseDVC, suma kontrolna do dziennika i zmienne z nazwą wydruku.
    /// Written from its callers (Wydruk*, UrzadzenieWydruku, DBSavePrintoutManager, the executors).
    /// </summary>
    public static partial class WydrukiNarzedziaLogic
    {
        /// <summary>Rejestruje plik tymczasowy; usuwany jest przy zamknięciu kontekstu.</summary>
        public static void DodajPlikDoUsuniecia(string plik)
        {
            if (!string.IsNullOrEmpty(plik))
                OptimaContext.Instance.AddFileToDeleteOnDispose(plik);
        }

        /// <summary>
        /// Dokleja do nazwy znacznik czasu (i opcjonalnie kilka znaków losowych), np.
        /// "Faktura" daje "Faktura_20240305_140709123_ab12".
        /// </summary>
        public static string AppendUniqueSuffix(string nazwa, bool losowo)
        {
            string suffix = "_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff");
            if (losowo)
                suffix += "_" + Guid.NewGuid().ToString("N").Substring(0, 4);
            return nazwa + suffix;
        }

        /// <summary>
        /// Zwraca ścieżkę, pod którą nie ma jeszcze pliku: gdy plik istnieje, nazwa dostaje przyrostek
        /// " (n)"; z losowo - przyrostek unikalny.
        /// </summary>
        public static string MakeFileNameUniqueByAddingSuffix(string sciezka, bool losowo)
        {
            if (string.IsNullOrEmpty(sciezka) || !File.Exists(sciezka))
                return sciezka;
            string katalog = Path.GetDirectoryName(sciezka) ?? string.Empty;
            string nazwa = Path.GetFileNameWithoutExtension(sciezka);
            string rozszerzenie = Path.GetExtension(sciezka);
            if (losowo)
                return Path.Combine(katalog, AppendUniqueSuffix(nazwa, true) + rozszerzenie);
            for (int i = 1; ; i++)
            {
                string kandydat = Path.Combine(katalog, nazwa + " (" + i + ")" + rozszerzenie);
                if (!File.Exists(kandydat))
                    return kandydat;
            }
        }

        /// <summary>
        /// Zwraca ścieżkę pliku o tej samej nazwie, ale w nowym, unikalnym podkatalogu katalogu pliku,
        /// gdy plik już istnieje (lub gdy zawsze). katalogGlowny to utworzony podkatalog,
        /// utworzonoPodkatalog mówi, czy go utworzono (wołający rejestruje go do usunięcia).
        /// </summary>
        public static string MakeFilePathUniqueByAddingSubfolder(string sciezka, bool zawsze, bool tylkoGdyIstnieje, bool utworzKatalog,
            out string katalogGlowny, out bool utworzonoPodkatalog)
        {
            katalogGlowny = Path.GetDirectoryName(sciezka) ?? string.Empty;
            utworzonoPodkatalog = false;
            bool istnieje = File.Exists(sciezka);
            if (!zawsze && (tylkoGdyIstnieje && !istnieje))
                return sciezka;
            if (!zawsze && !istnieje)
                return sciezka;

            string podkatalog = Path.Combine(katalogGlowny, AppendUniqueSuffix("W", true));
            if (utworzKatalog)
            {
                Directory.CreateDirectory(podkatalog);
                utworzonoPodkatalog = true;
            }
            katalogGlowny = podkatalog;
            return Path.Combine(podkatalog, Path.GetFileName(sciezka));
        }

        /// <summary>Ustawienie UseDVC: tylko "false" (dowolna wielkość liter) je wyłącza.</summary>
        public static bool GetUseDvc()
        {
            string useDvc = ConfigurationManager.AppSettings["UseDVC"];
            return useDvc == null || useDvc.ToLower() != "false";
        }

        /// <summary>Suma kontrolna znaków (do dziennika zamiast samego tekstu), np. hasła.</summary>
        public static int CalcCheckSum(char[] znaki)
        {
            int suma = 0;
            if (znaki == null)
                return suma;
            unchecked
            {
                foreach (char c in znaki)
                    suma = suma * 31 + c;
            }
            return suma;
        }

        /// <summary>Ustawia zmienne NazwaWydruku i NazwaZestawu (tworzy słownik, gdy go nie ma).</summary>
        public static void DodajNazwyWydrukuDoZmiennychDynamicznych(ref IDictionary<string, DynamicVariable> zmienne, string nazwaWydruku, string nazwaZestawu)
        {
            if (zmienne == null)
                zmienne = new Dictionary<string, DynamicVariable>();
            UstawZmienna(zmienne, "NazwaWydruku", nazwaWydruku);
            UstawZmienna(zmienne, "NazwaZestawu", nazwaZestawu);
        }

        private static void UstawZmienna(IDictionary<string, DynamicVariable> zmienne, string nazwa, string wartosc)
        {
            string klucz = nazwa.ToUpper();
            DynamicVariable zmienna;
            if (zmienne.TryGetValue(klucz, out zmienna))
                zmienna.Value = wartosc;
            else
                zmienne.Add(klucz, new DynamicVariable(nazwa, wartosc, DynamicVariableValueType.Text, DynamicVariableValueRange.LocalDedicated));
        }
        /// <summary>
        /// Usuwa białe znaki ze zmiennych ({...}) wzorca nazwy pliku wynikowego, np. "{Numer Dok}_x" -> "{NumerDok}_x";
        /// tekst poza klamrami zostaje bez zmian.
        /// </summary>
        public static string UsunBialeZnakiZeZmiennychWeWzorcuNazwyPlikuWynikowegoWydruku(string wzorzec)
        {
            if (string.IsNullOrEmpty(wzorzec))
                return wzorzec;
            return System.Text.RegularExpressions.Regex.Replace(wzorzec, @"\{[^{}]*\}",
                m => System.Text.RegularExpressions.Regex.Replace(m.Value, @"\s+", string.Empty));
        }

        /// <summary>
        /// Czy wzorzec nazwy pliku wynikowego nadaje się na nazwę pliku: tekst poza zmiennymi ({...}, wyliczanymi przy
        /// wydruku) nie zawiera żadnego ze znaków \ / : * ? " &lt; &gt; |. Pusty wzorzec jest poprawny.
        /// </summary>
        public static bool WalidujWzorzecNazwyPlikuWynikowegoWydruku(string wzorzec)
        {
            if (string.IsNullOrEmpty(wzorzec))
                return true;
            string poza = System.Text.RegularExpressions.Regex.Replace(wzorzec, @"\{[^{}]*\}", string.Empty);
            return poza.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) < 0;
        }

        /// <summary>
        /// Log4netHelper wykonania wydruków z poziomem z ustawienia LogowaniePoziomPlik (tak jak WydrFormat):
        /// 2 - szczegółowy, inna wartość lub błąd odczytu - 0.
        /// </summary>
        public static Optima.Common.Helpers.Log4netHelper GetLog4netHelper(log4net.ILog log)
        {
            int poziom = 0;
            try
            {
                if (OptimaContext.Instance.ConfigAccess.GetIntValue("LogowaniePoziomPlik") == 2)
                    poziom = 2;
            }
            catch
            {
            }
            return new Optima.Common.Helpers.Log4netHelper((Optima.Common.Helpers.LogInfoLevel)poziom);
        }
    }

    /// <summary>Stałe i narzędzia wydruków czytane przez Wydruk.cs (using static).</summary>
    public static partial class WydrukiLogic
    {
    }
}
