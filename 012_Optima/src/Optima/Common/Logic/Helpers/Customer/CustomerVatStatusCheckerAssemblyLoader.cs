/*
 * Loads a VAT-status library assembly at run time and hands callers a late-bound instance of its
 * VATStatus.VatTaxpayers class. PrepareLocalAssembly must run first. It caches the assembly in
 * this loader and stores a newly created instance in a static field, which VatStatusCheckerMany
 * then exposes to every loader. FindTypeInVatStatusAssembly reads the cached assembly, so it works
 * only after a successful prepare. The UpdateAssemblyVersion override runs
 * PobierzBibliotekeUslugiClass for the same library name before the base update.
 */
using CDNBase;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicAssembly;
using System;
using System.Linq;
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using OP_DBIMPLib;
using System.Reflection;

namespace Optima.Common.Logic.Helpers.Customer
{
    // Dynamiczne ładowanie (Reflection) biblioteki VATSTATUS_OPT.
    public class CustomerVatStatusCheckerAssemblyLoader : DynamicAssemblyHandler, ICustomerVatStatusCheckerAssemblyLoader
    {
        private readonly ILogin _login;
        private readonly IDataContext _dataContext;

        private const string _vatStatusClassName = "VATStatus.VatTaxpayers";

        private static readonly ILog _log;

        static CustomerVatStatusCheckerAssemblyLoader()
        {
            _log = LogManager.GetLogger(typeof(CustomerVatStatusCheckerAssemblyLoader));
        }

        public CustomerVatStatusCheckerAssemblyLoader(IDataContext _dataContext, ILogin login)
            : base(_dataContext, "VATSTATUS_OPT")
        {
            this._dataContext = _dataContext;
            _login = login;
        }

        /// <summary>
        /// Cached per loader. Once it is set, later prepares reuse it without calling GetAssembly
        /// again.
        /// </summary>
        private Assembly _vatStatusCheckerAssembly = null;
        /// <summary>
        /// Static, so all loaders share it, and each CreateVatStatusCheckerInstance call overwrites
        /// it.
        /// </summary>
        private static dynamic _vatStatusCheckerMany;

        public dynamic VatStatusCheckerMany
        {
            get { return _vatStatusCheckerMany; }
        }

        /// <summary>
        /// Fetches the library through a download object bound to the current login, then lets the
        /// base class continue its update.
        /// </summary>
        protected override void UpdateAssemblyVersion()
        {
            PobierzBibliotekeUslugi pobieranieBiblioteki = new PobierzBibliotekeUslugiClass();
            pobieranieBiblioteki.Login = _login;
            pobieranieBiblioteki.NazwaBiblioteki = "VATSTATUS_OPT";
            pobieranieBiblioteki.Wykonaj();

            base.UpdateAssemblyVersion();
        }

        private bool _initResult;

        /// <summary>
        /// Returns false with a ready message when the assembly cannot be obtained
        /// (DllNotLoadedError) or the created instance is null (TypeNotFoundError). startUpperCase
        /// only shapes the message text. Exceptions raised while looking up the type or running its
        /// constructor are not caught here and reach the caller.
        /// </summary>
        public bool PrepareLocalAssembly(out string errorMessage, bool startUpperCase)
        {
            errorMessage = null;

            if (!LoadVatStatusAssemblyFromBase())
            {
                errorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.DllNotLoadedError, null, null, null, startUpperCase);
                return false;
            }

            if (!CreateVatStatusCheckerInstance())
            {
                errorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.TypeNotFoundError, null, null, null, startUpperCase);
                return false;
            }
            return true;
        }

        private bool LoadVatStatusAssemblyFromBase()
        {
            _log.Debug("Loading VATSTATUS_OPT assembly...");
            if (_vatStatusCheckerAssembly == null)
            {
                _vatStatusCheckerAssembly = GetAssembly(false);
            }
            if (_vatStatusCheckerAssembly == null)
            {
                _log.Error("vatStatusCheckerAssembly == null");
                return false;
            }
            return true;
        }

        private bool CreateVatStatusCheckerInstance()
        {
            // Invokes the public instance constructor that takes one bool, passing true. A new
            // instance is created on every prepare, even when the assembly is already cached.
            _vatStatusCheckerMany = Activator.CreateInstance(_vatStatusCheckerAssembly.GetType(_vatStatusClassName), BindingFlags.Instance | BindingFlags.Public, null, new object[] { true }, null);
            if (_vatStatusCheckerMany == null)
            {
                _log.Error("_vatStatusCheckerMany == null");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Precondition: PrepareLocalAssembly has succeeded, because the cached assembly is read
        /// without a check. Throws instead of returning null: TypeLoadException when nothing
        /// matches or some types fail to load, and AmbiguousMatchException when only a short name
        /// is given and several types share it.
        /// </summary>
        public Type FindTypeInVatStatusAssembly(string typeName)
        {
            if (string.IsNullOrWhiteSpace(typeName))
                throw new ArgumentException("typeName is null or empty.", nameof(typeName));

            var assembly = _vatStatusCheckerAssembly;

            Type[] allTypes;
            try
            {
                allTypes = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Joins every loader exception message with " | " so the thrown TypeLoadException
                // lists why the types could not be loaded.
                var loaderErrors = string.Join(" | ", ex.LoaderExceptions.Select(x => x.Message));
                throw new TypeLoadException($"Nie udało się wczytać wszystkich typów z '{assembly.FullName}'. Loader errors: {loaderErrors}", ex);
            }

            // 1) Najpierw dopasowanie po FullName
            var exact = allTypes.FirstOrDefault(t =>
                string.Equals(t.FullName, typeName, StringComparison.Ordinal));

            if (exact != null) return exact;

            // 2) Potem po Name (czasem ktoś poda tylko nazwę klasy)
            var byName = allTypes.Where(t =>
                string.Equals(t.Name, typeName, StringComparison.Ordinal)).ToList();

            // Example: "EntryListResponse" has no namespace, so the FullName pass finds nothing
            // and the single type with that Name is returned here. Two such types in different
            // namespaces would throw below.
            if (byName.Count == 1) return byName[0];
            if (byName.Count > 1)
            {
                throw new AmbiguousMatchException(
                    $"Znaleziono wiele typów o nazwie '{typeName}': " +
                    string.Join(", ", byName.Select(t => t.FullName)));
            }

            throw new TypeLoadException($"Typ '{typeName}' nie został znaleziony w assembly '{assembly.FullName}'.");
        }

    }
}
