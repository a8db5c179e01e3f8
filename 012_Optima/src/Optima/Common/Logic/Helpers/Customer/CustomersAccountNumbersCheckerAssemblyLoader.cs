/*
 * Loads an external library registered under "VATSTATUS_OPT" through the DynamicAssemblyHandler
 * base. It creates an instance of the library's VATStatus.VatTaxpayers type and exposes it through
 * Checker for late-bound calls. PrepareLocalAssembly must run before Checker is used: it calls
 * LoadDllFile and then LoadTypeFile, stops at the first failure and turns that failure into a
 * message. The assembly is cached after its first successful load, but a new checker instance is
 * created on every successful preparation. FindTypeInAssembly is a separate lookup by full or
 * simple name over the already loaded assembly.
 */
using System;
using System.Linq;
using System.Reflection;
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicAssembly;
using CDNBase;
using OP_DBIMPLib;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomersAccountNumbersCheckerAssemblyLoader: DynamicAssemblyHandler, ICustomersAccountNumbersCheckerAssemblyLoader
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(CustomerVatStatusCheckerAssemblyLoader));
        private Assembly _assembly = null;
        private readonly ILogin _login = null;
        private IDataContext _dataContext = null;
        /// <summary>
        /// Declared dynamic so that members of the loaded type, such as FindManyBasedOnBankAccount,
        /// resolve at runtime without a compile-time reference to the library.
        /// </summary>
        private dynamic _checker = null;
        private bool _startUpperCase = false;
        /// <summary>
        /// Stays null until PrepareLocalAssembly has got through LoadTypeFile.
        /// </summary>
        public object Checker { get { return _checker; } }

        public CustomersAccountNumbersCheckerAssemblyLoader(IDataContext _dataContext, ILogin login) : base(_dataContext, "VATSTATUS_OPT")
        {
            // The constructor parameter has the same name as the field, so the field has to be
            // reached through this.
            this._dataContext = _dataContext;
            _login = login;
        }

        protected override void UpdateAssemblyVersion()
        {
            // Runs the library fetch with the stored login and the same library name given to the
            // base, then lets the base update its version.
            var DBImp = new PobierzBibliotekeUslugiClass();
            DBImp.Login = _login;
            DBImp.NazwaBiblioteki = "VATSTATUS_OPT";
            DBImp.Wykonaj();

            base.UpdateAssemblyVersion();
        }

        /// <summary>
        /// Returns true only when both the assembly and the checker instance are ready; on failure
        /// errorMessage comes from the matching ActiveVATPayerCheckResult code, and startUpperCase
        /// is passed on to the message helper.
        /// </summary>
        public bool PrepareLocalAssembly(out string errorMessage, bool startUpperCase)
        {
            errorMessage = null;

            if (!LoadDllFile())
            {
                errorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.DllNotLoadedError, null, null, null, startUpperCase);
                return false;
            }

            // The order is required: LoadTypeFile dereferences _assembly, which is known to be
            // non-null only after LoadDllFile returns true.
            if (!LoadTypeFile())
            {
                errorMessage = CustomerVatStatusCheckerErrorHelper.ComputeResultMessage(ActiveVATPayerCheckResult.TypeNotFoundError, null, null, null, startUpperCase);
             
                return false;
            }

            return true;
        }

        private bool LoadDllFile()
        {
            _log.Debug("Loading VATSTATUS_OPT assembly...");

            // GetAssembly(false) is asked only while nothing is cached, so later calls reuse the
            // first loaded assembly; a failed load leaves null and is retried on the next call.
            if (_assembly == null)
            {
                _assembly = GetAssembly(false);
            }

            if (_assembly == null)
            {
                _log.Error("_assembly (VATSTATUS_OPT) == null");

                return false;
            }

            return true;
        }

        private bool LoadTypeFile()
        {
            // Assembly.GetType with a full name returns null rather than throwing when the type is
            // absent, and the check below relies on that.
            Type type = _assembly.GetType("VATStatus.VatTaxpayers");
            if (type == null)
            {
                _log.Error("VATStatus.VatTaxpayers type == null");

                return false;
            }

            // Binds to a public instance constructor that takes one argument and passes true to
            // it. Each run replaces any previous checker instance.
            _checker = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public, null, new object[] { true }, null);

            if (_checker == null)
            {
                _log.Error("_checker == null");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Searches the loaded assembly for a type by its simple or full name.
        /// </summary>
        /// <param name="assemblyTypeName">Name of the type: either the short class name (e.g. "Calculator") 
        /// or the full namespace-qualified name (e.g. "MyNamespace.SubNamespace.Calculator").
        /// The search first tries an exact match on the full name, then falls back to the simple name.</param>
        /// <returns>The <see cref="Type"/> that was found in the loaded assembly.</returns>
        /// <exception cref="ArgumentException">Thrown when <paramref name="assemblyTypeName"/> is null or whitespace.</exception>
        public Type FindTypeInAssembly(string assemblyTypeName)
        {
            if (string.IsNullOrWhiteSpace(assemblyTypeName))
                throw new ArgumentException("typeName is null or empty.", nameof(assemblyTypeName));

            Type[] types;
            try
            {
                // Requires a loaded assembly. When some types fail to load, the messages from all
                // loader exceptions are joined with " | " and rethrown as a TypeLoadException that
                // keeps the original as its inner exception.
                types = _assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException rtle)
            {
                var loaderMessages =
                    string.Join(" | ", rtle.LoaderExceptions.Select(ex => ex.Message));
                throw new TypeLoadException(
                    $"Nie udało się wczytać wszystkich typów z '{_assembly.FullName}'. " +
                    $"Loader errors: {loaderMessages}", rtle);
            }

            // 1) exact, case-sensitive full name (ordinal)
            var exactMatch = types.FirstOrDefault(t =>
                string.Equals(t.FullName, assemblyTypeName, StringComparison.Ordinal));
            if (exactMatch != null)
                return exactMatch;

            // 2) try simple name (case sensitive)
            var simpleNameMatches = types.Where(t =>
                string.Equals(t.Name, assemblyTypeName, StringComparison.Ordinal)).ToList();

            // Example: "Calculator" with types A.Calculator and B.Calculator gives two matches and
            // an AmbiguousMatchException listing both full names; no match falls through to the
            // TypeLoadException at the end.
            if (simpleNameMatches.Count == 1)
                return simpleNameMatches[0];

            if (simpleNameMatches.Count > 1)
            {
                throw new AmbiguousMatchException(
                    $"Znaleziono wiele typów o nazwie '{assemblyTypeName}': " +
                    string.Join(", ", simpleNameMatches.Select(t => t.FullName)));
            }

            // nothing found
            throw new TypeLoadException(
                $"Typ '{assemblyTypeName}' nie został znaleziony w assembly '{_assembly.FullName}'.");
        }
    }
}
