/*
 * Maps module flags stored on an operator object to a ModuleCollection and back. LoadModules reads
 * all 45 flags into a new collection. SaveModules writes a caller's collection into one of two
 * flag groups chosen by the license plan, and rewrites the other group from a snapshot taken at
 * the start of the call. The license group runs from KasaBank to BiuroRachunkowe and the operator
 * group from Podstawowy to DodatkowyST. SaveStatus is the single write path for both groups.
 */
using System;
using CDNHeal;
using Optima.Base.Abstractions.License;
using Optima.Common.Helpers;

namespace Optima.Common
{
    /// <summary>
    /// Keeps no module state of its own: each call reads or writes the operator's flags directly,
    /// so two loads can differ if the operator changed in between.
    /// </summary>
    public class ModuleManager
    {
        /// <summary>
        /// Source and target of every flag; each module maps to one int property, read in
        /// LoadModules and written by one of the two save methods.
        /// </summary>
        private readonly IOperator _operator;
        /// <summary>
        /// Decides in SaveModules which flag group takes the caller's collection: Variant_1 picks
        /// the license group, Variant_2 the operator group, and any other value neither.
        /// </summary>
        private readonly LicensePlan _licensePlan;

        /// <summary>
        /// Both arguments are stored as given, without checks.
        /// </summary>
        public ModuleManager(IOperator @operator, LicensePlan licensePlan)
        {
            this._operator = @operator;
            this._licensePlan = licensePlan;
        }

        /// <summary>
        /// Builds a new collection on every call; the first 18 calls read the group that
        /// SaveLicenseModules writes, and the remaining 27 read the group that SaveOperatorModules
        /// writes.
        /// </summary>
        public ModuleCollection LoadModules()
        {
            var collection = new ModuleCollection();

            // AddIf receives the module together with Condition() of its flag, so membership
            // follows that flag's current value; a module added here without a matching SaveStatus
            // line would be loaded but never saved.
            collection.AddIf(Module.KasaBank, _operator.ModulKB.Condition());
            collection.AddIf(Module.KasaBankPlus, _operator.ModulKBP.Condition());
            collection.AddIf(Module.Faktury, _operator.ModulFA.Condition());
            collection.AddIf(Module.Handel, _operator.ModulMAG.Condition());
            collection.AddIf(Module.HandelPlus, _operator.ModulHAP.Condition());
            collection.AddIf(Module.Detal, _operator.ModulDET.Condition());
            collection.AddIf(Module.CRM, _operator.ModulCRM.Condition());
            collection.AddIf(Module.CRMPlus, _operator.ModulCRMP.Condition());
            collection.AddIf(Module.Serwis, _operator.ModulSRW.Condition());
            collection.AddIf(Module.ObiegDokumentow, _operator.ModulOBD.Condition());
            collection.AddIf(Module.KsiegaPodatkowa, _operator.ModulKP.Condition());
            collection.AddIf(Module.SrodkiTrwale, _operator.ModulST.Condition());
            collection.AddIf(Module.KsiegaHandlowa, _operator.ModulKH.Condition());
            collection.AddIf(Module.KsiegaHandlowaPlus, _operator.ModulKHP.Condition());
            // FenvoVex and FenvoVexPlus pair with ModulPK and ModulPKXL, and Handel pairs with
            // ModulMAG; the save methods use the same pairs, and both sides must change together
            // or a saved module would reload under a different entry.
            collection.AddIf(Module.FenvoVex, _operator.ModulPK.Condition());
            collection.AddIf(Module.FenvoVexPlus, _operator.ModulPKXL.Condition());
            collection.AddIf(Module.Analizy, _operator.ModulANL.Condition());
            collection.AddIf(Module.BiuroRachunkowe, _operator.ModulBIU.Condition());
            // Start of the operator group; these flags are written only by SaveOperatorModules.
            collection.AddIf(Module.Podstawowy, _operator.ModulPodstawowy.Condition());
            collection.AddIf(Module.PodstawowyFA, _operator.ModulPodstawowyFA.Condition());
            collection.AddIf(Module.PodstawowyKP, _operator.ModulPodstawowyKP.Condition());
            collection.AddIf(Module.PodstawowyPK, _operator.ModulPodstawowyPK.Condition());
            collection.AddIf(Module.FinanseBasic, _operator.ModulFinanseBasic.Condition());
            collection.AddIf(Module.FinanseBasicFA, _operator.ModulFinanseBasicFA.Condition());
            collection.AddIf(Module.FinanseBasicKP, _operator.ModulFinanseBasicKP.Condition());
            collection.AddIf(Module.FinansePro, _operator.ModulFinansePro.Condition());
            collection.AddIf(Module.FinanseProKHP, _operator.ModulFinanseProKHP.Condition());
            collection.AddIf(Module.FinanseProST, _operator.ModulFinanseProST.Condition());
            collection.AddIf(Module.LogistykaBasic, _operator.ModulLogistykaBasic.Condition());
            collection.AddIf(Module.LogistykaPro, _operator.ModulLogistykaPro.Condition());
            collection.AddIf(Module.LogistykaProHAP, _operator.ModulLogistykaProHAP.Condition());
            collection.AddIf(Module.LogistykaProSRW, _operator.ModulLogistykaProSRW.Condition());
            collection.AddIf(Module.RetailBasic, _operator.ModulRetailBasic.Condition());
            collection.AddIf(Module.RetailPro, _operator.ModulRetailPro.Condition());
            collection.AddIf(Module.RetailProHAP, _operator.ModulRetailProHAP.Condition());
            collection.AddIf(Module.RetailProSRW, _operator.ModulRetailProSRW.Condition());
            collection.AddIf(Module.HRBasic, _operator.ModulHRBasic.Condition());
            collection.AddIf(Module.HRPro, _operator.ModulHRPro.Condition());
            collection.AddIf(Module.HRProPKP, _operator.ModulHRProPKP.Condition());
            collection.AddIf(Module.DodatkowyFA, _operator.ModulDodatkowyFA.Condition());
            collection.AddIf(Module.DodatkowyOBD, _operator.ModulDodatkowyOBD.Condition());
            collection.AddIf(Module.DodatkowyCRM, _operator.ModulDodatkowyCRM.Condition());
            collection.AddIf(Module.DodatkowyKH, _operator.ModulDodatkowyKH.Condition());
            collection.AddIf(Module.DodatkowyOW, _operator.ModulDodatkowyOW.Condition());
            collection.AddIf(Module.DodatkowyST, _operator.ModulDodatkowyST.Condition());

            // Never null; if no flag passes its condition the collection is empty.
            return collection;
        }

