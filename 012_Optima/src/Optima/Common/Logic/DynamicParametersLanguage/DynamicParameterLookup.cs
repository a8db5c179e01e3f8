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

        /// <summary>Pierwszy parametr procedury (np. nazwa listy GENERICLOOKUP, klasa COM: uc).</summary>
        public string Param1 { get { return ParamPart(0); } }

        /// <summary>Drugi parametr procedury.</summary>
        public string Param2 { get { return ParamPart(1); } }

        /// <summary>Trzeci parametr procedury.</summary>
        public string Param3 { get { return ParamPart(2); } }

        [NonSerialized]
        private CallLookupList m_CallLookup;

        /// <summary>
        /// Wiąże listę wyboru z menadżerem wywołań okna. Lista powstaje jak w LookupResolver: "*COM*" daje
        /// CallLookupCOM, inaczej lista zarejestrowana w CallRegistry pod nazwą procedury (z modułem/zapytaniem
        /// w Init); gdy jej nie ma, zwykła CallLookupList z tych samych trzech parametrów.
        /// </summary>
        public void AttatchManager(ICallManager manager)
        {
            CallLookup.AttatchManager(manager);
        }

        /// <summary>Ustala pozycję po kodzie (a gdy go nie ma, po ID); false, gdy nie znaleziono.</summary>
        public bool ActionInit(string code, int id)
        {
            return Wynik(CallLookup.ActionInit(code, id));
        }

        /// <summary>Przyjmuje wpisany kod; nieznany kod otwiera listę do wyboru.</summary>
        public bool ActionAcceptCode(string code)
        {
            return Wynik(CallLookup.ActionAcceptCode(code));
        }

        /// <summary>Otwiera listę do wyboru; false, gdy wybór anulowano.</summary>
        public bool ActionSelectItem(string code, int id)
        {
            return Wynik(CallLookup.ActionSelectItem(code, id));
        }

        private bool Wynik(bool znaleziono)
        {
            if (znaleziono)
            {
                ID = m_CallLookup.ID;
                Code = m_CallLookup.Code;
            }
            return znaleziono;
        }

        private CallLookupList CallLookup
        {
            get
            {
                if (m_CallLookup == null)
                {
                    if (ProcDll == "*COM*")
                    {
                        try
                        {
                            m_CallLookup = new CallLookupCOM(ProcName, Param1, Param2, Param3);
                        }
                        catch (Exception)
                        {
                            m_CallLookup = new CallLookupList(Param1, Param2, Param3);
                        }
                    }
                    else
                    {
                        try
                        {
                            m_CallLookup = CallRegistry.Instance.GetCallLookup((ProcName ?? string.Empty).ToUpper()).Invoke(Param1, Param2, Param3);
                            m_CallLookup.Init(new string[] { ProcDll });
                        }
                        catch (ArgumentException)
                        {
                            m_CallLookup = new CallLookupList(Param1, Param2, Param3);
                        }
                    }
                }
                return m_CallLookup;
            }
        }

        private string ParamPart(int index)
        {
            var parts = DynamicParameter.SplitOutside(Param ?? string.Empty, ',');
            return index < parts.Count ? parts[index].Trim() : string.Empty;
        }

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
            m_CallLookup = null;
        }

        public override string ToString()
        {
            return Source;
        }
    }
}
