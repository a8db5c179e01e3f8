using System;
using System.Globalization;

namespace Optima.Common
{
    /// <summary>
    /// Informacje o działającej aplikacji.
    /// </summary>
    /// <status>Aktywny</status>
    /// <version>1.2</version>
    public interface IApplicationInfo 
    {
        /// <summary>
        /// Część wspólna ścieżek exe i directory info.
        /// </summary>
        string ApplicationPath { get; set; }
        
        /// <summary>
        /// Nazwa firmy ktora jest producentem aplikacji.
        /// </summary>
        string CompanyName {get;}
        
        /// <summary>
        /// Informacja o kulturze dla formatowania danych na interfejsie użytkownika.
        /// </summary>
        CultureInfo CurrentCulture {get;}
        
        /// <summary>
        /// Ścieżka i nazwa plku wykonalnego wywowujacego aplikację.
        /// </summary>
        string ExecutablePath {get;}
        
        /// <summary>
        /// Programowa nazwa działającej aplikacji.
        /// </summary>
        string Name {get;}
        
        /// <summary>
        /// Ścieżka ze ktorej wczytywana jest aplikacja.        
        /// <para>UWAGA używa Environment.CurrentDirectory</para>
        /// </summary>
        string StartupPath {get;}

        /// <summary>
        /// Ścieżka ze ktorej wczytywana jest aplikacja.        
        /// <para>NIE używa Environment.CurrentDirectory.</para>
        /// </summary>
        string StartupPathDebugIndependent { get; }
        
    } //interface IApplicationInfo
} //namespace Optima.Common
