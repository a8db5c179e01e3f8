using System;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    /// <summary>
    /// Opis listy wyboru (lookup) parametru dynamicznego, zapisany jako "(zrodlo|PROCEDURA(parametry))",
    /// np. "(OP_LIST|CALLLOOKUPKNTLISTA())", "(SELECT ...|GENERICLOOKUP(nazwa,dostep,przegladanie))"
    /// lub "(*COM*|ProgID(uc,uzytkownik,haslo))". Wybrana pozycja trafia do ID i Code.
    /// </summary>
    [Serializable]
    public class DynamicParameterLookup
    {
        public DynamicParameterLookup(string source)
        {
            Source = source;
        }

        /// <summary>Zapis listy wyboru, z nawiasami.</summary>
        public string Source
        {
            get { return "(" + ProcDll + "|" + ProcName + "(" + Param + "))"; }
            set { Parse(value ?? string.Empty); }
        }

        /// <summary>Część przed '|': moduł, zapytanie SQL albo *COM*.</summary>
        public string ProcDll { get; set; }

        /// <summary>Nazwa procedury wywołującej listę.</summary>
        public string ProcName { get; set; }

        /// <summary>Parametry procedury (tekst w nawiasach, bez nawiasów).</summary>
        public string Param { get; set; }

        /// <summary>Identyfikator wybranej pozycji.</summary>
        public int ID { get; set; }

        /// <summary>Kod wybranej pozycji.</summary>
        public string Code { get; set; }

        private void Parse(string s)
        {
            s = s.Trim();
            if (s.StartsWith("(") && s.EndsWith(")"))
                s = s.Substring(1, s.Length - 2);

            int bar = DynamicParameter.IndexOutside(s, "|", 0);
            string proc = s;
            ProcDll = string.Empty;
            if (bar >= 0)
            {
                ProcDll = s.Substring(0, bar);
                proc = s.Substring(bar + 1);
            }

            proc = proc.Trim();
            int open = proc.IndexOf('(');
            if (open >= 0 && proc.EndsWith(")"))
            {
                ProcName = proc.Substring(0, open).Trim();
                Param = proc.Substring(open + 1, proc.Length - open - 2);
            }
            else
            {
                ProcName = proc;
                Param = string.Empty;
            }
        }

        public override string ToString()
        {
            return Source;
        }
    }
}
