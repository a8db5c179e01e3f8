using System.Collections.Generic;
using System.Globalization;
using Optima.Common.Enums;

namespace Optima.Common.Logic.ExternalApp
{
    /// <summary>
    /// Dane zadania dla zewnetrznego procesu DalnerixOptimaRunner (rodzaj zadania, usluga Windows, operator,
    /// baza firmy) oraz ich postac w argumentach wiersza polecen tego procesu.
    /// </summary>
    [System.ComponentModel.Localizable(false)]
    public class OptimaCredentials
    {
        /// <summary>Plik wykonywalny procesu zadan, uruchamiany z katalogu programu.</summary>
        public const string DalnerixOptimaRunnerExeName = "DalnerixOptimaRunner.exe";

        public OptimaJobType JobType { get; set; }
        public string FullExePath { get; set; }
        public string WindowsServiceName { get; set; }
        public string WindowsServiceDesc { get; set; }
        public string KodOperatora { get; set; }
        /// <summary>Haslo operatora w Base64 (SecureStringHelper.SecureStringToBase64).</summary>
        public string OpePwd { get; set; }
        public string NazwaSerweraSql { get; set; }
        public string NazwaBazyDanych { get; set; }
        public bool LogowanieNT { get; set; }

        /// <summary>
        /// Argumenty procesu: /nazwa:"wartosc" dla kazdej ustawionej wartosci, zaczynajac od rodzaju zadania.
        /// </summary>
        public string OptimaProcessArguments
        {
            get
            {
                var args = new List<string> { "/JobType:" + ((int)JobType).ToString(CultureInfo.InvariantCulture) };
                Add(args, "ServiceName", WindowsServiceName);
                Add(args, "ServiceDesc", WindowsServiceDesc);
                Add(args, "Operator", KodOperatora);
                Add(args, "Password", OpePwd);
                Add(args, "Server", NazwaSerweraSql);
                Add(args, "Database", NazwaBazyDanych);
                if (LogowanieNT)
                    args.Add("/NT");
                return string.Join(" ", args);
            }
        }

        private static void Add(List<string> args, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                args.Add("/" + name + ":\"" + value.Replace("\"", "\\\"") + "\"");
        }
    }
}
