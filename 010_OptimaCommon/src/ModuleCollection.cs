/*
 * Keeps a list of Module values, duplicates allowed, and answers membership questions either
 * exactly or through each module's base modules. It builds a collection from an operator's module
 * flags or from a byte array holding one flag byte per module, and it serializes back to that
 * array form. The remaining methods derive new collections: merging two collections, expanding
 * with perpetual modules tied to subscription modules, adding subscription functionality modules,
 * and filtering to the modules of a license plan. Each of these derivations returns a new
 * ModuleCollection and leaves this one unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Base.Abstractions.License;
using Optima.Common.Helpers;

namespace Optima.Common
{
    public class ModuleCollection : IEnumerable<Module>
    {
        /// <summary>
        /// Insertion order is kept and Add does not check for duplicates, so Count and ContainsOnly
        /// count repeats.
        /// </summary>
        private readonly List<Module> modules;

        public ModuleCollection()
        {
            modules = new List<Module>();
        }

        public ModuleCollection(IEnumerable<Module> modules)
        {
            // Copies the sequence, so later changes to the source do not reach this collection.
            this.modules = new List<Module>();
            this.modules.AddRange(modules);
        }

        public void Add(Module module)
        {
            modules.Add(module);
        }

        public void Remove(Module module)
        {
            // List.Remove removes only the first occurrence of a repeated module.
            modules.Remove(module);
        }

        public void RemoveAll(Predicate<Module> match)
        {
            modules.RemoveAll(match);
        }

        public void RemoveRange(params Module[] modules)
        {
            // The parameter hides the field, hence this.modules; every occurrence of each listed
            // module is removed.
            this.modules.RemoveAll(m=>modules.Contains( m));
        }


        public void AddRange(IEnumerable<Module> modules)
        {
            this.modules.AddRange(modules);
        }

        public bool Contains(Module module)
        {
            // Not an exact check: it is true when any module returned by GetBaseModules for the
            // argument is present. ContainsExaclty tests the argument itself.
            return ContainsAnyOf(module.GetBaseModules());
        }

        public bool ContainsExaclty(Module module)
        {
            return modules.Contains(module);
        }

        public bool ContainsAnyOf(params Module[] list)
        {
            // An empty list gives false.
            return Array.FindAll(list, a => modules.Contains(a)).Length != 0;
        }

        public bool ContainsAll(params Module[] list)
        {
            // An empty list gives true, and repeated entries each count: {KasaBank, KasaBank} is
            // true when KasaBank is present once.
            return Array.FindAll(list, a => modules.Contains(a)).Length == list.Length;
        }

        public bool ContainsOnly(Module module)
        {
            // A collection holding KasaBank twice gives false, since Count is 2.
            return modules.Contains(module) && modules.Count == 1;
        }

        public ModuleCollection Merge(ModuleCollection moduleCollection)
        {
            // Union already drops repeats, keeping this collection's order first and then
            // appending unseen modules from the argument.
            return new ModuleCollection(this.Union(moduleCollection).Distinct());
        }

        /// <summary>
        /// Uzupełnienie listy modułów do pełnej listy modułów:
        /// moduły bazowe + moduły dołączone do licencji pakietowej.
        /// </summary>
        public ModuleCollection GetFullModuleCollection()
        {
            var modulesList = new List<Module>();

            // Each module is followed by the modules that
            // GetPerpetualLicenseModulesForSubscriptionModule lists for it. Distinct then keeps
            // the first occurrence of each, e.g. [A, B], where A brings B, stays [A, B].
            foreach (var module in this)
            {
                modulesList.Add(module);
                modulesList.AddRange(module.GetPerpetualLicenseModulesForSubscriptionModule());
            }

            var moduleCollection = new ModuleCollection(modulesList.Distinct());
            return moduleCollection;
        }

        /// <summary>
        /// Dodaje moduły bazowe z moduleCollection do zwracanej kolekcji.
        /// Wykorzystywane do typu licencji subskrypcji, gdzie dostępność modułów bazowych jest wymuszona przez moduły funkcjonalności.
        /// </summary>
        public ModuleCollection AddSubscriptionFunctionalityModulesFromCollection(ModuleCollection moduleCollection)
        {
            var fullCollection = new ModuleCollection();

            foreach (var module in this)
            {
                fullCollection.Add(module);
                // A functionality module is added only when the argument holds it exactly. Nothing
                // is deduplicated, so a functionality listed by two modules of this collection
                // appears twice.
                var functionalities = module.GetSubscriptionModuleFunctionalities();

                foreach (var funcModule in functionalities)
                {
                    if (moduleCollection.ContainsExaclty(funcModule))
                    {
                        fullCollection.Add(funcModule);
                    }
                }
            }

            return fullCollection;
        }

        public ModuleCollection AddSubscriptionFunctionalityModulesFromCollectionForAdministrator(ModuleCollection moduleCollection)
        {
            var fullCollection = new ModuleCollection();

            foreach (var module in this)
            {
                fullCollection.Add(module);
                var functionalities = module.GetSubscriptionModuleFunctionalities();
                // Decides per module. When the argument lacks the base module itself, all of its
                // functionality modules are added; when it has it, only those it also holds
                // exactly. For base X with functionalities F1 and F2, argument {X, F1} gives X,
                // F1, while argument {F1} gives X, F1, F2.
                bool isBasicModuleUsed = moduleCollection.ContainsExaclty(module);

                foreach (var funcModule in functionalities)
                {
                    if (!isBasicModuleUsed || moduleCollection.ContainsExaclty(funcModule))
                    {
                        fullCollection.Add(funcModule);
                    }
                }
            }

            return fullCollection;
        }


        public byte[] ToByteArray()
        {
            // One byte per enum name, excluding None, matching the size FromByteArray accepts
            // back.
            var byteArraySize = Enum.GetNames(typeof (Module)).Length - 1;
            var result = new byte[byteArraySize];

            foreach (var module in modules)
            {
                // The byte position is the module's numeric value minus one, so value 3 sets
                // result[2]. A module whose value is 0, or larger than the array size, throws
                // IndexOutOfRangeException; a repeated module just sets the same byte again.
                result[((byte)module) - 1] = 1;
            }

            return result;
        }

        public static ModuleCollection FromByteArray(byte[] modulesByteArray)
        {
            var enumNames = Enum.GetNames(typeof(Module));

            // Shorter arrays are accepted and leave the trailing modules absent; only a longer
            // array is rejected.
            if (modulesByteArray.Length > enumNames.Length - 1)
            {
                throw new InvalidOperationException(
                    string.Format("Invalid modules byte array size: {0}.", modulesByteArray.Length) +
                    string.Format(" Should be at most: {0}", enumNames.Length - 1)
                );
            }

            var result = new ModuleCollection();

            for (int i = 0; i < modulesByteArray.Length; i++)
            {
                var bdbByte = modulesByteArray[i];
                // Index i pairs with the (i+1)th name in GetNames order, which follows the enum's
                // numeric values. This agrees with ToByteArray when the members after the first
                // are numbered 1, 2, 3 and so on.
                var name = enumNames[i + 1];

                // Only the byte value 1 marks a module; any other value, such as 2 or 255, reads
                // as absent.
                if (bdbByte == 1)
                {
                    var module = (Module)Enum.Parse(typeof(Module), name);
                    result.Add(module);
                }
            }

            return result;
        }
        /// <summary>
        /// Reads the operator parameters from the login and builds the collection from them through
        /// FromOperatorParams.
        /// </summary>
        public static ModuleCollection FromLogin(CDNBase.ILogin login)
        {
            var param= login.OperatorParam;

            return FromOperatorParams(param);
            
        }

        /// <summary>
        /// Adds one module for each operator flag whose Condition() returns true, in the order
        /// checked below; each flag adds a different module, so the result holds no duplicates.
        /// Flag names do not always echo module names: ModulMAG adds Handel, ModulPK adds FenvoVex,
        /// ModulPKXL adds FenvoVexPlus and Administrator adds Admin.
        /// </summary>
        public static ModuleCollection FromOperatorParams(CDNBase.IParametryOperatora param)
        {
            var result = new ModuleCollection();

            if(param.ModulANL.Condition())
            {
                result.Add(Module.Analizy);
            }

            if (param.ModulBIU.Condition())
            {
                result.Add(Module.BiuroRachunkowe);
            }
            if (param.ModulCRM.Condition())
            {
                result.Add(Module.CRM);
            }
            if (param.ModulCRMP.Condition())
            {
                result.Add(Module.CRMPlus);
            }
            if (param.ModulDET.Condition())
            {
                result.Add(Module.Detal);
            }
            if (param.ModulFA.Condition())
            {
                result.Add(Module.Faktury);
            }
            if (param.ModulHAP.Condition())
            {
                result.Add(Module.HandelPlus);
            }
            if (param.ModulKB.Condition())
            {
                result.Add(Module.KasaBank);
            }
            if (param.ModulKBP.Condition())
            {
                result.Add(Module.KasaBankPlus);
            }
            if (param.ModulKH.Condition())
            {
                result.Add(Module.KsiegaHandlowa);
            }
            if (param.ModulKHP.Condition())
            {
                result.Add(Module.KsiegaHandlowaPlus);
            }
            if (param.ModulKP.Condition())
            {
                result.Add(Module.KsiegaPodatkowa);
            }
            if (param.ModulMAG.Condition())
            {
                result.Add(Module.Handel);
            }
            if (param.ModulOBD.Condition())
            {
                result.Add(Module.ObiegDokumentow);
            }
            if (param.ModulPK.Condition())
            {
                result.Add(Module.FenvoVex);
            }
            if (param.ModulPKXL.Condition())
            {
                result.Add(Module.FenvoVexPlus);
            }
            if (param.ModulSRW.Condition())
            {
                result.Add(Module.Serwis);
            }
            if (param.ModulST.Condition())
            {
                result.Add(Module.SrodkiTrwale);
            }
            if (param.Administrator.Condition())
            {
                result.Add(Module.Admin);
            }
            if (param.ModulPODSTAWOWY.Condition())
            {
                result.Add(Module.Podstawowy);
            }
            if (param.ModulPODSTAWOWYFA.Condition())
            {
                result.Add(Module.PodstawowyFA);
            }
            if (param.ModulPODSTAWOWYKP.Condition())
            {
                result.Add(Module.PodstawowyKP);
            }
            if (param.ModulFINANSEBASICFA.Condition())
            {
                result.Add(Module.FinanseBasicFA);
            }
            if (param.ModulFINANSEBASICKP.Condition())
            {
                result.Add(Module.FinanseBasicKP);
            }
            if (param.ModulFINANSEPRO.Condition())
            {
                result.Add(Module.FinansePro);
            }
            if (param.ModulFINANSEPROKHP.Condition())
            {
                result.Add(Module.FinanseProKHP);
            }
            if (param.ModulFINANSEPROST.Condition())
            {
                result.Add(Module.FinanseProST);
            }
            if (param.ModulLOGISTYKABASIC.Condition())
            {
                result.Add(Module.LogistykaBasic);
            }
            if (param.ModulLOGISTYKAPRO.Condition())
            {
                result.Add(Module.LogistykaPro);
            }
            if (param.ModulLOGISTYKAPROHAP.Condition())
            {
                result.Add(Module.LogistykaProHAP);
            }
            if (param.ModulLOGISTYKAPROSRW.Condition())
            {
                result.Add(Module.LogistykaProSRW);
            }
            if (param.ModulRETAILBASIC.Condition())
            {
                result.Add(Module.RetailBasic);
            }
            if (param.ModulRETAILPRO.Condition())
            {
                result.Add(Module.RetailPro);
            }
            if (param.ModulRETAILPROHAP.Condition())
            {
                result.Add(Module.RetailProHAP);
            }
            if (param.ModulRETAILPROSRW.Condition())
            {
                result.Add(Module.RetailProSRW);
            }
            if (param.ModulHRBASIC.Condition())
            {
                result.Add(Module.HRBasic);
            }
            if (param.ModulHRPRO.Condition())
            {
                result.Add(Module.HRPro);
            }
            if (param.ModulHRPROPKP.Condition())
            {
                result.Add(Module.HRProPKP);
            }
            if (param.ModulDODATKOWY_CRM.Condition())
            {
                result.Add(Module.DodatkowyCRM);
            }
            if (param.ModulDODATKOWY_FA.Condition())
            {
                result.Add(Module.DodatkowyFA);
            }
            if (param.ModulDODATKOWY_KH.Condition())
            {
                result.Add(Module.DodatkowyKH);
            }
            if (param.ModulDODATKOWY_OBD.Condition())
            {
                result.Add(Module.DodatkowyOBD);
            }
            if (param.ModulDODATKOWY_OW.Condition())
            {
                result.Add(Module.DodatkowyOW);
            }

            return result;
        }


        public void Clear()
        {
            modules.Clear();
        }

        public int Count
        {
            // Repeated modules count as separate entries.
            get { return modules.Count; }
        }

        public IEnumerator<Module> GetEnumerator()
        {
            // Enumerates the live list, so adding or removing modules inside a foreach over this
            // collection throws InvalidOperationException.
            return modules.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return modules.GetEnumerator();
        }

        public static IEnumerable<Module> GetModules()
        {
            // Every defined member except None, in ascending numeric order; Except also drops any
            // repeated values.
            return Enum.GetValues(typeof(Module)).Cast<Module>().Except(new[] { Module.None });
        }

        /// <summary>
        /// Stworzenie nowej kolekcji modułów dostępnych dla danego typu licencji spośród modułów aktualnej kolekcji.
        /// </summary>
        public ModuleCollection GetLicensePlanModules(LicensePlan licensePlan)
        {
            switch (licensePlan)
            {
                case LicensePlan.Perpetual:
                {
                    return GetPerpetualLicensingModules();
                }
                case LicensePlan.Subscription:
                {
                    return GetSubscriptionLicensingModules();
                }
                // Any plan other than Perpetual or Subscription throws NotImplementedException.
                default:
                    throw new NotImplementedException();
            }
        }

        public ModuleCollection GetSubscriptionLicensingModules()
        {
            // Intersect keeps this collection's order and drops repeats, so [A, A, B], where only
            // A is a subscription module, gives [A].
            return new ModuleCollection(modules.Intersect(ModuleExtensions.GetSubscriptionLicensingModules()));
        }
        
        public ModuleCollection GetPerpetualLicensingModules()
        {
            // Works like GetSubscriptionLicensingModules, but against the perpetual module list.
            return new ModuleCollection(modules.Intersect(ModuleExtensions.GetPerpetualLicensingModules()));
        }
    }
}
