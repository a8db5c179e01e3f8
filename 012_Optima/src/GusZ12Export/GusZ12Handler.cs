using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicAssembly;
using DataAccess = Optima.Common.DataAccess;

namespace GusZ12Export
{
    /// <summary>
    /// GUS Z12 dynamic assembly handler.
    /// </summary>
    class GusZ12Handler : DynamicAssemblyHandler
    {
        #region Variables declarations

        private System.Reflection.Assembly assembly;
        private System.Type type;
        private object instance;

        #endregion

        #region Properties

        /// <summary>
        /// Minimalny zasięg wiersza.
        /// </summary>
        public int Min
        {
            get
            {
                // Min, Max and BlokadaEksportu do not check type, so they throw when the library
                // could not be loaded.
                return (int)type.GetProperty("Min").GetValue(instance, null);
            }
        }

        /// <summary>
        /// Maksymalny zasięg wiersza.
        /// </summary>
        public int Max
        {
            get
            {
                return (int)type.GetProperty("Max").GetValue(instance, null);
            }
        }

        /// <summary>
        /// Blokada eskportu do pliku XML.
        /// </summary>
        public bool BlokadaEksportu
        {
            get
            {
                return (bool)type.GetProperty("BlokadaEksportu").GetValue(instance, null);
            }
        }

        /// <summary>
        /// Wersja biblioteki.
        /// </summary>
        public string Wersja
        {
            get
            {
                if (assembly != null)
                {
                    var attributes = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);
                    // The file version is preferred; the assembly version is used only when that
                    // attribute is missing.
                    return attributes.Length > 0 ? ((AssemblyFileVersionAttribute)attributes[0]).Version : assembly.GetName().Version.ToString();
                }
                else
                    return string.Empty;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Tworzy nową instancję klasy <see cref="GusZ12Handler" />.
        /// </summary>
        /// <param name="dataContext">Kontekst danych.</param>
        public GusZ12Handler(DataAccess.IDataContext dataContext)
            : base(dataContext, "GUS_Z12")
        {
            // The assembly may be null, and then type and instance stay null; the methods below
            // return null or "" in that case.
            assembly = GetAssembly(false);
            if (assembly != null)
            {
                type = assembly.GetType("GUS_Z12.GUSZ12");
                instance = assembly.CreateInstance("GUS_Z12.GUSZ12");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Zwraca możliwe wersje deklaracji.
        /// </summary>
        /// <returns>Dictionary<int, int>.</returns>
        public Dictionary<int, int> WersjeDeklaracji()
        {
            // Returns null when no library is loaded, so callers must check for it.
            return type == null ? null : (Dictionary<int, int>)type.GetMethod("WersjeDeklaracji").Invoke(instance, null);
        }

        /// <summary>
        /// Pobiera kod Sql do pobierania pracowników.
        /// </summary>
        /// <param name="Wersja">Wersja wcześniej zwrócona w WersjeDeklaracji.</param>
        /// <param name="Rok">Aktualny rok.</param>
        /// <returns>Kod SQL pobierający pracowników.</returns>
        public string PobieraniePracownikow(int Wersja, int Rok)
        {
            if (type == null)
                return null;
            else
            {
                object[] arguments = new object[]
                {
                    Wersja,
                    Rok
                };
                return (string)type.GetMethod("PobieraniePracownikow").Invoke(instance, arguments);
            }
        }

        /// <param name="Wersja">Wersja deklaracji wcześniej zwrócona w WersjeDeklaracji.</param>
        /// <param name="Pracownik">Aktualny pracownik.</param>
        /// <param name="Rok">Aktualny rok.</param>
        /// <param name="WynagrZasadPowNorm">Wynagrodzenie zasadnicze w szczególnych przypadkach za przepracowane powyżej norm czasu pracy.</param>
        /// <returns>Zwraca kod SQL do pobierania danych do pliku xml dla danego pracownika.</returns>
        public string PobierzSQL(int Wersja, int Pracownik, int Rok, int WynagrZasadPowNorm)
        {
            if (type == null)
            {
                // Unlike PobieraniePracownikow, this returns an empty string, not null, when no
                // library is loaded.
                return "";
            }
            else
            {
                object[] arguments = new object[]
                {
                    Wersja,
                    Pracownik,
                    Rok,
                    WynagrZasadPowNorm
                };

                return (string)type.GetMethod("PobierzSQL").Invoke(instance, arguments);
            }
        }

        /// <summary>
        /// Aktualizuje dołączoną do programu <see cref="Assembly"/>.
        /// </summary>
        protected override void UpdateAssemblyVersion()
        {
            OP_DBIMPLib.PobierzBibliotekeUslugiClass pbu = new OP_DBIMPLib.PobierzBibliotekeUslugiClass();
            pbu.Login = OptimaContext.Instance.LoginData.Login;
            pbu.NazwaBiblioteki = "GUS_Z12";

            try
            {
                // A failed download is only logged, so the check below still runs with whatever is
                // stored.
                pbu.Wykonaj();
            }
            catch (Exception e)
            {
                log4net.LogManager.GetLogger(typeof(Exception)).Error("Błąd aktualizacji definicji eksportu plików GUS Z-12", e);
            }

            // The base update runs only when no GUS_Z12 entry of type 12 is in CDN.DaneBinarne
            // after the download attempt.
            if (Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSql("IF EXISTS(SELECT * FROM CDN.DaneBinarne WHERE DAB_Typ=12 AND DAB_Nazwa='GUS_Z12') SELECT 1 ELSE SELECT 0", true)) == 0)
            {
                base.UpdateAssemblyVersion();
            }
        }

        #endregion
    }
}