        /// <summary>
        /// Writes all 45 flags on every call, but at most one group takes its values from
        /// collection, and the other is rewritten from the snapshot. Example: with Variant_2 and a
        /// collection holding only FinansePro, ModulFinansePro becomes 1, the other 26 operator
        /// flags become 0, and the 18 license flags are written from the snapshot.
        /// </summary>
        public void SaveModules(ModuleCollection collection)
        {
            // Snapshot taken before any write in this call; it supplies the values for whichever
            // group the plan does not let the caller change.
            var current = LoadModules();
            // For a plan other than Variant_1 or Variant_2, this call and the next both receive
            // the snapshot, so the caller's collection has no effect.
            SaveLicenseModules(_licensePlan == LicensePlan.Variant_1 ? collection : current);
            SaveOperatorModules(_licensePlan == LicensePlan.Variant_2 ? collection : current);
        }

        /// <summary>
        /// Writes only the 18 license-group flags; a module of this group that is absent from the
        /// collection is set to 0, so saving clears flags as well as sets them.
        /// </summary>
        private void SaveLicenseModules(ModuleCollection collection)
        {
            this.SaveStatus(collection, Module.KasaBank, value => _operator.ModulKB = value);
            this.SaveStatus(collection, Module.KasaBankPlus, value => _operator.ModulKBP = value);
            this.SaveStatus(collection, Module.Faktury, value => _operator.ModulFA = value);
            this.SaveStatus(collection, Module.Handel, value => _operator.ModulMAG = value);
            this.SaveStatus(collection, Module.HandelPlus, value => _operator.ModulHAP = value);
            this.SaveStatus(collection, Module.Detal, value => _operator.ModulDET = value);
            this.SaveStatus(collection, Module.CRM, value => _operator.ModulCRM = value);
            this.SaveStatus(collection, Module.CRMPlus, value => _operator.ModulCRMP = value);
            this.SaveStatus(collection, Module.Serwis, value => _operator.ModulSRW = value);
            this.SaveStatus(collection, Module.ObiegDokumentow, value => _operator.ModulOBD = value);
            this.SaveStatus(collection, Module.KsiegaPodatkowa, value => _operator.ModulKP = value);
            this.SaveStatus(collection, Module.SrodkiTrwale, value => _operator.ModulST = value);
            this.SaveStatus(collection, Module.KsiegaHandlowa, value => _operator.ModulKH = value);
            this.SaveStatus(collection, Module.KsiegaHandlowaPlus, value => _operator.ModulKHP = value);
            this.SaveStatus(collection, Module.FenvoVex, value => _operator.ModulPK = value);
            this.SaveStatus(collection, Module.FenvoVexPlus, value => _operator.ModulPKXL = value);
            this.SaveStatus(collection, Module.Analizy, value => _operator.ModulANL = value);
            this.SaveStatus(collection, Module.BiuroRachunkowe, value => _operator.ModulBIU = value);
        }

