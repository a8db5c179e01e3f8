/*
 * Holds a fixed, static description of each lookup type: which collection and key, display and
 * inactive columns it uses, which list view and procedure open it, an optional filter expression,
 * and a localized title. Values for one lookup type are stored positionally in an ArrayList, and
 * the position of each value is given by the matching entry in propertyNames. GetLookupValue turns
 * a property name into that index and then reads the slot from the list for the requested type.
 * The name lists returned to callers are copies, and the visible set is simply the ordered names
 * minus a tail of hidden ones. All tables are built once by static initializers and are only read
 * afterwards.
 */
namespace LookupConfig {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Linq;

	using Optima.Common;
	using Optima.Common.View;
	using Optima.Common.View.WinForms;
	using Optima.Common.View.WinForms.Lookups;
	using Optima.Common.View.WinForms.ViewResources;

	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Właściwości lookupów dla poszczególnych typów lookupa
	/// </summary>
	[Localizable(false)]
	internal class LookupRegistry
	{
		/// <summary>
		/// Liczba końcowych właściwości pomijanych w nazwach widocznych
		/// </summary>
		private static int hiddenPropertyCount = 2;

		/// <summary>
		/// Sekwencja nazw poszczególnych właściwości
		/// </summary>
		private static List<string> propertyNames = new List<string>() { "CollectionClass", "KeyField", "KeyProperty", "DisplayField", "DisplayField2", "DisplayField3", "DisplayProperty", "ListViewId", "ProcedureId", "FilterExpression", "InactiveProperty", "InactiveField", "DescriptionProperty" };

