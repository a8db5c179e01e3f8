// The program's own COM library OP_IMPEXPLib written from its .NET callers.
using System;
using CDNBase;

namespace OP_IMPEXPLib
{
    /// <summary>How a company database exchanges data (UKn_TypWymiany).</summary>
    public enum TypWymianyEnum
    {
        wym_OffLine = 0,
    }

    /// <summary>Where an export writes its messages (ExpImpConfig.WithLog).</summary>
    public enum TExportWithMsg
    {
        ewExportMsgToFile = 1,
        ewExportMsgSOA = 2,
    }

    /// <summary>Data exchange settings of one company database (a row of CDN.UWDKonfig in the configuration database).</summary>
    public interface IKonfBazy
    {
        string BazNazwa { get; }
        int RodzajBazy { get; }
        int TypWymiany { get; set; }
        int PartnerID { get; set; }
        string OddzialID { get; }
        int Aplikacja { get; }
    }

    public interface KonfBazy : IKonfBazy
    {
    }

    /// <summary>Data exchange settings of all company databases (CDN.KonfiguracjaBaz).</summary>
    public interface IKonfiguracjaBaz : ICollection
    {
    }

    public interface KonfiguracjaBaz : IKonfiguracjaBaz
    {
    }

    /// <summary>Settings of one off-line export or import (CDN.ExpImpConfig).</summary>
    public interface IExpImpConfig
    {
        string FileName { get; set; }
        string LogFile { get; set; }
        string ClientDB_GUID { get; set; }
        int TypBazy { get; set; }
        int OnlyNew { get; set; }
        int WithDate { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        int WithLog { get; set; }
        int OBD { get; set; }
        int SOA { get; set; }
        void SetDefaultDestination();
        void SetSoaIwdPackagesBasePath(string path);
    }

    public interface ExpImpConfig : IExpImpConfig
    {
    }

    /// <summary>Off-line export and import of documents (CDN.OffLineExpImp).</summary>
    public interface IOffLineExpImp
    {
        ExpImpConfig ExpImpCfg { get; set; }
        int WithServer { get; set; }
        int AllPackagesIsCorrect { get; }
        void InitDoc();
        void SetItem(int typ, int wartosc);
        int CheckOBDBeforeExport();
        void Eksport();
        void Import();
        void AdviseProgress(object progress);
        void UnAdviseProgress();
    }
}
