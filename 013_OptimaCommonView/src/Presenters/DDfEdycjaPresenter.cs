/*
 * Edits one document-definition record, whose numeration schema is a string of part tokens,
 * through a view, and guards its save. OnLoad loads the definition object into the dekretacja
 * field, builds the list of numeration parts the view may offer for the document class, and locks
 * the symbol and numeration when the record has children, is previewed or is already referenced by
 * documents. TrySave copies the schema from the view, checks the tokens each class requires, and
 * handles another active definition with the same symbol and class. It deactivates that one after
 * confirmation, saves this one, then moves configuration defaults and parent links from the old ID
 * to the new one. Every member that reads dekretacja needs LoadDefinition, reached through OnLoad,
 * to have run first.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Optima.Common.Enums;
using Optima.Common.View;
using Optima.Common.View.Definicje;
using Optima.Common.View.Enums;
using Optima.Common.View.Properties;
using CALREBEXBase;
using CALREBEXHeal;
using Optima.Common.Helpers;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using IAdoSession = CDNBase.IAdoSession;
using Slowniki_Resources = Priteno.Common.View.Properties.Slowniki.Resources;
#endregion

namespace Optima.Common.View.Presenters {
	/// <summary>
	/// Presenter over IDDfEdycjaView. The shared state is the loaded definition, the COM object
	/// name used to load it, and two memo fields for IsDefault and IsUsed.
	/// </summary>
	public class DDfEdycjaPresenter : ComEditPresenter<IDDfEdycjaView> {

		#region Fields

		/// <summary>
		/// The definition being edited, taken from the COM loader's current item. It stays null
		/// until LoadDefinition runs, and the members below dereference it without a null check.
		/// </summary>
		private IDefinicjaDokumentu dekretacja = null;
		/// <summary>
		/// COM object name passed both to CreateComLoader and to session.CreateObject when the
		/// other schema is deactivated. It starts as the company set, and SetDocumentDefinitionType
		/// can switch it to the configuration set.
		/// </summary>
		[Localizable(false)]
		private string objectName = "CALREBEX.DefinicjeDokumentow";

		#endregion Fields

		#region Constructors

		public DDfEdycjaPresenter(IDDfEdycjaView view)
			: base(view) {
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Sprawdza czy schemat numeracji zawiera znacznik rejestru, jeśli nie wyłącza
		/// kontrolkę odpowiedzialną za zapisanie z jaką serią operatora będzie zapisany dokument.
		/// </summary>
		public void CheckSeriaOperatora() {
			// Any Rejestr part in the view's numeration parts makes the operator-series control
			// editable.
			if (Array.Exists(View.NumerationParts, o => o == NumerationSchemaPart.Rejestr)) {
				View.SeriaOperatoraDisabled = false;
			}
			else if (View.KlasaDokumentu != OptimaType.ListaPlac) {
				// The stored operator series is cleared to 0 before the control is disabled, so a
				// value hidden by a disabled control is not saved. The view then refreshes to show
				// the zero.
				dekretacja.SeriaOperatora = 0;
				View.RefreshSeriaOperatora();
				View.SeriaOperatoraDisabled = true;
			}
		}

		/// <summary>
		/// Memo for IsDefault, null until its first call. Only IsDefault assigns it, so a later
		/// LoadDefinition does not clear it.
		/// </summary>
		private bool? cacheIsDefault;
		/// <summary>
		/// Memo for IsUsed. IsUsed overwrites it on every call that misses the cache.
		/// </summary>
		private bool? cacheIsUsed;
		/// <summary>
		/// The default-usage text captured when the definition was found to be a default. It stays
		/// empty while the memo is false.
		/// </summary>
		private string cacheIsDefaultType = string.Empty;

		/// <summary>
		/// Returns whether the definition is used as a default, and passes its usage text out
		/// through _typyUzycia. Example: a first call with CzyUzytaWDomyslnych = 1 and
		/// DomyslneUzycia = "X" stores true and "X". Later calls return true and "X" without
		/// reading the object again.
		/// </summary>
		public bool IsDefault(out string _typyUzycia) {
			_typyUzycia = string.Empty;
			// The memo is trusted unless the stored usage text equals this literal. In that case
			// every call reads the object again.
			if (cacheIsDefault.HasValue && cacheIsDefaultType != "zlecenie serwisowe") {
				if (cacheIsDefault == true) {
					_typyUzycia = cacheIsDefaultType;
				}

				return cacheIsDefault.Value;
			}

			// Only the value 1 counts as default. Any other number, including 2, gives false.
			cacheIsDefault = dekretacja.CzyUzytaWDomyslnych == 1;
			if (cacheIsDefault == true) {
				_typyUzycia = dekretacja.DomyslneUzycia;
				cacheIsDefaultType = _typyUzycia;
			}

			return cacheIsDefault.Value;
		}

		/// <summary>
		/// Returns whether the given definition has a nonzero CzyUzytaWDetalMobile flag. The memo
		/// answers only when the argument is the same reference as the loaded definition.
		/// </summary>
		public bool IsUsed(IDefinicjaDokumentu _definicjaDokumentu) {
			if (_definicjaDokumentu == dekretacja && cacheIsUsed.HasValue) {
				return cacheIsUsed.Value;
			}

			// Starting from false means an unsaved definition, whose ID is 0, always reports
			// unused.
			cacheIsUsed = false;

			// The ID test is made on the loaded definition, while the flag is read from the
			// argument.
			if (dekretacja.ID != 0) {
				cacheIsUsed = (_definicjaDokumentu.CzyUzytaWDetalMobile != 0);
			}

			return cacheIsUsed.Value;
		}

		/// <summary>
		/// Validates per document class and returns false at the first failed rule, showing one
		/// message each time. Only then does it run the active-schema conflict handling and the
		/// base save.
		/// </summary>
		protected override bool TrySave(bool requestClose) {
			// The schema is copied from the view first, so every Contains check below sees the
			// user's current edit and not the stored value.
			dekretacja.Numeracja = View.Schemat;
			
			// These token rules apply only while no PracTeczki row refers to this definition ID.
			// Once the schema is in use, it saves without them.
			if (View.KlasaDokumentu == OptimaType.Wplata) {
				// The query returns 1 when a referencing row exists and 0 otherwise, so 0 means
				// the schema is not in use yet.
				string sql = string.Format("IF EXISTS(SELECT * FROM CALREBEX.PracTeczki where PRT_DdfId = {0}) SELECT 1 ELSE SELECT 0", dekretacja.ID);
				if (DataContext.SqlUtils.GetSqlInt(sql, false) == 0) { 

					if (!dekretacja.Numeracja.Contains("akr_prac")) {
						Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeAkronimPracownika);
						return false;
					}
					if (!dekretacja.Numeracja.Contains("czesc_et")) {
						Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeCzescDokETeczki);
						return false;
					}
					// Unlike the two checks above, these tokens must be absent. A schema that
					// contains rok_obr or miesiac is rejected.
					if (dekretacja.Numeracja.Contains("rok_obr")) {
						Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeRokDokETeczki);
						return false;
					}
					if (dekretacja.Numeracja.Contains("miesiac")) {
						Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeMiesiacDokETeczki);
						return false;
					}
				}
			}
			// For this class, a RokObr part requires at least one accounting period to exist, and
			// the schema must always contain the rejestr token.
			if (View.KlasaDokumentu == OptimaType.IdentyfikatorKsiegowy) {

				// This check reads the view's part array, not the schema string. Because of the &&
				// short-circuit, the period query runs only when RokObr is selected.
				if (Enumerable.Contains(View.NumerationParts, NumerationSchemaPart.RokObr) && 
                DataContext.SqlUtils.GetSqlInt("IF EXISTS(SELECT * FROM CALREBEX.OkresyObrach) SELECT 1 ELSE SELECT 0", false) == 0) {
					Context.MessageShower.ShowMessage(OptimaMessageId.BrakOkresuObrachunkowego);
					return false;
				}

				if (!dekretacja.Numeracja.Contains("rejestr")) {
					Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeRejestr);
					return false;
				}
			}

			// This class needs the rejestr, symbol and rok_kal tokens, checked in that order, so
			// only the first missing one is reported.
			if (View.KlasaDokumentu == OptimaType.Sent) {
				if (!dekretacja.Numeracja.Contains("rejestr")) {
					Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeRejestr);
					return false;
				}

				if (!dekretacja.Numeracja.Contains("symbol")) {
					Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeSymbol);
					return false;
				}

				if (!dekretacja.Numeracja.Contains("rok_kal")) {
					Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeRokEwidencji);
					return false;
				}
			}

			if (View.KlasaDokumentu == OptimaType.DokumentDostawy) {
				if (!dekretacja.Numeracja.Contains("symbol")) {
					Context.MessageShower.ShowMessage(OptimaMessageId.UzupelnijDefinicjeSymbol);
					return false;
				}
			}

			// Conflict handling applies only to active definitions. An inactive one goes straight
			// to the base save.
			if (dekretacja.Nieaktywna == 0) {
				// ID of another active definition with the same symbol and class, or null when
				// there is none.
				int? oldId = IstniejeAktywnySchemat();

				if (oldId.HasValue) {
					OptimaType docType = (OptimaType)dekretacja.Klasa;

					// For this class no replacement is offered. The user is told the symbol is
					// taken, and the save stops.
					if (docType == OptimaType.Hurt) {
						Context.MessageShower.ShowMessage(MessageType.Information, string.Format(Slowniki_Resources.Istnieje_już_aktywny_schemat_o_symbolu, dekretacja.Symbol));
						return false;
					}

					// The answer chooses the path. Yes replaces the old schema, Cancel resets and
					// closes the view, and any other answer returns false with the form still
					// open.
					ViewResult result = Context.MessageShower.ShowMessage(OptimaMessageId.UstawUstawAktywnyTepmplate, dekretacja.Symbol);

					if (result == ViewResult.Yes) {
						int oldSchemaID = oldId.Value;

						bool nieaktywnySaved = false;

						// The old schema is loaded in its own session and committed as inactive
						// before this definition is saved. Blocking cases and COM failures return
						// before the current save is attempted.
						try {
							IAdoSession session = Context.OptimaAccess.CreateSession();
							IDefinicjaDokumentu oldSchema = session.CreateObject(objectName, string.Format("DDf_DDfID = {0}", oldSchemaID)) as IDefinicjaDokumentu;

							// An old schema used in mobile retail cannot be deactivated, so the
							// whole save is refused.
							if (oldSchema.CzyUzytaWDetalMobile != 0) {
								Context.MessageShower.ShowMessage(OptimaMessageId.NieMoznaUstawicSchematuJakoNieaktywnyWDetalMobile);
								return false;
							}

							// An old schema used as a default needs explicit confirmation. Any
							// answer other than Yes aborts before anything is written.
							if (oldSchema.CzyUzytaWDomyslnych != 0) {
								if (Context.MessageShower.ShowMessage(OptimaMessageId.NieMoznaUstawicNieaktywnegoSchematuJakoDomyslny) != ViewResult.Yes) {
									return false;
								}
							}

							oldSchema.UstawNieaktywnaBezSprawdzaniaDomyslnych();

							session.Save();

							// Marks that the old row was committed as inactive, so the catch below
							// knows there is a change to undo.
							nieaktywnySaved = true;
						}
						catch (System.Runtime.InteropServices.COMException ex) {
							Context.MessageShower.ShowMessage(ex);
							return false;
						}

						bool result1 = false;

						// Any exception from the base save starts the compensation below. A false
						// return does not, and in that case the old schema stays inactive.
						try {
							result1 = base.TrySave(requestClose);
						}
						catch (Exception) {
							if (nieaktywnySaved) {
								// A fresh session reloads the old schema by ID and sets it active
								// again. The bare throw then rethrows the original exception with
								// its stack.
								IAdoSession session = Context.OptimaAccess.CreateSession();
								IDefinicjaDokumentu oldSchema1 = session.CreateObject(objectName, string.Format("DDf_DDfID = {0}", oldSchemaID)) as IDefinicjaDokumentu;
								oldSchema1.Nieaktywna = 0;

								session.Save();
							}

							throw;
						}

						// After a successful save, references are moved to the new ID. For
						// example, with old ID 12 and new ID 57, a configuration default holding
						// 12 becomes 57.
						if (result1) {
							ZamienDomyslneNadanePrzezKonfiguracje(docType, oldId.Value, dekretacja.ID);
						}

						return result1;
					}
					else if (result == ViewResult.Cancel) {
						View.Reset();
						View.Close();
					}

					return false;
				}
				else {
					// No same-class conflict exists here. Any other active definition with this
					// symbol, counted without a class filter, blocks the save after the message.
					if (PomocnikTylkoJeden()) {
						Context.MessageShower.ShowMessage(OptimaMessageId.CzyNapewnoUstawic, dekretacja.Symbol);
						return false;
					}
				}
			}

			// Reached when every rule passed and no conflict applied, including every inactive
			// definition.
			return base.TrySave(requestClose);
		}

		/// <summary>
		/// Prepares the form. It loads the definition and the part list, locks fields by state and
		/// usage, sets class-specific visibility, and finally syncs the operator-series control.
		/// </summary>
		protected override void OnLoad() {
			base.OnLoad();
   
			// For Wplata, LoadDataSources reads dekretacja.Numeracja in Change mode, so the
			// definition must load first. No other class reads dekretacja there, so the order can
			// be reversed for them.
			if (View.KlasaDokumentu == OptimaType.Wplata) {
				LoadDefinition();
				LoadDataSources();
			}
			else {
				LoadDataSources();
				LoadDefinition();
			}

            // A definition with children, a forced lock or preview mode cannot have its symbol or
            // numeration parts changed.
            if (dekretacja.CzyMaDzieci == 1 || View.ForceDisableEditing || View.EditMode == EditMode.Preview)
            {
                View.SymbolDisabled = true;
                View.NumerationPartsDisabled = true;
            }

			if (View.EditMode == EditMode.Preview) {
				View.DisableEditing();
			}

			// The operator series is hidden for these classes. CheckSeriaOperatora may still clear
			// and disable the control afterwards.
			if (View.KlasaDokumentu.In(OptimaType.DefinicjaKH, OptimaType.DefinicjaKH, OptimaType.KSeF_FakturaKorygujaca, OptimaType.Deklaracja, OptimaType.Hurt, OptimaType.ListaPlac, OptimaType.Korekta, OptimaType.RoznicaKursowa, OptimaType.RoznicaKursowaMW, OptimaType.WiadomoscPrzeznaczona, OptimaType.WiadomoscOtrzymana, OptimaType.WatekEMail, OptimaType.IdentyfikatorKsiegowy, OptimaType.KH_RoznicaKursowa, OptimaType.KH_Kompensaty)) {
				View.SeriaOperatoraVisible = false;
			}

			// Only payroll lists show the list-kind selector, and its items are filled here.
			if (View.KlasaDokumentu == OptimaType.ListaPlac) {
				View.RodzajListyPlacVisible = true;
				SetRodzajListyPlac();
			}

			// In Change mode, a schema already referenced by documents of its class has its symbol
			// and parts locked, because those documents were numbered with it.
			if (View.EditMode == EditMode.Change) {
				string sql;
				// Service orders are checked in two tables. The second query runs only when the
				// first finds no reference.
				if(View.KlasaDokumentu == OptimaType.ZlecenieSerwisowe) {
					sql = String.Format("IF EXISTS(SELECT * FROM CALREBEX.SrSZlecenia WHERE SrZ_DDfId = {0}) SELECT 1 ELSE SELECT 0", dekretacja.ID);
					if(DataContext.SqlUtils.GetSqlInt(sql, false) == 1) {
						View.SymbolDisabled = true;
						View.NumerationPartsDisabled = true;
					}
					else {
						sql = String.Format("IF EXISTS(SELECT * FROM CALREBEX.SrsCyklNag WHERE SrW_DDfId = {0}) SELECT 1 ELSE SELECT 0", dekretacja.ID);
						if(DataContext.SqlUtils.GetSqlInt(sql, false) == 1) {
							View.SymbolDisabled = true;
							View.NumerationPartsDisabled = true;
						}
					}
				}
				else if(View.KlasaDokumentu == OptimaType.IdentyfikatorKsiegowy) {
					sql = String.Format("IF EXISTS(SELECT * FROM CALREBEX.VatNag WHERE VaN_IdentKsiegDDfID = {0}) SELECT 1 ELSE SELECT 0", dekretacja.ID);
					if(DataContext.SqlUtils.GetSqlInt(sql, false) == 1) {
						View.SymbolDisabled = true;
						View.NumerationPartsDisabled = true;
					}
					else {
						sql = String.Format("IF EXISTS(SELECT * FROM CALREBEX.DekretyNag WHERE DeN_IdentKsiegDDfID = {0}) SELECT 1 ELSE SELECT 0", dekretacja.ID);
						if (DataContext.SqlUtils.GetSqlInt(sql, false) == 1) {
							View.SymbolDisabled = true;
							View.NumerationPartsDisabled = true;
						}
					}
				}

				//sprawdzamy, czy istnieje dokument, w którym używany jest schemat
				if(View.KlasaDokumentu == OptimaType.Wplata) {
					sql = string.Format("IF EXISTS(SELECT * FROM CALREBEX.PracTeczki WHERE PRT_DDfId = {0}) SELECT 1 ELSE SELECT 0", dekretacja.ID);
					if (DataContext.SqlUtils.GetSqlInt(sql, false) == 1) {
						View.SymbolDisabled = true;
						View.NumerationPartsDisabled = true;
					}
				}
			}

			// Runs last because it needs both the loaded definition and the part array the view
			// now holds.
			CheckSeriaOperatora();
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Returns the ID of another active definition with the same symbol and class, or null when
		/// there is none. When several match, the first row returned by the scalar query is used.
		/// </summary>
		private int? IstniejeAktywnySchemat() {
			string symbol = dekretacja.Symbol;
			object result;

			// The connection, company or configuration, follows View.DocumentDefinitionType, not
			// objectName. The using blocks dispose the command and the connection on every path.
			using (OpDbConnection connection = View.DocumentDefinitionType == DocumentDefinitionType.Firm ? DataContext.CreateCompanyConnection() : DataContext.CreateConfigConnection()) {
				using (OpDbCommand command = connection.CreateCommand()) {
					command.CommandText =
					DataContext.Query.Select("DDf_DDfID").
						From("CALREBEX.DokDefinicje").
						Where(
							DataContext.Where.Equals("DDf_Symbol", symbol).
							And.Equals("DDf_Nieaktywna", 0).
							And.Equals("DDf_Klasa", dekretacja.Klasa).
							And.NotEquals("DDf_DDfID", dekretacja.ID)
						).ToString();

					result = command.ExecuteScalar();
					// ExecuteScalar yields null or DBNull when no row matches, and both map to a
					// null result. Otherwise the value is converted to int.
					return result.IsNullOrDBNull() ? default(int?) : Convert.ToInt32(result);
				}
			}
		}

		/// <summary>
		/// Reports whether any other active definition uses this symbol, whatever its class.
		/// </summary>
		private bool PomocnikTylkoJeden() {
			string symbol = dekretacja.Symbol;

			using (OpDbConnection connection = View.DocumentDefinitionType == DocumentDefinitionType.Firm ? DataContext.CreateCompanyConnection() : DataContext.CreateConfigConnection()) {
				using (OpDbCommand command = connection.CreateCommand()) {
					command.CommandText =
					DataContext.Query.Select("COUNT(*)").
						From("CALREBEX.DokDefinicje").
						Where(
							DataContext.Where.Equals("DDf_Symbol", symbol).
							And.Equals("DDf_Nieaktywna", 0).
							And.NotEquals("DDf_DDfID", dekretacja.ID)
						).ToString();

					object result = command.ExecuteScalar();

					// COUNT(*) always returns a number, so the conversion gets a value. Any count
					// above 0 gives true.
					return Convert.ToInt32(result) > 0;
				}
			}
		}

		/// <summary>
		/// Rewrites every configuration default tied to docType that holds the old definition ID so
		/// it holds the new one. Keys holding any other value are left alone, and then parent links
		/// are repointed.
		/// </summary>
		[Localizable(false)]
		private void ZamienDomyslneNadanePrzezKonfiguracje(OptimaType docType, int _oldValue, int _newValue) {
			// One variable is reused for each key in turn. Every case follows the same pattern:
			// read the key as int, and write _newValue only when it equals _oldValue.
			string cfgSymbol;
			// Output of Execute. It is not read afterwards.
			object rowsAffected;

			switch (docType) {
				case OptimaType.DokumentEksportuDoKsiegowosci:
					cfgSymbol = "DomyslnaNumeracjaEDK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.DokumentEksportuDoPodatkow:
					cfgSymbol = "DomyslnaNumeracjaEDP";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.PopytSporzadzeniaAktuRejestracyjnego:
					cfgSymbol = "DomyslnaNumeracjaPSLD";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.PopytZabezpieczenia:
					cfgSymbol = "DomyslnaNumeracjaPZAP";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.NotatkaOPojezdzie:
					cfgSymbol = "DomyslnaNumeracjaNODS";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				// This class owns three configuration keys, and each is checked and replaced on
				// its own.
				case OptimaType.Deklaracja:
					cfgSymbol = "DomyslnaNumeracjaKW";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}

					cfgSymbol = "TypDokumentuDlaRZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}

					cfgSymbol = "TypDokumentuDlaDeklaracji";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}

					break;
				case OptimaType.KSeF_FakturaKorygujaca:
					cfgSymbol = "DomyslnaNumeracjaKP";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}

					cfgSymbol = "TypDokumentuDlaRS";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;

				case OptimaType.OperacjeNaSrodkachMagazynu:
					cfgSymbol = "DomyslnaNumeracjaNO";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.OperacjeNaZestawach:
					cfgSymbol = "DomyslnaNumeracjaNZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.PrzekazanieSrodkowMagazynu:
					cfgSymbol = "DomyslnaNumeracjaPS";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.RoznicaKursowa:
					cfgSymbol = "DomyslnaNumeracjaROZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.RoznicaKursowaMW:
					cfgSymbol = "DomyslnaNumeracjaROZMW";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.KwitBoPKPlikArchiwum:
					cfgSymbol = "DomyslnaNumeracjaKPENS";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				// Purchase invoice schemas can be the default for eight keys. Several may hold the
				// old ID, and all such keys are updated.
				case OptimaType.FakturaZakupu:
					cfgSymbol = "DomyslnaNumeracjaFZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFZK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPZFZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaZDFZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaNKFZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaKGFZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFZPK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFZFRR";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				// The sales invoice case covers ten keys, checked independently, so a key holding
				// a different ID keeps it.
				case OptimaType.FakturaSprzedazy:
					cfgSymbol = "DomyslnaNumeracjaFS";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFAZL";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFAZLK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPaFA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaWZFA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaROFA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPFFA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFAWK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
                    cfgSymbol = "DomyslnaNumeracjaFSOFE";
                    if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue)
                    {
                        Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
                    }
                    break;
				case OptimaType.PrzyjecieWewnetrzne:
					cfgSymbol = "DomyslnaNumeracjaPW";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPWK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPWAI";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.RozchodWewnetrzny:
					cfgSymbol = "DomyslnaNumeracjaRW";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaRWK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaRWAI";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaRWFS";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaRWPA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaRWRO";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.Paragon:
					cfgSymbol = "DomyslnaNumeracjaParagon";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaZwrot";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaROPA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaROPAK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaWZPA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaWZPAK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.WydanieZewnetrzne:
					cfgSymbol = "DomyslnaNumeracjaWZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFAWZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPAWZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFAWZK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFAWZKK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaROWZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPFWZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.PrzyjecieZewnetrzne:
					cfgSymbol = "DomyslnaNumeracjaPZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFZPZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPZK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaZDPZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.RezerwacjaOdbiorcy:
					cfgSymbol = "DomyslnaNumeracjaRO";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPFRO";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.ZamowienieUDostawcy:
					cfgSymbol = "DomyslnaNumeracjaZD";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.BilansOtwarciaMagazynu:
					cfgSymbol = "DomyslnaNumeracjaBO";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaBOMKI";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaBOMKW";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaBZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.ArkuszInwent:
					cfgSymbol = "DomyslnaNumeracjaAI";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.PrzesuniecieMiedzyMag:
					cfgSymbol = "DomyslnaNumeracjaMMLL";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaMMRO";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.WydanieKaucji:
					cfgSymbol = "DomyslnaNumeracjaWKA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaWKKOR";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaWKFA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaWKPA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.PrzyjecieKaucji:
					cfgSymbol = "DomyslnaNumeracjaPKA";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPKKOR";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPKFZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.PrzyjecieWewProduktow:
					cfgSymbol = "DomyslnaNumeracjaPWP";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPWPK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.RozchodWewSklad:
					cfgSymbol = "DomyslnaNumeracjaRWS";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaRWSK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.FakturaProForma:
					cfgSymbol = "DomyslnaNumeracjaPF";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaPFOFE";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.FakturaWewZakupu:
					cfgSymbol = "DomyslnaNumeracjaFWZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFWZK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.FakturaWewSprzedazy:
					cfgSymbol = "DomyslnaNumeracjaFWS";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFWSZ";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFWSK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.TaxFree:
					cfgSymbol = "DomyslnaNumeracjaTF";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.FakturaZakupuRolRycz:
					cfgSymbol = "DomyslnaNumeracjaFRR";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					cfgSymbol = "DomyslnaNumeracjaFRRK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.Bilans:
					cfgSymbol = "DomyslnaNumeracjaBilans";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.Korekta:
					cfgSymbol = "DomyslnaNumeracjaEKOR";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.Konsolidacja:
					cfgSymbol = "DomyslnaNumeracjaKON";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.Ankieta:
					cfgSymbol = "DomyslnaNumeracjaAnk";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.Dokument:
					cfgSymbol = "DomyslnaNumeracjaSEK";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.DokumentWspolny:
					cfgSymbol = "DomyslnaNumeracjaSEKCFG";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.Oferta:
					cfgSymbol = "DomyslnaNumeracjaOferta";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.ZlecenieSerwisowe:
					cfgSymbol = "DomyslnaNumeracjaSRW";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.WiadomoscOtrzymana:
					cfgSymbol = "DomyslnaNumeracjaWW";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.WiadomoscPrzeznaczona:
					cfgSymbol = "DomyslnaNumeracjaWP";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.WatekEMail:
					cfgSymbol = "DomyslnaNumeracjaWatekEMail";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.IdentyfikatorKsiegowy:
					cfgSymbol = "DomyslnaNumeracjaID";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.DlugKH:
					cfgSymbol = "DomyslnaNumeracjaDLG";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.KH_Kompensaty:
					cfgSymbol = "DomyslnaNumeracjaKHKompensaty";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.KH_RoznicaKursowa:
					cfgSymbol = "DomyslnaNumeracjaKHRKursowa";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.AIStock:
					cfgSymbol = "DomyslnaNumeracjaAIST";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.AIPrice:
					cfgSymbol = "DomyslnaNumeracjaAIWP";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.Sent:
					cfgSymbol = "DomyslnaNumeracjaSent";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.DokumentDostawy:
					cfgSymbol = "DomyslnaNumeracjaDokDostawy";
					if (Context.ConfigAccess.GetIntValue(cfgSymbol) == _oldValue) {
						Context.ConfigAccess.SetValue(cfgSymbol, _newValue);
					}
					break;
				case OptimaType.ZamowienieNadaniaPaczki:
					// This class keeps its default in a couriers configuration table, not in a
					// key. One UPDATE replaces every row holding the old ID.
					Session.Login.GetConnection(0).Execute(String.Format("update calrebex.CfgKurierzy set CKK_DomyslnaNumeracjaZleceniaNadaniaPaczek  = {0} where CKK_DomyslnaNumeracjaZleceniaNadaniaPaczek = {1}", _newValue, _oldValue), out rowsAffected, -1);
					break;
				// These classes, and every class not listed, have no configuration default to
				// move. Only the parent-link update below runs for them.
				case OptimaType.DEF_Template:
                case OptimaType.DefinicjaKH:
				case OptimaType.ListaPlac:
				default:
					break;
			}

			// Runs for every class. Definitions whose parent ID pointed at the old schema now
			// point at the new one.
			Session.Login.GetConnection(0).Execute(String.Format("UPDATE calrebex.DokDefinicje SET DDf_PowDDfID = {0} WHERE DDf_PowDDfID = {1}", _newValue, _oldValue), out rowsAffected, -1);
		}

		/// <summary>
		/// Loads the definition object named by objectName, keyed by DDf_DDfID, and hands it to the
		/// view. The `as` cast gives null when the current item is not an IDefinicjaDokumentu.
		/// </summary>
		private void LoadDefinition() {
			OptimaComLoader loader = CreateComLoader(objectName, "DDf_DDfID");
			dekretacja = loader.CurrentItem as IDefinicjaDokumentu;

            // A new record takes its class from the view, because the loaded object has no class
            // set from the form.
            if (View.EditMode == EditMode.Insert) {
                dekretacja.Klasa = (int)View.KlasaDokumentu;
            }

			View.DefinicjaDokumentu = dekretacja;
		}

		/// <summary>
		/// Chooses between the company and configuration object sets. Called before OnLoad, it only
		/// sets the name that the first load will use. Once a definition is loaded, it reloads from
		/// the chosen set at once.
		/// </summary>
		public void SetDocumentDefinitionType(DocumentDefinitionType value) {
			objectName = (value == DocumentDefinitionType.Firm) ? "CALREBEX.DefinicjeDokumentow" : "CALREBEX.DefinicjeDokumentowCfg";

			if (dekretacja != null) {
				LoadDefinition();
			}
		}

		/// <summary>
		/// Builds the map of numeration parts to descriptions that the view offers. It starts from
		/// the full list, then removes or relabels parts by document class. Assigning through the
		/// indexer adds a missing key, so relabelling can bring back a part removed earlier.
		/// </summary>
		private void LoadDataSources() {
            IDictionary<NumerationSchemaPart, string> dataSource = new NumerationSchemaUtils().GetNumerationSchemaWithDescriptions();
            OptimaType type = View.KlasaDokumentu;

            //dla definicji hurtowych i przychodów/rozchodów magazynu nie dajemy wyboru magazynu
            if (!type.KlasaHaMag() && !type.KlasaPK() && !type.KlasaSerwis() && !type.KlasaSEK() && !type.KlasaSEKCFG() && type != OptimaType.RoznicaKursowaMW && !type.KlasaWiadomosc()) {
                // Magazyn is kept only for the class families listed in the condition. Every other
                // class loses it.
                dataSource.Remove(NumerationSchemaPart.Magazyn);
            }

            //dla ewidencji produkcyjnej dajemy wydział zamiast magazynu
            if (type.KlasaPK()) {
                // For the production class family, the Magazyn part is labelled with the
                // department description.
                dataSource[NumerationSchemaPart.Magazyn] = NumerationSchemaResource.WydzialOpis;
            }

            // dla wszystkich printów dajemy "katalog" zamiast "magazynu"
            if (type.KlasaSEK() || type.KlasaSEKCFG()) {
                dataSource.Remove(NumerationSchemaPart.Magazyn);
            }
            else {
                dataSource.Remove(NumerationSchemaPart.Katalog);
            }

            // For exchange differences of this kind, Magazyn is offered again, labelled as
            // currency.
            if (type == OptimaType.RoznicaKursowaMW) {
                dataSource[NumerationSchemaPart.Magazyn] = NumerationSchemaResource.WalutaOpis;
            }
            //wyjątki
            else if (!type.In(OptimaType.KSeF_FakturaKorygujaca, OptimaType.Deklaracja, OptimaType.Hurt, OptimaType.IdentyfikatorKsiegowy)) {
                if (type.KlasaWiadomosc()) {
                    (dataSource)[NumerationSchemaPart.Magazyn] = NumerationSchemaResource.TypOpis;
                }

                // For every class except the four excluded, the Rejestr part is labelled as a
                // series.
                dataSource[NumerationSchemaPart.Rejestr] = NumerationSchemaResource.SeriaOpis;
            }

            //Kasy i bank nie mają rejestru
            if (type.KlasaKH_RKKPN()) {
                dataSource.Remove(NumerationSchemaPart.Rejestr);
            }

            // The payroll-file class never offers its period parts on a new record. On an edited
            // record it offers them only if the schema already contains them. Example: a schema
            // with rok_obr but no miesiac keeps RokObr and loses Mieciac.
            if (type == OptimaType.Wplata)
            {
                //W definicji schematu numerowania dokumentu ewidencji teczki osobowej, skasowanie
                //schematu z okresem rozliczeniowym przy jednoczesnym używaniu schematu przez pracownika skutkuje utratą numerów dokumentów
                //stąd we wszystkich sytuacjach znacznik okresu z dostępnych zostaje usunięty
                if (View.EditMode == EditMode.Insert)
                {
                    dataSource.Remove(NumerationSchemaPart.RokObr);
                    dataSource.Remove(NumerationSchemaPart.Mieciac);
                }
                else if (View.EditMode == EditMode.Change)
                {
                    if (!dekretacja.Numeracja.Contains("rok_obr"))
                    {
                        dataSource.Remove(NumerationSchemaPart.RokObr);
                    }

                    if (!dekretacja.Numeracja.Contains("miesiac"))
                    {
                        dataSource.Remove(NumerationSchemaPart.Mieciac);
                    }
                }
            }
            //zwykłe dokumenty
            else
            {
                // The employee-acronym and file-part tokens are offered only to the payroll-file
                // class that the branch above handles.
                dataSource.Remove(NumerationSchemaPart.AkronimPrac);
                dataSource.Remove(NumerationSchemaPart.CzescETeczki);
            }

            //usuwamy rok obrotu z algorytmu numeracji
            if (type == OptimaType.Kasjer)
            {
                // Kasjer never offers RokObr, whatever the earlier steps kept.
                dataSource.Remove(NumerationSchemaPart.RokObr);
            }
            
            View.NumerationPartDataSource = dataSource;
		}

		/// <summary>
		/// Fills the payroll-list kind selector with integer keys, each mapped to a localized
		/// label. The keys are the values the view binds, so changing one changes what is stored.
		/// </summary>
		private void SetRodzajListyPlac() {
			Dictionary<int, string> RodzajListyPlacDataSource = new Dictionary<int, string>();
			RodzajListyPlacDataSource.Add(1, Optima.Common.View.Properties.Resources.DDfEdycjaPresenter_Etat);
			RodzajListyPlacDataSource.Add(2, Optima.Common.View.Properties.Resources.DDfEdycjaPresenter_Umowa);
			RodzajListyPlacDataSource.Add(4, Optima.Common.View.Properties.Resources.DDfEdycjaPresenter_Inne);
			RodzajListyPlacDataSource.Add(8, Optima.Common.View.Properties.Resources.DDfEdycjaPresenter_Wlasciciel);
			RodzajListyPlacDataSource.Add(128, Optima.Common.View.Properties.Resources.DDfEdycjaPresenter_Zaliczka_brutto);
			RodzajListyPlacDataSource.Add(16, Optima.Common.View.Properties.Resources.DDfEdycjaPresenter_Zaliczka_netto);
			RodzajListyPlacDataSource.Add(32, Optima.Common.View.Properties.Resources.DDfEdycjaPresenter_Pozyczka);
			RodzajListyPlacDataSource.Add(100, Optima.Common.View.Properties.Resources.DDfEdycjaPresenter_PrzychodPPK);
			View.RodzajListyPlacDataSource = RodzajListyPlacDataSource;
		}

		#endregion Private Methods

	}

}
