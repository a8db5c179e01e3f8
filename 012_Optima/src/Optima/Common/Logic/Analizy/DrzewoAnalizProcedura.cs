/*
 * Builds one procedure node of the analysis tree with its child context nodes. Each constructor
 * sets the flags first and then calls LoadContexts, which reads them. In analysis panel mode,
 * contexts are filtered by license checks and by the RodzajKsiegowosci setting. The second
 * constructor also joins the short names of the logged-in modules. If that joined text is exactly
 * the short name of the analysis module, the license filters are switched off. Connections are
 * loaded later through the PodlaczeniaAnaliz setter, and Clear cascades to every context.
 */
using System.Collections.Generic;
using CDNBase;
using Optima.Common.Licensing;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Analizy
{
	/// <summary>
	/// Procedura dostępna w drzewie analiz.
	/// </summary>
	public class DrzewoAnalizProcedura
	{
		private readonly Common.ProcedureId procID;
		private readonly string nazwa;
		private readonly bool panelAnaliz;
		private readonly bool pokazujWszystkieModulyPaneluAnaliz;
		private readonly bool licencjaModuluAnaliz;
		private readonly IList<DrzewoAnalizKontekst> konteksty;
		private IList<PodlaczenieAnalizy> podlaczeniaAnaliz;
		private bool podlaczeniaZaladowane;

		/// <summary>
		/// Konstruktor procedury analiz.
		/// </summary>
		/// <param name="procID">ID procedury.</param>
		public DrzewoAnalizProcedura(Common.ProcedureId procID)
		{
			konteksty = new List<DrzewoAnalizKontekst>();
			podlaczeniaAnaliz = new List<PodlaczenieAnalizy>();
			this.procID = procID;
			AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(OptimaContext.Instance);
			nazwa = analizyWydrukiService.PobierzNazweProcedury((int)this.procID);
			// Without panel mode, LoadContexts skips the switch, so every context of the procedure
			// becomes a node.
			panelAnaliz = false;
			pokazujWszystkieModulyPaneluAnaliz = false;
			// Must run after procID is set, because LoadContexts looks the procedure up by it.
			LoadContexts();
			podlaczeniaZaladowane = false;
		}

		/// <summary>
		/// Konstruktor procedury analiz.
		/// </summary>
		/// <param name="procID">ID procedury.</param>
		/// <param name="panelAnaliz">Panel analiz.</param>
		/// <param name="pokazujWszystkieModulyPaneluAnaliz">Jeśli "panelAnaliz" jako true: true - pokazuje wszystkie moduły,
		/// false - pokazuje tylko moduł analiz.</param>
		public DrzewoAnalizProcedura(Common.ProcedureId procID, bool panelAnaliz, bool pokazujWszystkieModulyPaneluAnaliz)
		{
			konteksty = new List<DrzewoAnalizKontekst>();
			podlaczeniaAnaliz = new List<PodlaczenieAnalizy>();
			this.procID = procID;
			this.panelAnaliz = panelAnaliz;
			this.pokazujWszystkieModulyPaneluAnaliz = pokazujWszystkieModulyPaneluAnaliz;
			AnalizyWydrukiService analizyWydrukiService = new AnalizyWydrukiService(OptimaContext.Instance);
			nazwa = analizyWydrukiService.PobierzNazweProcedury((int)this.procID);
			licencjaModuluAnaliz = false;
			// podlaczeniaZaladowane is not assigned in this constructor and keeps the bool default
			// of false.
			if (panelAnaliz)
			{
				string modulePermissions = string.Empty;
				// Joins short names with commas; for example, modules Analizy and Faktury give
				// "ANL,FA". An unmapped module adds an empty name: first in the list, it leaves
				// the text empty, so the next name starts it without a comma.
				foreach (Module m in OptimaContext.Instance.LoginData.Modules.GetFullModuleCollection())
				{
					if (modulePermissions.Length > 0)
						modulePermissions += ","+GetPermissionModuleName(m.ToString());
					else
						modulePermissions = GetPermissionModuleName(m.ToString());
				}

				// Exact equality, so any second module with a mapped name, e.g. "ANL,FA", leaves
				// the flag false.
				if (modulePermissions == "ANL")// firma ma tylko licencję na moduły analiz
					licencjaModuluAnaliz = true;

				// Overrides the caller's argument, so LoadContexts ignores every license check
				// that depends on this flag.
				if (licencjaModuluAnaliz)// firma ma tylko licencję na moduły analiz
					this.pokazujWszystkieModulyPaneluAnaliz = true;

			}
			// Runs last because the switch in LoadContexts reads panelAnaliz and the possibly
			// overridden pokazujWszystkieModulyPaneluAnaliz.
			LoadContexts();
		}

		public Common.ProcedureId ProcID
		{
			get
			{
				return procID;
			}
		}

		public string Nazwa
		{
			get
			{
				return nazwa;
			}
		}

		public IList<DrzewoAnalizKontekst> Konteksty
		{
			get
			{
				return konteksty;
			}
		}

		public IList<PodlaczenieAnalizy> PodlaczeniaAnaliz
		{
			get
			{
				return podlaczeniaAnaliz;
			}
			set
			{
				podlaczeniaAnaliz = value;
				podlaczeniaZaladowane = true;
			}
		}

		public bool PodlaczeniaZaladowane
		{
			get
			{
				return podlaczeniaZaladowane;
			}
		}

		/// <summary>
		/// Usunięcie danych procedury i kontekstów.
		/// </summary>
		public void Clear()
		{
			foreach (DrzewoAnalizKontekst kontekst in konteksty)
			{
				kontekst.Clear();
			}
			// Resets only the flag: the procedure's own connection list keeps its items, while
			// each context empties its list.
			podlaczeniaZaladowane = false;
		}

		/// <summary>
		/// Ładuje listę kontekstów na podstawie specyfikacji procedur.
		/// W panelu analiz kontekst pojawia się tylko, gdy firma ma odpowiednią licencję.
		/// </summary>
		private void LoadContexts()
		{
			OptimaContext optimaContext = OptimaContext.Instance;
			LicenseManager licenseManager = optimaContext.LicenseManager;
			Common.ConfigAccess configAccess = optimaContext.ConfigAccess;
			// When no procedure info is found, the node keeps an empty context list.
			Common.ProcedureInfo procedure = optimaContext.ProcedureInfoManager.GetProcedure(procID);
			if (procedure != null)
			{
				for (int i = 0; i < procedure.Contexts.Length; i++)
				{
					if (panelAnaliz)
					{
						// A continue skips adding the context; ids with no case here, such as 10,
						// are always added.
						switch (procedure.Contexts[i].ContextId)
						{
							case 1:
								// For example, with show-all off and neither offer license,
								// context 1 is skipped.
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.KwitaOfertowanie) && !licenseManager.HasLicense(License.Ofertowanie))
									continue;
								break;
							case 2:
								// Contexts 2, 3 and 4 require RodzajKsiegowosci to read "2", "3"
								// and "1" respectively, even when show-all is on.
								if (configAccess.GetValue("RodzajKsiegowosci") != 2.ToString())
									continue;
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.BilansOtwarcia))
									continue;
								break;
							case 3:
								if (configAccess.GetValue("RodzajKsiegowosci") != 3.ToString())
									continue;
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.KsiegaPodatkowa) && !licenseManager.HasLicense(License.SumyBilansowe))
									continue;
								break;
							case 4:
								if (configAccess.GetValue("RodzajKsiegowosci") != 1.ToString())
									continue;
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.BilansOtwarcia))
									continue;
								break;
							case 5:
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.FakturySprzedazyAnalizy))
									continue;
								break;
							case 6:
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.FakturyZakupuAnalizy))
									continue;
								break;
							case 7:
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.KontrahenciAnalizy) && !licenseManager.HasLicense(License.FakturySaldaAnalizy))
									continue;
								break;
							case 8:
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.KasaBank) && !licenseManager.HasLicense(License.KasaBankPlacPlus))
									continue;
								// Context 8 is also skipped when the operator's BlokadaPlac is
								// nonzero, regardless of show-all.
								if (((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).BlokadaPlac != 0)
									continue;
								break;
							case 9:// Raporty CRM
								Licencja licencja = new Licencja(optimaContext);
								if (!pokazujWszystkieModulyPaneluAnaliz && !licencja.CrmLubCrmPlus)
									continue;
								break;
							case 11:
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.PlacePlus))
									continue;
								break;
							case 12:
								if (!pokazujWszystkieModulyPaneluAnaliz && !licenseManager.HasLicense(License.Place))
									continue;
								break;
						}
					}
					// Each new context queries its name through the service in its own
					// constructor.
					DrzewoAnalizKontekst kontekst = new DrzewoAnalizKontekst(procID, procedure.Contexts[i].ContextId);
					konteksty.Add(kontekst);
				}
			}
		}

		/// <summary>
		/// Skrócona nazwa modułu używana przy uprawnieniach aktualnego operatora.
		/// </summary>
		/// <param name="modulePermissions">Nazwa modułu w wyliczeniu Module</param>
		/// <returns>Skrócona nazwa modułu</returns>
		[System.ComponentModel.Localizable(false)]
		private string GetPermissionModuleName(string modulePermissions)
		{
			// Input is the enum name from Module.ToString(); unlisted names return an empty
			// string.
			switch (modulePermissions)
			{
				case "Analizy":
					return "ANL";
				case "BiuroRachunkowe":
					return "BR";
				case "CRM":
					return "CRM";
				case "Detal":
					return "DET";
				case "Faktury":
					return "FA";
				case "HandelPlus":
					return "HAP";
				case "KasaBank":
					return "KB";
				case "KasaBankPlus":
					return "KBP";
				case "KsiegaHandlowa":
					return "KH";
				case "KsiegaHandlowaPlus":
					return "KHP";
				case "KsiegaPodatkowa":
					return "KP";
				case "Handel":
					return "HA";
				case "ObiegDokumentow":
					return "OBD";
				case "FenvoVex":
					return "PL";
				case "FenvoVexPlus":
					return "DP";
				case "Serwis":
					return "SRW";
				case "SrodkiTrwale":
					return "ST";
				case "CRMPlus":
					return "CRMP";
				default:
					return "";
			}
		}
	}
}
