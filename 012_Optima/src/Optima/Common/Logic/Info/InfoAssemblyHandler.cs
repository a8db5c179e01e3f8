/*
 * Runs the public static Run method of the type "Optima.Info.Runner" from an assembly supplied by
 * the context's info assembly loader. If the loader has not loaded that assembly, a same-named dll
 * beside the entry assembly is read and handed to the loader; otherwise a
 * PobierzBibliotekeUslugiClass service is run with the login and library name. The call receives
 * license module options, the program and firm connection strings with optional credentials,
 * values from the login's application object, and the program version. Failures never reach the
 * caller.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using CDNBase;
using OP_DBIMPLib;
using Optima.Common.DataAccess.Assemblies;

namespace Optima.Common.Logic.Info;

[Localizable(false)]
public class InfoAssemblyHandler
{
    private readonly OptimaContext _context;
    private readonly ILogin _login;
    /// <summary>
    /// Taken from context.Data in the constructor; it supplies both the assembly name used for
    /// lookups and the loaded assembly itself.
    /// </summary>
    private readonly IDbAssemblyLoader _assemblyLoader;

    public InfoAssemblyHandler(OptimaContext context, ILogin login)
    {
        _assemblyLoader = context.Data.InfoAssemblyLoader;
        _context = context;
        _login = login;
    }

    /// <summary>
    /// A missing assembly, type or method simply ends the call without invoking anything, and any
    /// exception, including one thrown inside the invoked method, is caught and dropped.
    /// </summary>
    public void Run()
    {
        try
        {
            var assembly = GetInfoAssembly();

            if (assembly is not null)
            {
                var runnerType = assembly.GetType("Optima.Info.Runner");
                if (runnerType is not null)
                {
                    var keyNumberMethod = runnerType.GetMethod("Run", BindingFlags.Static | BindingFlags.Public);
                    if (keyNumberMethod is not null)
                    {
                        var args = GetRegistrationFormArgs();
                        // The target is null because the method is static; args is wrapped as the
                        // single element of the parameter array, so the target receives the whole
                        // nine-item array as one argument.
                        keyNumberMethod.Invoke(null, [args]);
                    }
                }
            }
        }
        catch
        {
            // Cichy - błąd nie przerywa działania programu
        }
    }

    private Assembly GetInfoAssembly()
    {
        // The assembly is loaded only when the loader reports nothing loaded, and GetAssembly is
        // called either way, so its result can still be null.
        if (!_assemblyLoader.IsAssemblyLoaded)
            LoadAssemblyFromDatabase();

        return _assemblyLoader.GetAssembly(false);
    }

    private void LoadAssemblyFromDatabase()
    {
        // A local dll takes precedence, and the service runs only when no such file exists.
        if (!TryLoadLocalAssembly())
        {
            var service = new PobierzBibliotekeUslugiClass
            {
                Login = _login,
                NazwaBiblioteki = _assemblyLoader.AssemblyName
            };
            service.Wykonaj();
        }
    }

    private bool TryLoadLocalAssembly()
    {
        var entryAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location);
        if (!string.IsNullOrEmpty(entryAssemblyPath))
        {
            var customAssemblyPath = Path.Combine(entryAssemblyPath, $"{_assemblyLoader.AssemblyName}.dll");
            if (File.Exists(customAssemblyPath))
            {
                byte[] content;
                using (var stream = new FileStream(customAssemblyPath, FileMode.Open, FileAccess.Read))
                {
                    content = new byte[stream.Length];
                    stream.Read(content, 0, (int)stream.Length);
                }
                _assemblyLoader.SetCustomAssembly(content);
                return true;
            }
        }
        return false;
    }

    private object[] GetRegistrationFormArgs()
    {
        var (optimaConnectionBuilder, optimaConnectionSecureInfo) = ConnectionInfoSource.NetConnectionPrefix.Instance().GetConnection(null);
        var optimaConnectionString = optimaConnectionBuilder.ConnectionString;
        // Credentials are converted only when present; otherwise null is passed on.
        var optimaCredential = optimaConnectionSecureInfo.Credential is not null
            ? new SqlCredential(optimaConnectionSecureInfo.Credential.UserId, optimaConnectionSecureInfo.Credential.Password)
            : null;

        // The firm connection comes from the company access of the current login's firm, read
        // through OptimaContext.Instance rather than _context.
        var (firmConnectionBuilder, firmConnectionSecureInfo) = ConnectionInfoSource.NetConnectionPrefix.Instance()
            .ParseConnectionString(Services.LoginService.GetCompanyAccess(OptimaContext.Instance.Data, OptimaContext.Instance.LoginData.Login.Firm.ID));
        var firmConnectionString = firmConnectionBuilder.ConnectionString;
        var firmCredential = firmConnectionSecureInfo.Credential is not null
            ? new SqlCredential(firmConnectionSecureInfo.Credential.UserId, firmConnectionSecureInfo.Credential.Password)
            : null;

        IDictionary<string, int> haspOptions;
        // The scope is disposed right after reading the options.
        using (var optimaScope = _context.Services.CreateScope())
            haspOptions = optimaScope.LicenseStateInfo.GetHaspModuleOptions(_login);

        // Positions in this array are what the invoked method receives, so reordering changes
        // meaning.
        return
        [
            haspOptions,
            optimaConnectionString,
            optimaCredential,
            firmConnectionString,
            firmCredential,
            ((IApplication)_login.Application).HASPKeyNumberEx,
            ((IApplication)_login.Application).HASPOptions,
            ((IApplication)_login.Application).HASPUserName,
            _context.Version.ToString(),
        ];
    }
}
