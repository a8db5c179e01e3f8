/*
 * Exposes iBard backup scheduling to COM clients for one SQL server and database. Each public call
 * first checks that the server, with any SQL alias resolved to the real server name, has iBard
 * connection data, and does nothing when it has none. The constructor takes every dependency from
 * the shared OptimaContext.Instance, so that context must be set up before the object is created.
 */
using System;
using System.Runtime.InteropServices;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.IBard24.Backup.Helpers;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.IBard24.Backup;
[ComDefaultInterface(typeof(IBackupIBard))]
[ClassInterface(ClassInterfaceType.None)]
[ProgId("CDNNET.BackupIBard")]
[Guid("0A550CA6-8F54-4EE1-B917-6E6DCF21EF59")]
[ComVisible(true)]
public class BackupIBard : IBackupIBard
{
    #region private
    readonly LoginService _loginService;
    readonly OpIBard24Connector _ibard24Connector;
    readonly OpIBard24FirmHelper _firmHelper;
    readonly OpIBard24TokenHelper _tokenHelper;

    public BackupIBard()
    {
        var optimaContext = OptimaContext.Instance;
        _loginService = new LoginService(optimaContext.OptimaAccess, optimaContext.LoginData, optimaContext.Data);
        _ibard24Connector = new OpIBard24Connector();
        _firmHelper = new OpIBard24FirmHelper(optimaContext);
        _tokenHelper = new OpIBard24TokenHelper(optimaContext);
    }

    /// <summary>
    /// Resolves an alias to the SQL server name, then treats the server as usable only when the
    /// token helper returns connection data for it.
    /// </summary>
    bool SerwerPoprawny(string nazwaSerwera)
    {
        var nazwaInstancji = ServerNameHelper.GetSqlServerNameFromSqlAlias(nazwaSerwera);
        var wynik = _tokenHelper.GetIBardConnectionDataForSqlServer(nazwaInstancji, true);
        return wynik.HasData;
    }
    #endregion
    
    public void WlaczDomyslnyHarmonogram(string nazwaSerwera, string nazwaBazy)
    {
        if (!SerwerPoprawny(nazwaSerwera))
            return;
        
        // The config value 2278 is read as a string and passed unchanged as the task time.
        var godzina = _loginService.GetConfigValue(2278, 0);
        
        // Removing before adding means a repeated call rebuilds the task with the current config
        // value.
        _firmHelper.RemoveFirmBackupTask(_ibard24Connector, nazwaSerwera, nazwaBazy);
        _firmHelper.AddFirmBackupTask(_ibard24Connector, nazwaSerwera, nazwaBazy, godzina);
    }

    public void WylaczAutomatycznaKopie(string nazwaSerwera, string nazwaBazy)
    {
        if (!SerwerPoprawny(nazwaSerwera))
            return;
        
        _firmHelper.RemoveFirmBackupTask(_ibard24Connector, nazwaSerwera, nazwaBazy);
    }

    public bool WlaczajDlaNowychFirm
    {
        get
        {
            if (OptimaContext.Instance.Data == null)
                return false;

            // The flag needs config value 2277 to parse as a positive integer: "1" passes, while
            // "0", "-1" or "abc" all give false before any server is checked.
            var aktywne = int.TryParse(_loginService.GetConfigValue(2277, 0), out var aktywnaI);
            if (!(aktywne && aktywnaI > 0))
                return false;

            var wynik = _tokenHelper.GetIBardConnectionDataForAnyServer();
            return wynik.HasData;
        }
    }
}
