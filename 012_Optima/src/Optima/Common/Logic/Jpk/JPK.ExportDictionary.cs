using System;
using System.ComponentModel;
using Optima.Common.Logic.DynamicAssembly;
using Optima.Common.DataAccess;
using System.Runtime.InteropServices;
using OP_DBIMPLib;
using log4net;
namespace Optima.Common.Logic.JPK
{

    /// <summary>
    /// Interfejs dla komerecyjnej biblioteki generujacej pliki JPK
    /// </summary>
    [Guid("926265FA-85E6-459A-81C8-E49B82EF37C7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IJpkExportDictionary))]
    [ProgId("CDNNET.JPK")]
    [ComVisible(true)]
    public class JpkExportDictionaryClass : IJpkExportDictionary
    {
        private JpkExportDictionaryHandler jpkService;

        /// <summary>
        /// Standardowy konstruktor
        /// </summary>
        public JpkExportDictionaryClass()
        {
            // The module is loaded in the constructor. If it is absent, the property getters below
            // throw when they dereference type.
            jpkService = new JpkExportDictionaryHandler(OptimaContext.Instance.Data);
        }
        /// <summary>
        /// Zwraca nazwę aktualnej wersji schematu pliku JPK
        /// </summary>
        public string SchemaName
        {
            get
            {
                return jpkService.SchemaName;
            }
        }

        /// <summary>
        /// Odpowiada za zbindowanie mapowania pliku XML JPK
        /// </summary>
        /// <param name="stream">Strumień za pomocą którego będzie bindowany plik JPK</param>
        /// <returns></returns>
        public void UstalWersjeJPK(System.IO.Stream stream)
        {
            // Does nothing when the module or its UstalWersjeJPK method is missing. No error
            // reaches the caller.
            jpkService.UstalWersjeJPK(stream);
        }

        /// <summary>
        /// Zwraca słownik opisów kolumn tabel bazodanowych powiązanych z polami danychw pliku JPK
        /// </summary>
        public object ColumnNames
        {
            get { return jpkService.ColumnNames; }
        }

        /// <summary>
        /// Zwraca słownik ścieżek XPATH do właściwości pól w pliku JPK
        /// </summary>
        public object TagToExport
        {
            get { return jpkService.TagToExport; }
        }

        /// <summary>
        /// Zwraca słownik definicji pol podlegających agregacji po stronie SQL przed zapisem danych do pliku XML
        /// </summary>
        public object AggregateFields
        {
            get { return jpkService.AggregateFields; }
        }

        /// <summary>
        /// Zwraca słownik definicji pół deklaracji CIT w pliku JPK
        /// </summary>
        public object DeclarationFields
        {
            get { return jpkService.DeclarationFields; }
        }
    }

    /// <summary>
    /// Wrapper generycznie wywołujący .Net-owy assembly dynamiczny.
    /// </summary>
    /// <remarks>
    /// Szczegóły dot. tej klasy patrz IDynamicAssemblyHandler.
    /// </remarks>
    [Localizable(false)]
    public class JpkExportDictionaryHandler : DynamicAssemblyHandler
    {
        private System.Reflection.Assembly assembly;
        private System.Type type;
        private object instance;

        public JpkExportDictionaryHandler(IDataContext dataContext)
            : base(dataContext, "JPK")
        {
            assembly = GetAssembly(false);

            if (assembly != null)
            {
                type = assembly.GetType("JPK.JpkExportDictionary");
                instance = assembly.CreateInstance("JPK.JpkExportDictionary");
            }
        }

        public object ColumnNames
        {
            get
            {
                // Unlike the UstalWersjeJPK method, these getters do not check type for null. A
                // missing module fails here with a NullReferenceException.
                var property = type.GetProperty("ColumnNames");
                CheckProperty(property, "ColumnNames");

                return property.GetValue(instance, null);
            }
        }

        public object TagToExport
        {
            get
            {
                var property = type.GetProperty("TagToExport");
                CheckProperty(property, "TagToExport");

                return property.GetValue(instance, null);
            }
        }

        public object AggregateFields
        {
            get
            {
                var property = type.GetProperty("AggregateFields");
                CheckProperty(property, "AggregateFields");

                return property.GetValue(instance, null);
            }
        }

        public object DeclarationFields
        {
            get
            {
                var property = type.GetProperty("DeclarationFields");
                CheckProperty(property, "DeclarationFields");

                return property.GetValue(instance, null);
            }
        }

        public string SchemaName
        {
            get
            {
                var property = type.GetProperty("SchemaName");
                CheckProperty(property, "SchemaName");

                // Convert.ToString turns a null schema name into an empty string.
                return Convert.ToString(property.GetValue(instance, null));
            }
        }

        /// <summary>
        /// A property the module does not define fails with its name in the message, not with a
        /// bare null dereference.
        /// </summary>
        private void CheckProperty(object property, string name)
        {
            if (property == null)
            {
                throw new Exception(string.Format("Nie zdefiniowano property/metody w klasie JPK.JpkExportDictionary. Brakująca metoda: {0}", name));
            }
        }

        public void UstalWersjeJPK(System.IO.Stream stream)
        {
            if (type != null)
            {
                var method = type.GetMethod("UstalWersjeJPK");
                if (method != null)
                {
                    var parametry = new object[] { stream };
                    method.Invoke(instance, parametry);
                }
            }
        }
        protected override void UpdateAssemblyVersion()
        {
            // Najpierw musimy zaktualizować definicje
            // Wykonaj podstawowego binarki
            PobierzBibliotekeUslugiClass updater = new PobierzBibliotekeUslugiClass();
            updater.Login = OptimaContext.Instance.LoginData.Login;
            updater.NazwaBiblioteki = "JPK";

            try
            {
                updater.Wykonaj();
            }
            catch (Exception e)
            {
                // Unlike the Connect handler, this always shows the button error, whatever the Civ
                // setting.
                OptimaContext.Instance.MessageShower.ShowMessage(OptimaMessageId.JpkAktualizacjaButtonError);
                LogManager.GetLogger(typeof(Exception)).Error("Błąd aktualizacji definicji eksportu plików JPK", e);
            }
            int rows = Convert.ToInt32(OptimaContext.Instance.Data.SqlUtils.GetSql("IF EXISTS(SELECT * FROM CDN.DaneBinarne WHERE DAB_Typ=12 AND DAB_Nazwa='JPK') SELECT 1 ELSE SELECT 0", true));
            if (rows == 0)
            {
                // When no stored module exists, this uses the throwing variant, so a failed update
                // reaches the caller.
                base.UpdateAssemblyVersionThrowException();
            }
        }
    }
}
