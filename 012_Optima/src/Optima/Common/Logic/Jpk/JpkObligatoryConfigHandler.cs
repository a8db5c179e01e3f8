using Optima.Common.Logic.DynamicAssembly;
using System;
using System.Data;

namespace Optima.Common.Logic.JPK
{
    /// <summary>
    /// Klasa obsługująca obiekt COM: CDNNET.JPK.JpkConfigObligatory.
    /// </summary>
    /// <remarks>Rozszerza schemat COM CDNNET.JPK o właściwości dedykowane dla jpk obligatory config, które nie są dostępne w interfejsie <see cref="IJpkConfig"/>.</remarks>
    [System.ComponentModel.Localizable(false)]
    public class JpkObligatoryConfigHandler : JpkConfigHandler
    {
        /// <summary>
        /// Both factories go to the base handler, which exposes them through ConnectionFactory when
        /// building the instance parameters.
        /// </summary>
        public JpkObligatoryConfigHandler(Func<IDbConnection> companyConnectionFactory, Func<IDbConnection> configConnectionFactory)
        : base(companyConnectionFactory, configConnectionFactory)
        {
        }

        /// <summary>
        /// The dynamic instance is created from this class name. Changing the string selects a
        /// different type at runtime, and the compiler cannot catch a mismatch.
        /// </summary>
        protected override string GetClassName(
        )
        {
            return "JPK.Config.JpkConfigObligatory";
        }

        protected override object[] GetInstanceParameters(
        )
        {
            // The order and types of these six arguments must match the constructor of the
            // dynamically created class. DateTime.Now is read twice, so the two values can differ
            // by a few ticks. Civ is taken from the current access rights, not from the instance's
            // Civ property.
            return new object[] { OptimaContext.Instance.LoginData.Login, DateTime.Now, DateTime.Now, OptimaContext.Instance.OptimaAccess.IsCivAccessGranted, ConnectionFactory.CompanyConnectionFactory, ConnectionFactory.ConfigConnectionFactory };
        }

        /// <summary>
        /// Określa datę początkową i końcową roku podatkowego jeżeli <see cref="UwzgledniajRokPodatkowy"/> ma wartość <see langword="true"/>.
        /// </summary>
        public (DateTime DataOd, DateTime DataDo) RokPodatkowy
        {
            // The property is resolved by its name string on the dynamic instance. Renaming the
            // member on either side breaks it at runtime only. The tuple type given here must
            // match the target property's type exactly.
            get { return DynamicObject<(DateTime, DateTime)>.GetValue(instance, type, "RokPodatkowy"); }
            set { DynamicObject<(DateTime, DateTime)>.SetValue(instance, type, "RokPodatkowy", value); }
        }

        /// <summary>
        /// Określa datę początkową i końcową roku obrotowego jeżeli <see cref="UwzgledniajRokPodatkowy"/> ma wartość <see langword="true"/>.
        /// </summary>
        public (DateTime DataOd, DateTime DataDo) RokObrotowy
        {
            get { return DynamicObject<(DateTime, DateTime)>.GetValue(instance, type, "RokObrotowy"); }
            set { DynamicObject<(DateTime, DateTime)>.SetValue(instance, type, "RokObrotowy", value); }
        }

        /// <summary>
        /// Określa los obejmujący wszystkich kontrahentów jeżeli <see cref="UwzgledniajRokPodatkowy"/> ma wartość <see langword="false"/> - wtedy data końcowa - <see cref="JpkConfigHandler.DataDo"/> musi być datą teraźniejszą.
        /// Określa datę okresu jeżeli <see cref="UwzgledniajRokPodatkowy"/> ma wartość <see langword="true"/>.
        /// </summary>
        public (DateTime DataOd, DateTime DataDo) Okres
        {
            // This property uses the same by-name access, so the target must expose "Okres" as a
            // pair of DateTime values.
            get { return DynamicObject<(DateTime, DateTime)>.GetValue(instance, type, "Okres"); }
            set { DynamicObject<(DateTime, DateTime)>.SetValue(instance, type, "Okres", value); }
        }

        public bool UwzgledniajRokPodatkowy
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "UwzgledniajRokPodatkowy"); }
            set { DynamicObject<bool>.SetValue(instance, type, "UwzgledniajRokPodatkowy", value); }
        }

        /// <summary>
        /// Tylko do obsługi systemów zewnętrznych na życzenie klientów.
        /// </summary>
        public int Znacznik_EST
        {
            // Both Znacznik properties are ints passed through unchanged. This class gives no
            // meaning to their values.
            get { return DynamicObject<int>.GetValue(instance, type, "Znacznik_EST"); }
            set { DynamicObject<int>.SetValue(instance, type, "Znacznik_EST", value); }
        }

        /// <summary>
        /// Tylko do obsługi systemów zewnętrznych na życzenie klientów.
        /// </summary>
        public int Znacznik_MSSF
        {
            get { return DynamicObject<int>.GetValue(instance, type, "Znacznik_MSSF"); }
            set { DynamicObject<int>.SetValue(instance, type, "Znacznik_MSSF", value); }
        }

        public bool TylkoKontaAnalityczne
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "TylkoKontaAnalityczne"); }
            set { DynamicObject<bool>.SetValue(instance, type, "TylkoKontaAnalityczne", value); }
        }

        public bool DodajWszystkichKontrahentow
        {
            get { return DynamicObject<bool>.GetValue(instance, type, "DodajWszystkichKontrahentow"); }
            set { DynamicObject<bool>.SetValue(instance, type, "DodajWszystkichKontrahentow", value); }
        }
    } // public class JpkObligatoryConfigHandler
}
