// The program's own COM library CDNBase, written from its .NET callers: the enumerations they name.
namespace CDNBase
{
    /// <summary>Why an object is given its recordset row (IInitializeRS.InitializeRS).</summary>
    public enum InitializeType
    {
        Read = 0,
        AddNew = 1
    }

    /// <summary>What a session save does with an object (ISaveable.OnSave).</summary>
    public enum SaveType
    {
        Add = 0,
        Modify = 1,
        Delete = 2
    }

    /// <summary>Answer of the key manager about the connection to the key server.</summary>
    public enum KeyManagerConnectionStatus
    {
        NoLogonWithCurrentOperator = 1,
        LogonRequired = 2,
        ServerConnectionLost = 3
    }

    /// <summary>Answer of the key manager to stored credentials.</summary>
    public enum KeyManagerSaveCredentialStatus
    {
        WrongLoginOrPassword = 1,
        UserHasNoAccess = 2
    }

    public enum LogicOneEnum
    {
        True = 1
    }

    public enum CivOrNaturaEnum
    {
        Natura = 0
    }

    /// <summary>State of a registered company (or configuration) database.</summary>
    public enum FirmStateEnum
    {
        firmStateCorrect = 0,
        firmStateToConvert = 1,
        firmStateNewerVersion = 2,
        FS_BeginConvert = 3,
        FS_OutOfData = 4,
        Converting = 5,
        Downgrade = 6,
        fsEnabled = 7
    }

    public enum DatabaseTypes
    {
        ftProducer = 1
    }

    /// <summary>Reading or writing use of a connection taken from ILogin.GetConnection (both on the company database).</summary>
    public enum enumConnection
    {
        conRead = 2,
        conWrite = 3
    }

    /// <summary>How ISession.CreateObjectRO opens an object.</summary>
    public enum eOpenMode
    {
        Keyed = 1
    }

    /// <summary>Kinds of the operation register (CDN.RejestrOperacjiDodaj @OperacjaTyp), numbered as 010's OptimaOperationType (PrintFiscal: Fiskalizacja).</summary>
    public enum OperacjaTypEnum
    {
        PrintFiscal = 0x76
    }
}

namespace CDNBase.Enums
{
    /// <summary>Which database ILogin.GetConnection hands out.</summary>
    public enum DatabaseType
    {
        cdnCompany = 0,
        cdnDefaultBase = 1
    }

    /// <summary>Payment forms (CDN.FormyPlatnosci).</summary>
    public static class FormaPlatnosci
    {
        /// <summary>FPl_Typ: the kind of a payment form.</summary>
        public enum FPl_Typ
        {
            LinkDoPlatnosci = 5
        }
    }
}

namespace CDNBase.UIServices
{
    /// <summary>Callers import this namespace (RdpHumanity) and call nothing from it.</summary>
    internal static class UIServicesNamespace
    {
    }
}