		/// <summary>
		/// Słownik zdefiniowanych właściwości i dla poszczególnych typów lookupa
		/// </summary>
	    private static Dictionary<LookupType, ArrayList> lookupProperties = new Dictionary<LookupType, ArrayList>() {
            { LookupType.None, 
                
                new ArrayList { 
                    String.Empty, 
                    String.Empty, 
                    String.Empty, 
                    String.Empty,
                    String.Empty, 
                    String.Empty, 
                    String.Empty, 
                    ViewId.Unknown, 
                    ProcedureId.None,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    String.Empty
                }
            },
            { LookupType.Atrybut, 
                
                new ArrayList { 
                    "CDN.DefAtrybuty", 
                    "DeA_DeAId", 
                    "ID", 
                    "DeA_Kod",
                    "DeA_Nazwa", 
                    String.Empty, 
                    "Kod", 
                    ViewId.AtrybutList, 
                    ProcedureId.LookupatrybutId,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    "Nazwa"
                }
            },
            { LookupType.Bank, 
                
                new ArrayList { 
                    "CDN.Banki", 
                    "BNa_BNaId", 
                    "ID", 
                    "BNa_Akronim",
                    "BNa_Nazwa1", 
                    String.Empty, 
                    "Akronim", 
                    ViewId.Bank, 
                    ProcedureId.LookupbankId,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    "Nazwa1"
                }
            },
            { LookupType.DefinicjaDokumentu, 
                
                new ArrayList { 
                    "CDN.DefinicjeDokumentow", 
                    "DDf_DDfId", 
                    "ID", 
                    "DDf_Symbol",
                    "DDf_Nazwa", 
                    String.Empty, 
                    "Symbol", 
                    ViewId.DefinicjaDokumentu, 
                    ProcedureId.LookupdefinicjadokumentuId,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    String.Empty
                }
            },
			{ LookupType.Kategoria, 
                
                new ArrayList { 
                    "CDN.Kategorie", 
                    "Kat_KatId", 
                    "ID", 
                    "Kat_KodSzczegol",
                    "Kat_Opis", 
                    String.Empty, 
                    "Kod", 
                    ViewId.KategoriaList, 
                    ProcedureId.LookupKategoriaId,
                    String.Empty,
                    "Nieaktywny",
                    "Kat_Nieaktywny",
                    "Opis",
                }
            },
            { LookupType.Konto, 
                
                new ArrayList { 
                    "CDN.Konta", 
                    "Acc_AccId", 
                    "ID", 
                    "Acc_Numer",
                    String.Empty, 
                    String.Empty, 
                    "Numer", 
                    ViewId.KntKontoModule, 
                    ProcedureId.LookupkontaId,
                    String.Empty,
                    "NieAktywne",
                    "Acc_NieAktywne",
                    "Nazwa",
                }
            },
			{ LookupType.Kontrahent, 
                
                new ArrayList { 
                    "CDN.Kontrahenci", 
                    "Knt_KntId", 
                    "ID", 
                    "Knt_Kod",
                    "Knt_Nazwa1", 
                    "Knt_NipE", 
                    "Akronim", 
                    ViewId.Kontrahent, 
                    ProcedureId.LookupkontrahentId,
                    String.Empty,
                    "Nieaktywny",
                    "Knt_Nieaktywny",
                    "Nazwa1",
                }
            },
            { LookupType.Magazyn, 
                
                new ArrayList { 
                    "CDN.Magazyny", 
                    "Mag_MagId", 
                    "ID", 
                    "Mag_Symbol",
                    "Mag_Nazwa", 
                    "", 
                    "Symbol", 
                    ViewId.Magazyn, 
                    ProcedureId.LookupmagazynyId,
                    String.Empty,
                    "Nieaktywny",
                    "Mag_NieAktywny",
                    "Nazwa",
                }
            },
			{ LookupType.Miasto, 
                
                new ArrayList { 
                    "CDN.MiastaColl", 
                    "MST_MstId", 
                    "ID", 
                    "MST_Nazwa",
                    "", 
                    "", 
                    "Nazwa", 
                    ViewId.Miasto, 
                    ProcedureId.LookupmiastoId,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                }
            },
            { LookupType.Operator, 
                
                new ArrayList { 
                    "CDN.Operatorzy", 
                    "Ope_OpeId", 
                    "ID", 
                    "Ope_Kod",
                    "Ope_Nazwisko", 
                    String.Empty, 
                    "Kod", 
                    ViewId.OperatorList, 
                    ProcedureId.LookupoperatorId,
                    String.Empty,
                    "Nieaktywny",
                    "Ope_Nieaktywny",
                    "Nazwa1",
                }
            },
            { LookupType.Pracownik, 
                
                new ArrayList { 
                    "CDN.Pracownicy", 
                    "PRA_PraId", 
                    "PraId", 
                    "PRA_Kod",
                    String.Empty, 
                    String.Empty, 
                    "Kod", 
                    ViewId.Pracownik, 
                    ProcedureId.LookuppracownikId,
                    String.Empty,
                    "Archiwalny",
                    "PRI_Archiwalny",
                    "Nazwa1",
                }
            },
			{ LookupType.Towar, 
                
                new ArrayList { 
                    "CDN.Towary", 
                    "Twr_TwrId", 
                    "ID", 
                    "Twr_Kod",
                    "Twr_Nazwa", 
                    "Twr_EAN", 
                    "Kod", 
                    ViewId.TowarList, 
                    ProcedureId.LookuptowaryId,
                    String.Empty,
                    "Nieaktywny",
                    "Twr_NieAktywny",
                    "Nazwa",
                }
            },
            { LookupType.Urzad, 
                
                new ArrayList { 
                    "CDN.Urzedy", 
                    "Urz_UrzId", 
                    "ID", 
                    "Urz_Akronim",
                    "Urz_Nazwa1", 
                    String.Empty, 
                    "Akronim", 
                    ViewId.UrzadList, 
                    ProcedureId.LookupurzadId,
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    "Nazwa1",
                }
            },
			{ LookupType.Wydzial, 
                
                new ArrayList { 
                    "CDNPrac.Dzialy", 
                    "DZL_DzlId", 
                    "ID", 
                    "DZL_Nazwa",
                    "DZL_Nazwa", 
                    "DZL_AdresWezla", 
                    "NazwaDzlLok", 
                    ViewId.Wydzialy, 
                    ProcedureId.LookupwydzialyId,
                    String.Empty,
                    "Nieaktywny",
                    "DZL_Nieaktywny",
                    String.Empty,
                }
            }, 
			{ LookupType.GrupaTowarow, 
                
                new ArrayList { 
                    "CDN.TwrGrupy", 
                    "TwG_GIDNumer", 
                    "GIDNumer", 
                    "TwG_Kod",
                    String.Empty, 
                    String.Empty, 
                    "Kod", 
                    ViewId.GrupyTowarowList, 
                    ProcedureId.LookupgrupytowarowId,
                    "TwG_GIDTyp = -16",
                    String.Empty,
                    String.Empty,
                    "Nazwa",
                }
            },
			{ LookupType.GrupaKontrahentow, 
                
                new ArrayList { 
                    "CDN.CfgGrupy", 
                    "GRU_GruId", 
                    "ID", 
                    "GRU_Nazwa", 
                    String.Empty,
                    String.Empty,
                    "Nazwa", 
                    ViewId.GrupaKontrahentow, 
                    ProcedureId.LookupgrupakontrahentowId,
                    "Gru_Typ = 31",
                    String.Empty,
                    String.Empty,
                    String.Empty,
                }
            },
			{ LookupType.Zasob, 
                
                new ArrayList { 
                    "CDN.Towary", 
                    "Twr_TwrId", 
                    "ID", 
                    "Twr_Kod",
                    "Twr_Nazwa", 
                    "Twr_EAN", 
                    "Kod", 
                    ViewId.ZasobList, 
                    ProcedureId.LookupzasobId,
                    String.Empty,
                    "Nieaktywny",
                    "Twr_NieAktywny",
                    "Nazwa",
                }
            },
            { LookupType.Wspolnik, 
                
                new ArrayList { 
                    "CDN.Pracownicy", 
                    "PRA_PraId", 
                    "PraId", 
                    "PRA_Kod",
                    String.Empty, 
                    String.Empty, 
                    "Kod", 
                    ViewId.Pracownik, 
                    ProcedureId.LookuppracownikId,
                    String.Empty,
                    "Archiwalny",
                    "PRI_Archiwalny",
                    "Nazwa1",
                }
            },
			{ LookupType.Centrum, 
                
                new ArrayList { 
                    "CDNPrac.Centra", 
                    "CNT_CntId", 
                    "ID", 
                    "CNT_Nazwa",
                    "CNT_Nazwa", 
                    "CNT_AdresWezla", 
                    String.Empty, 
                    ViewId.Centrum, 
                    ProcedureId.LookupwydzialyId,
                    String.Empty,
                    "Nieaktywny",
                    "CNT_Nieaktywny",
                    String.Empty,
                }
            },
		};
		/// <summary>
		/// Słownik tekstów dla kodu lookupa
		/// </summary>
		private static Dictionary<LookupType, string> lookupTitles = new Dictionary<LookupType, string>() {
			{ LookupType.None, String.Empty },
            { LookupType.Atrybut, OpLookupResources.Attribute },
            { LookupType.Bank, OpLookupResources.Bank },
			{ LookupType.DefinicjaDokumentu, OpLookupResources.Document },
			{ LookupType.Kategoria, OpLookupResources.Category },
            { LookupType.Konto, OpLookupResources.Account },
			{ LookupType.Kontrahent, OpLookupResources.Contractor },
			{ LookupType.Magazyn, OpLookupResources.Storehouse },
			{ LookupType.Miasto, OpLookupResources.City },
			{ LookupType.Operator, OpLookupResources.Operator },
			{ LookupType.Pracownik, OpLookupResources.Employee },
			{ LookupType.Towar, OpLookupResources.Article },
			{ LookupType.Urzad, OpLookupResources.Office },
			{ LookupType.Wydzial, OpLookupResources.Department },
			{ LookupType.GrupaTowarow, OpLookupResources.ArticleGroup },
			{ LookupType.GrupaKontrahentow, OpLookupResources.ContractorGroup },
			{ LookupType.Zasob, OpLookupResources.Article },
			{ LookupType.Wspolnik, OpLookupResources.Owner },
			{ LookupType.Centrum, OpLookupResources.Center },
		};

