using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using System.Security.Principal;

namespace Optima.Common
{
    /// <summary>
    /// Klasa reprezentuje zdalne "logowanie" komunikatów o zachowaniu się aplikajci
    /// in lato sensu. Mogą to być informacje zarówno tekstowe, jak i graficzne.
    /// </summary>
    public static class Trace
    {
        /// <summary>
        /// Wysłanie znacznika do debuggera.
        /// </summary>
        /// <param name="description">Opis.</param>
        [Conditional("DEBUG")]
        public static void CdnTrace(string description)
        {
            // Defaults to TraceTypes.Associated2Bitmaps; the whole call is dropped from builds
            // without DEBUG.
            CdnTrace(description, TraceTypes.Associated2Bitmaps);
        }

        /// <summary>
        /// Wysłanie znacznika do debuggera.
        /// </summary>
        /// <param name="description">Opis.</param>
        [Conditional("DEBUG")]
        public static void CdnTrace(string description, TraceTypes iType)
        {
            // sprawdzenie czy istnieje obiekt synchronizujący
            var objSemaphore = new Semaphore(0, 1, "CDNTRACE_EXISTS");
            // Zero-timeout probe: if the count is not 1, no listener is treated as present and
            // nothing is sent.
            if (!objSemaphore.WaitOne(0))
                return;
            // Gives the slot back so the next trace call can probe the same way.
            objSemaphore.Release();

            // stworzenie semaforów (po stronie CDNTrace są one tworzone w trybie CreateOrOpenExisting)
            // obsługa semaforów z przestrzeni Global (systemowa) w środowisku Win2000 wymaga od użytkownika
            // posiadania uprawnienia "SeCreateGlobalPrivilege" - "Zarządzanie ewidencją zabezpieczeń i dziennika"
            // trzeci semafor służy do sprawdzenia wysłania danych od strony CDNTrace
            var objSourceReadySemaphore = new Semaphore(0, 1, "CDNTRACE_LISTENER");
            // The listener releases this once it has read the registry values; the wait below has
            // no timeout, so a listener that never releases blocks this thread.
            var objSensorSemaphore = new Semaphore(0, 1, "CDNTRACE_CRITICALSECTION");

            // zapisanie parametrów w rejestrze
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\CDN\CDNTrace");
            // The listener reads these values after the release below, so all of them must be
            // written first.
            key.SetValue("Type", (int)iType, RegistryValueKind.DWord);
            key.SetValue("Process", Process.GetCurrentProcess().Id);
            key.SetValue("Thread", Thread.CurrentThread.ManagedThreadId);
            key.SetValue("Description", description);
            // Sets the key's default value to "0".
            key.SetValue("", "0");
            key.Close();

            // sygnalizacja dla nasłuchiwacza - aby mógł odczytać parametry z rejestru
            objSourceReadySemaphore.Release();

            // oczekiwanie na zakończenie wzięcia danych przez CDNTrace 
            objSensorSemaphore.WaitOne(Timeout.Infinite);
        }
    }
}