        /// <summary>
        /// Counterpart of SaveLicenseModules for the 27 operator-group flags, with the same
        /// clearing rule for absent modules.
        /// </summary>
        private void SaveOperatorModules(ModuleCollection collection)
        {
            this.SaveStatus(collection, Module.Podstawowy, value => _operator.ModulPodstawowy = value);
            this.SaveStatus(collection, Module.PodstawowyFA, value => _operator.ModulPodstawowyFA = value);
            this.SaveStatus(collection, Module.PodstawowyKP, value => _operator.ModulPodstawowyKP = value);
            this.SaveStatus(collection, Module.PodstawowyPK, value => _operator.ModulPodstawowyPK = value);
            this.SaveStatus(collection, Module.FinanseBasic, value => _operator.ModulFinanseBasic = value);
            this.SaveStatus(collection, Module.FinanseBasicFA, value => _operator.ModulFinanseBasicFA = value);
            this.SaveStatus(collection, Module.FinanseBasicKP, value => _operator.ModulFinanseBasicKP = value);
            this.SaveStatus(collection, Module.FinansePro, value => _operator.ModulFinansePro = value);
            this.SaveStatus(collection, Module.FinanseProKHP, value => _operator.ModulFinanseProKHP = value);
            this.SaveStatus(collection, Module.FinanseProST, value => _operator.ModulFinanseProST = value);
            this.SaveStatus(collection, Module.LogistykaBasic, value => _operator.ModulLogistykaBasic = value);
            this.SaveStatus(collection, Module.LogistykaPro, value => _operator.ModulLogistykaPro = value);
            this.SaveStatus(collection, Module.LogistykaProHAP, value => _operator.ModulLogistykaProHAP = value);
            this.SaveStatus(collection, Module.LogistykaProSRW, value => _operator.ModulLogistykaProSRW = value);
            this.SaveStatus(collection, Module.RetailBasic, value => _operator.ModulRetailBasic = value);
            this.SaveStatus(collection, Module.RetailPro, value => _operator.ModulRetailPro = value);
            this.SaveStatus(collection, Module.RetailProHAP, value => _operator.ModulRetailProHAP = value);
            this.SaveStatus(collection, Module.RetailProSRW, value => _operator.ModulRetailProSRW = value);
            this.SaveStatus(collection, Module.HRBasic, value => _operator.ModulHRBasic = value);
            this.SaveStatus(collection, Module.HRPro, value => _operator.ModulHRPro = value);
            this.SaveStatus(collection, Module.HRProPKP, value => _operator.ModulHRProPKP = value);
            this.SaveStatus(collection, Module.DodatkowyFA, value => _operator.ModulDodatkowyFA = value);
            this.SaveStatus(collection, Module.DodatkowyOBD, value => _operator.ModulDodatkowyOBD = value);
            this.SaveStatus(collection, Module.DodatkowyCRM, value => _operator.ModulDodatkowyCRM = value);
            this.SaveStatus(collection, Module.DodatkowyKH, value => _operator.ModulDodatkowyKH = value);
            this.SaveStatus(collection, Module.DodatkowyOW, value => _operator.ModulDodatkowyOW = value);
            this.SaveStatus(collection, Module.DodatkowyST, value => _operator.ModulDodatkowyST = value);
        }

        /// <summary>
        /// Turns the collection's answer for one module into the int the operator stores and passes
        /// it to the setter lambda.
        /// </summary>
        private void SaveStatus(ModuleCollection collection, Module module, Action<int> action)
        {
            // Convert.ToInt32 on a bool gives 1 for true and 0 for false, so every flag written
            // here ends up 0 or 1.
            action(Convert.ToInt32(collection.ContainsExaclty(module)));
        }
    }
}