		#region Methods

		/// <summary>Wyszczególnienie widocznych właściwości lookupa</summary>
        internal static string[] GetVisiblePropertyNames() {
            // Drops the last hiddenPropertyCount names from the ordered list, so with 13 names and
            // a count of 2 the result holds the first 11, CollectionClass through
            // InactiveProperty, and leaves out InactiveField and DescriptionProperty. Hiding works
            // only by position, so a name appended after DescriptionProperty would be hidden as
            // well unless the count changes, and a new visible name has to be inserted before the
            // hidden tail. ToArray builds a new array on every call, so callers may modify it
            // without touching the registry.
            return propertyNames.Take(propertyNames.Count - hiddenPropertyCount).ToArray();
        }
		/// <summary>
		/// Returns the same 11 names as GetVisiblePropertyNames, computed by the same expression,
		/// so visible columns and visible properties only stay in step while both methods keep this
		/// expression.
		/// </summary>
		internal static string[] GetVisibleColumnNames() {
            return propertyNames.Take(propertyNames.Count - hiddenPropertyCount).ToArray();
        }

		/// <summary>
		/// Returns all 13 names, the hidden ones included, in the order that also fixes the
		/// position of each value in the per-type lists.
		/// </summary>
		internal static string[] GetAllPropertyNames() {
			// ToArray copies the list, so a caller cannot reorder or extend the shared static name
			// sequence through the returned array.
			return propertyNames.ToArray();
		}

