/*
 * Runs the backup service installer as a child process, either locally or for a remote host, and
 * turns its exit code into a result or a typed exception. Both install methods build a fixed
 * argument string and pass it through RunInstallCommand to CmdHelper.RunProcess, which blocks
 * until the installer exits; ValidateExitCode then throws for anything but 0. On success the local
 * variant returns AgentSettings.LocalApiAddress and the remote variant builds the address from the
 * given ip. Caller-supplied values are escaped for the Windows command-line parsing rules so that
 * each stays a single argument.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using JetBrains.Annotations;
using RestApiClient.Exceptions.Installer;

namespace RestApiClient
{
    /// <summary>
    /// The static class that allows installation of CYMEVEL locally or remotly.
    /// </summary>
    public static class Installer
    {
        /// <summary>
        /// Installs the CYMEVEL locally.
        /// </summary>
        /// <param name="pathToInstaller">The path to installer.</param>
        /// <returns>String with CYMEVEL api address</returns>
        /// <exception cref="NeverVersionAlreadyInstalledException">Thrown if never version already installed.</exception>
        /// <exception cref="VersionAlreadyInstalledException">Thrown if version already installed.</exception>
        /// <exception cref="InvalidCredentialsOrNoConnectionException">Thrown when invalid credentials or no connection.</exception>
        /// <exception cref="OperatingSystemNotSupportedException">Thrown when operating system is not supported.</exception>
        /// <exception cref="InstallationFailedException">Thrown when installation failed with uknown exit code.</exception>
        public static string InstallCYMEVELLocally(string pathToInstaller)
        {
            const string localParamsArguments = "-I -A -S -F \"CYMEVEL_USERS=.*\" -F \"CYMEVEL_ADMIN=.*\"";
            RunInstallCommand(pathToInstaller, localParamsArguments);
            return AgentSettings.LocalApiAddress;
        }

        /// <summary>
        /// Installs the CYMEVEL remotly.
        /// </summary>
        /// <param name="pathToInstaller">The path to installer.</param>
        /// <param name="ip">The ip.</param>
        /// <param name="login">The login.</param>
        /// <param name="password">The password.</param>
        /// <returns>String with CYMEVEL api address</returns>
        /// <exception cref="NeverVersionAlreadyInstalledException">Thrown if never version already installed or installation failed uknown exit code.</exception>
        /// <exception cref="VersionAlreadyInstalledException">Thrown if version already installed.</exception>
        /// <exception cref="InvalidCredentialsOrNoConnectionException">Thrown when invalid credentials or no connection.</exception>
        /// <exception cref="OperatingSystemNotSupportedException">Thrown when operating system is not supported.</exception>
        public static string InstallCYMEVELRemotly(string pathToInstaller, string ip, string login, string password)
        {
            // The ip is escaped but not quoted, since it already sits inside the quoted -D value;
            // login and password are escaped and quoted as separate arguments.
            string remoteParamsArguments = "-I -A -S -F \"CYMEVEL_USERS=.*\" -F \"CYMEVEL_ADMIN=.*\" -I -A -N 6432939 -D\"//" + EscapeArgument(ip) + "/GaldeMexForMSSQL\" -L " + QuoteArgument(login) + " -P " + QuoteArgument(password);
            RunInstallCommand(pathToInstaller, remoteParamsArguments);
            return Utils.ConstructApiAddress(ip);
        }

        /// <summary>
        /// Escapes quotes and the backslashes preceding them so the value stays a single argument.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Escaped value</returns>
        private static string EscapeArgument(string value)
        {
            // Null and empty are returned unchanged; QuoteArgument turns null into an empty quoted
            // argument.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var builder = new StringBuilder();
            int backslashes = 0;
            foreach (char character in value)
            {
                // Backslashes are only counted here, because how many to emit depends on the
                // character that follows them.
                if (character == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Before a quote, each pending backslash is doubled and one more escapes the
                // quote, since 2n+1 backslashes and a quote parse back to n backslashes and a
                // literal quote; before any other character they are emitted unchanged. Example:
                // a\"b becomes a\\\"b.
                builder.Append('\\', character == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(character);
                backslashes = 0;
            }

            // Trailing backslashes are emitted as they are; QuoteArgument doubles them when it
            // adds the closing quote.
            builder.Append('\\', backslashes);
            return builder.ToString();
        }

        /// <summary>
        /// Escapes the value and encloses it in quotes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Quoted value</returns>
        private static string QuoteArgument(string value)
        {
            string escaped = EscapeArgument(value) ?? string.Empty;
            // Counts the backslashes at the end so they can be doubled; otherwise the last one
            // would escape the closing quote. Example: c:\dir\ is emitted as "c:\dir\\".
            int trailingBackslashes = escaped.Length - escaped.TrimEnd('\\').Length;
            return "\"" + escaped + new string('\\', trailingBackslashes) + "\"";
        }

        /// <summary>
        /// Run installation command and validates exit code
        /// </summary>
        /// <param name="pathToInstaller">The path to installer.</param>
        /// <param name="arguments">The arguments.</param>
        private static void RunInstallCommand(string pathToInstaller, string arguments)
        {
            // A null exit code means no process was started, and ValidateExitCode turns that into
            // InstallationFailedException without a code.
            int? exitCode = CmdHelper.RunProcess(pathToInstaller, arguments);
            ValidateExitCode(exitCode);
        }

        /// <summary>
        /// Validates the exit code.
        /// </summary>
        /// <param name="exitCode">The exit code.</param>
        private static void ValidateExitCode(int? exitCode)
        {
            if (exitCode != null)
            {
                // Only 0 is success; the four mapped negative codes get their own exceptions, and
                // any other code is kept in InstallationFailedException.
                switch (exitCode.Value)
                {
                    case 0:
                        break;
                    case -1:
                        throw new NeverVersionAlreadyInstalledException();
                    case -9:
                        throw new VersionAlreadyInstalledException();
                    case -17:
                        throw new InvalidCredentialsOrNoConnectionException();
                    case -5:
                        throw new OperatingSystemNotSupportedException();
                    default:
                        throw new InstallationFailedException(exitCode.Value);
                }
            }
            else
            {
                throw new InstallationFailedException();
            }
        }
    }
}
