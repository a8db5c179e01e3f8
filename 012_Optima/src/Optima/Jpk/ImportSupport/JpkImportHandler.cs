/*
 * Bridges the COM-visible JpkImport wrapper to the runtime-loaded JPK module's
 * JPK.Import.JpkImport class through reflection. The constructor loads the assembly under the name
 * "JPK", resolves the type and creates one instance. It throws if any of the three is missing, so
 * a constructed handler has all three. Settings such as the file path, registers, date range and
 * payment options are forwarded one property at a time. Each property is looked up by name on
 * every access and checked by EnsureDefined. Import and ImportWithOptimaJpkImportObject then run
 * on that same instance, so they see every setting assigned earlier.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicAssembly;

namespace Optima.Jpk.ImportSupport
{
    [Localizable(false)]
    internal class JpkImportHandler : DynamicAssemblyHandler
    {
        /// <summary>
        /// Set once in the constructor; it is non-null whenever construction succeeds.
        /// </summary>
        private Assembly importAssembly;

        private Type importType;

        /// <summary>
        /// The properties below write into this object and the import methods run on it, so they
        /// share its state.
        /// </summary>
        private object importInstance;

        public bool StatusPlatnosciNiePodlega
        {
            get
            {
                // Looked up by name on each get and set; a missing property throws through
                // EnsureDefined instead of failing silently. Convert.ToBoolean turns a null value
                // into false.
                PropertyInfo property = importType.GetProperty("StatusPlatnosciNiePodlega");
                EnsureDefined(property, "StatusPlatnosciNiePodlega");
                return Convert.ToBoolean(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("StatusPlatnosciNiePodlega");
                EnsureDefined(property, "StatusPlatnosciNiePodlega");
                property.SetValue(importInstance, value, null);
            }
        }

        public int FormaPlatnosciId
        {
            get
            {
                PropertyInfo property = importType.GetProperty("FormaPlatnosciId");
                EnsureDefined(property, "FormaPlatnosciId");
                // Convert.ToInt32 gives 0 for a null value.
                return Convert.ToInt32(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("FormaPlatnosciId");
                EnsureDefined(property, "FormaPlatnosciId");
                property.SetValue(importInstance, value, null);
            }
        }

        public bool FormaPlatnosciZKontrahenta
        {
            get
            {
                PropertyInfo property = importType.GetProperty("FormaPlatnosciZKontrahenta");
                EnsureDefined(property, "FormaPlatnosciZKontrahenta");
                return Convert.ToBoolean(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("FormaPlatnosciZKontrahenta");
                EnsureDefined(property, "FormaPlatnosciZKontrahenta");
                property.SetValue(importInstance, value, null);
            }
        }

        public bool ZakladanieKartKontrahentow
        {
            get
            {
                PropertyInfo property = importType.GetProperty("ZakladanieKartKontrahentow");
                EnsureDefined(property, "ZakladanieKartKontrahentow");
                return Convert.ToBoolean(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("ZakladanieKartKontrahentow");
                EnsureDefined(property, "ZakladanieKartKontrahentow");
                property.SetValue(importInstance, value, null);
            }
        }

        public string RejestrZakupowAsString
        {
            get
            {
                PropertyInfo property = importType.GetProperty("RejestrZakupowAsString");
                EnsureDefined(property, "RejestrZakupowAsString");
                // Convert.ToString on a null object returns an empty string, so this getter does
                // not return null.
                return Convert.ToString(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("RejestrZakupowAsString");
                EnsureDefined(property, "RejestrZakupowAsString");
                property.SetValue(importInstance, value, null);
            }
        }

        public string RejestrSprzedazyAsString
        {
            get
            {
                PropertyInfo property = importType.GetProperty("RejestrSprzedazyAsString");
                EnsureDefined(property, "RejestrSprzedazyAsString");
                return Convert.ToString(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("RejestrSprzedazyAsString");
                EnsureDefined(property, "RejestrSprzedazyAsString");
                property.SetValue(importInstance, value, null);
            }
        }

        public bool RejestrSprzedazy
        {
            get
            {
                PropertyInfo property = importType.GetProperty("RejestrSprzedazy");
                EnsureDefined(property, "RejestrSprzedazy");
                return Convert.ToBoolean(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("RejestrSprzedazy");
                EnsureDefined(property, "RejestrSprzedazy");
                property.SetValue(importInstance, value, null);
            }
        }

        public bool RejestrZakupow
        {
            get
            {
                PropertyInfo property = importType.GetProperty("RejestrZakupow");
                EnsureDefined(property, "RejestrZakupow");
                return Convert.ToBoolean(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("RejestrZakupow");
                EnsureDefined(property, "RejestrZakupow");
                property.SetValue(importInstance, value, null);
            }
        }

        public bool ZakresDat
        {
            get
            {
                PropertyInfo property = importType.GetProperty("ZakresDat");
                EnsureDefined(property, "ZakresDat");
                return Convert.ToBoolean(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("ZakresDat");
                EnsureDefined(property, "ZakresDat");
                property.SetValue(importInstance, value, null);
            }
        }

        public DateTime DataOd
        {
            get
            {
                PropertyInfo property = importType.GetProperty("DataOd");
                EnsureDefined(property, "DataOd");
                // A null value converts to DateTime.MinValue.
                return Convert.ToDateTime(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("DataOd");
                EnsureDefined(property, "DataOd");
                property.SetValue(importInstance, value, null);
            }
        }

        public DateTime DataDo
        {
            get
            {
                PropertyInfo property = importType.GetProperty("DataDo");
                EnsureDefined(property, "DataDo");
                return Convert.ToDateTime(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("DataDo");
                EnsureDefined(property, "DataDo");
                property.SetValue(importInstance, value, null);
            }
        }

        public string File
        {
            get
            {
                PropertyInfo property = importType.GetProperty("File");
                EnsureDefined(property, "File");
                return Convert.ToString(property.GetValue(importInstance, null));
            }
            set
            {
                PropertyInfo property = importType.GetProperty("File");
                EnsureDefined(property, "File");
                property.SetValue(importInstance, value, null);
            }
        }

        public Optima.Common.Logic.JPK.IJpkConfig Config
        {
            get
            {
                if (importType != null)
                {
                    // Unlike the other properties, this one has no EnsureDefined check. The
                    // null-conditional yields null when the module's Config is not an IJpkConfig;
                    // otherwise its inner JpkConfigInstance is returned.
                    return (importType.GetProperty("Config").GetValue(importInstance, null) as Optima.Common.Logic.JPK.IJpkConfig)?.JpkConfigInstance as Optima.Common.Logic.JPK.IJpkConfig;
                }
                return null;
            }
            set
            {
                if (importType != null)
                {
                    // Stores value.JpkConfigInstance, the same inner object the getter unwraps;
                    // value must be non-null.
                    importType.GetProperty("Config").SetValue(importInstance, value.JpkConfigInstance, null);
                }
            }
        }

        public JpkImportHandler(IDataContext dataContext)
            : base(dataContext, "JPK")
        {
            // The false argument goes straight to the base loader.
            importAssembly = this.GetAssembly(false);
            if (importAssembly != null)
            {
                importType = importAssembly.GetType("JPK.Import.JpkImport");
                importInstance = importAssembly.CreateInstance("JPK.Import.JpkImport");
            }
            // Checks run in the order assembly, type, instance, so the exception names the first
            // missing piece. For example, a missing type also leaves importInstance null, but the
            // message reports the type.
            if (importAssembly == null)
            {
                EnsureDefined(null, "assemply==null JpkImportHandler");
            }
            if (importType == null)
            {
                EnsureDefined(null, "type==null JpkImportHandler");
            }
            if (importInstance == null)
            {
                EnsureDefined(null, "instance==null JpkImportHandler");
            }
        }

        public void Import()
        {
            if (importType != null)
            {
                // A missing Import method is skipped silently, unlike the property accessors,
                // which throw.
                MethodInfo method = importType.GetMethod("Import");
                if (method != null)
                {
                    // An empty argument array matches the parameterless target; exceptions from
                    // the module arrive wrapped in TargetInvocationException.
                    object[] array = new object[0];
                    method.Invoke(importInstance, array);
                }
            }
        }

        public void ImportWithOptimaJpkImportObject(Optima.Common.Logic.JPK.JpkImport optimaJpkImportObject)
        {
            if (importType != null)
            {
                MethodInfo method = importType.GetMethod("ImportWithOptimaJpkImportObject");
                if (method != null)
                {
                    // Passes the calling wrapper as the only argument, giving the module a
                    // reference to the COM-visible object with its settings and its
                    // OnCustomerImport method.
                    object[] array = new object[1] { optimaJpkImportObject };
                    method.Invoke(importInstance, array);
                }
            }
        }

        /// <summary>
        /// Shared guard for the reflection lookups. It throws a plain Exception whose message ends
        /// with memberName when member is null, and does nothing otherwise.
        /// </summary>
        private void EnsureDefined(object member, string memberName)
        {
            if (member == null)
            {
                throw new Exception(string.Format("Nie zdefiniowano property/metody w klasie JPK.JpkConfig. Brakująca metoda: {0}", memberName));
            }
        }

        /// <summary>
        /// Empty override, so the base class's version update step does not run for the import
        /// handler.
        /// </summary>
        protected override void UpdateAssemblyVersion()
        {
        }
    }
}