		/// <summary>
		/// Resolves a property name to its position in propertyNames and reads the value at that
		/// position from the list registered for the given lookup type. Depending on the name, the
		/// result is a string or the ViewId or ProcedureId member stored there, so the caller has
		/// to cast it. For example, LookupType.Bank with "DisplayField" gives index 3 and returns
		/// "BNa_Akronim", while "ListViewId" gives index 7 and returns ViewId.Bank.
		/// </summary>
		internal static object GetLookupValue(LookupType lookupType, string propertyName) {
			// The match is exact and case-sensitive, so "displayfield" is not found. A null name
			// also yields -1, because the list holds no null entry.
			int index = propertyNames.IndexOf(propertyName);

			// Hidden names such as InactiveField and DescriptionProperty also pass this check,
			// since the search covers the whole name list and not only the visible part.
			if (index >= 0) {
				// Each list is read by position, so every list must keep its values in exactly the
				// order of propertyNames, and a new property needs a value added at the same slot
				// in each list. A type with no entry in lookupProperties makes the dictionary
				// indexer throw KeyNotFoundException instead of the ArgumentException below.
				return lookupProperties[lookupType][index];
			}
			else {
				// A name that is not in propertyNames raises an exception instead of returning
				// null, and the message carries the requested name so the failing lookup can be
				// traced.
				throw new ArgumentException("Lookup have not property name: " + propertyName);
			}
		}
		/// <summary>Tytuł danego lookup'a</summary>
		internal static string GetLookupTitle(LookupType lookupType) {
			// The titles are OpLookupResources values read once, when the static dictionary is
			// initialized. LookupType.None maps to an empty string, Zasob shares the Article title
			// with Towar, and a type with no entry makes the indexer throw KeyNotFoundException.
			return lookupTitles[lookupType];
		}

		#endregion
	}
}
