// Optima.Printing.Parameters: which printout definition the web printing engine runs and the
// parameters it gets (the Optima.Printing library is not in this repository). Written from the
// callers in Wydruki/Web and 013/014's printout screens.
namespace Optima.Printing.Parameters
{
    /// <summary>Rodzaj definicji wydruku w tabeli CDN.Wydruki (Wdr_Standardowy).</summary>
    public enum PrintoutDefinitionType
    {
        UserPrintout = 0,
        Standard = 1,
        StandardPrintout = Standard
    }

    /// <summary>Wskazanie definicji wydruku: rodzaj (standardowy/użytkownika) i Wdr_ID.</summary>
    public class PrintoutDefinitionInfo
    {
        public PrintoutDefinitionInfo(PrintoutDefinitionType type, int id)
        {
            Type = type;
            Id = id;
        }

        public PrintoutDefinitionType Type { get; }

        public int Id { get; }

        /// <summary>Klucz jednoznaczny w obu rodzajach definicji, np. "S:12" albo "U:12".</summary>
        public string UniqueId
        {
            get { return (Type == PrintoutDefinitionType.Standard ? "S:" : "U:") + Id; }
        }

        public override string ToString()
        {
            return UniqueId;
        }
    }

    /// <summary>Parametry, z którymi fabryka silnika tworzy wydruk.</summary>
    public interface IPrintoutParameters
    {
        PrintoutDefinitionInfo PrintoutDefinitionInfo { get; }
    }
}

namespace Optima.Printing.Cascade.Services
{
    /// <summary>
    /// Dostawca parametrów podwydruków dla silnika kaskadowego; IPrintoutParametersProvider
    /// (Wydruki/Web/Services) rozszerza go o odczyt parametrów wydruku i zmienne dynamiczne.
    /// </summary>
    public interface ICascadeSubPrintoutParametersProvider
    {
    }
}

namespace Optima.Printing
{
    /// <summary>
    /// Callers import Optima.Printing (using Optima.Printing;) and name no type of it directly;
    /// this anchor makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Optima.Printing.Abstractions.Printouts
{
    /// <summary>
    /// Callers of this namespace here (PrinterSettingsExtensions, IPrintoutParametersProvider)
    /// import it without naming its types; this anchor makes the namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Optima.Printing.Parameters
{
    /// <summary>Połączenie z bazą firmy, z której silnik wydruku czyta dane.</summary>
    public class DataStoreDatabaseInfo
    {
        public DataStoreDatabaseInfo(string server, string database, string login, string password, bool useIntegratedLogin)
        {
            Server = server;
            Database = database;
            Login = login;
            Password = password;
            UseIntegratedLogin = useIntegratedLogin;
        }

        public string Server { get; }
        public string Database { get; }
        public string Login { get; }
        public string Password { get; }
        public bool UseIntegratedLogin { get; }
    }

    /// <summary>Serwer licencji i numer klucza przekazywane silnikowi wydruku.</summary>
    public class LicenseServerInfo
    {
        public LicenseServerInfo(string server, string key, string login, string password)
        {
            Server = server;
            Key = key;
            Login = login;
            Password = password;
        }

        public string Server { get; }
        public string Key { get; }
        public string Login { get; }
        public string Password { get; }
    }
}
