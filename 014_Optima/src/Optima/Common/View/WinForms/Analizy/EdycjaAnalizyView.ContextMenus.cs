/*
 * Builds the right-click menus of the analysis editor's text areas and handles the items on them.
 * It also holds Windows Forms binding converters that map switch states to export format, analysis
 * type and presentation type. Each menu builder replaces the area's ContextMenu with a new one,
 * adds items with shortcuts, disables the editing items when the user lacks permission, and copies
 * the new items into numbered fields. A clicked item walks from itself to the ContextMenu and then
 * to the mask box the menu was opened over. It either inserts a fixed template at the selection or
 * opens a dialog seeded with the text and selection. When that dialog is saved, ApplyInsertedText
 * writes the dialog's output into textEdit and places the caret.
 */
#region Using

using System;
using System.Windows.Forms;
using ADODB;
using Common;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraTab;
using Optima.Common;
using Optima.Common.Logic.Analizy;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using ICDNBase;

#endregion

namespace Optima.Common.View.WinForms.Analizy
{
	public partial class EdycjaAnalizyView : OpEditForm, IEdycjaAnalizyView
	{
		// Context-menu items built by TextAreaMenu_Re, BuildAnalysisContextMenu and BuildConditionContextMenu.
		private MenuItem btnWstawSzablonWyboruPlikuKatalogu_RE;
		/// <summary>
		/// Fields ending in _RE are filled by TextAreaMenu_Re and those ending in _ST or _St by
		/// BuildAnalysisContextMenu. Each rebuild overwrites them with new items, so they always
		/// point at the items of the latest menu built.
		/// </summary>
		private MenuItem btnWstawSzablonWyboruPlikuKatalogu_ST;
		private MenuItem menuItem1611SzablonSQL_RE;
		private MenuItem menuItem161SzablonOffline_RE;
		private MenuItem menuItem166EdytujDeklaracjeZmiennejTekstowej_RE;
		private MenuItem menuItem166EdytujDeklaracjeZmiennejTekstowej_ST;
		private MenuItem menuItem16EdytujOdwolanieDoZmiennejTekstowej_RE;
		private MenuItem menuItem16EdytujOdwolanieDoZmiennejTekstowej_ST;
		private MenuItem menuItem16EdytujParametrGraficzny_St;
		private MenuItem menuItem16Szablon_Tekstu_Do_Wyswietlenia_RE;
		private MenuItem menuItem16Szablon_Tekstu_Do_Wyswietlenia_ST;
		/// <summary>
		/// This field and the two fields menuItem17WstawFunkcje_RE and menuItem17WstawWyrazenie_RE
		/// belong to the condition menu built by BuildConditionContextMenu, despite the _RE suffix
		/// on two of them.
		/// </summary>
		private MenuItem menuItem16_Wstaw_zmienna_warunku;
		private MenuItem menuItem17EdytujFunkcjeSystemowa_RE;
		private MenuItem menuItem17EdytujWstawkeTekstowa_RE;
		private MenuItem menuItem17EdytujWstawkeTekstowa_ST;
		private MenuItem menuItem17WstawFunkcje_RE;
		private MenuItem menuItem17WstawWyrazenie_RE;
		private MenuItem menuItem19EdytujWyrazenie_RE;
		private MenuItem menuItem19EdytujWyrazenie_ST;
		private MenuItem menuItem27Wstaw_Pusta_Linie_RE;
		private MenuItem menuItem27Wstaw_Pusta_Linie_ST;
		private MenuItem menuItem28Wstaw_Parametr_RE;
		private MenuItem menuItem29OdwolanieDoParametruDynamicznego_RE;
		private MenuItem menuItem29OdwolanieDoParametruDynamicznego_ST;
		private MenuItem menuItem30OdwolanieDoZmiennejDynamicznej_RE;
		private MenuItem menuItem30OdwolanieDoZmiennejDynamicznej_ST;
		private MenuItem menuItem30Wstaw_Parametr_ST;
		private MenuItem menuItemZnajdz_RE;
		private MenuItem menuItemZnajdz_ST;

        #region TragetContrlSorceImage

        /// <summary>
        /// Binding converter from export format to switch state: only Excel turns the switch on.
        /// </summary>
        private void ExportFormatToCheckedFlag(object sender, ConvertEventArgs e)
        {
            // The method has the ConvertEventHandler shape and overwrites e.Value in place. For
            // example, Excel becomes true, Comma becomes false, and every other format also
            // becomes false.
            if ((FormatEksportuWynikowAnalizy)e.Value == FormatEksportuWynikowAnalizy.Excel) e.Value = true;
            else e.Value = false;
        }

        /// <summary>
        /// Converts a switch state back to a format.
        /// </summary>
        private void CheckedFlagToExportFormat(object sender, ConvertEventArgs e)
        {
            // An on switch becomes Comma. When the switch is off, nothing is assigned and e.Value
            // stays the bool it came in as.
            if((bool)e.Value)  e.Value = FormatEksportuWynikowAnalizy.Comma;
        }
        /// <summary>
        /// Converter for the second switch: on only for Comma, so the two switches follow
        /// different formats.
        /// </summary>
        private void uxQweryImage_Dragging(object sender, ConvertEventArgs e)
        {
            // Comma gives true. Excel and every other format give false.
            if ((FormatEksportuWynikowAnalizy)e.Value == FormatEksportuWynikowAnalizy.Comma) e.Value = true;
            else e.Value = false;
        }

        #endregion


        #region Wykorzystaj do filtru

        /// <summary>
        /// Inverted pair: switch off means ZapytanieSQL, switch on means WywolanieProcedury.
        /// </summary>
        private void FlagToAnalysisTypeInverted(object sender, ConvertEventArgs e)
        {
            if (!(bool)e.Value) e.Value = TypAnalizy.ZapytanieSQL;
            else e.Value = TypAnalizy.WywolanieProcedury;

        }

        /// <summary>
        /// Reverse of the converter above. Any type other than ZapytanieSQL shows as on.
        /// </summary>
        private void AnalysisTypeOneToInvertedFlag(object sender, ConvertEventArgs e)
        {
            // Round trip with the converter above: WywolanieProcedury shows as true and parses
            // back to WywolanieProcedury, and ZapytanieSQL shows as false and parses back to
            // ZapytanieSQL. Any other type shows as on and would be saved back as
            // WywolanieProcedury.
            if ((TypAnalizy)e.Value == TypAnalizy.ZapytanieSQL) e.Value = false;
            else e.Value = true;
        }

        #endregion


        #region TypTekstu

        /// <summary>
        /// Direct pair: switch on means ZapytanieSQL, off means WywolanieProcedury.
        /// </summary>
        private void FlagToAnalysisType(object sender, ConvertEventArgs e)
        {
            // This is the mirror of FlagToAnalysisTypeInverted. The same bool gives opposite types
            // in the two pairs, so each pair must be bound with its own partner converter.
            if ((bool)e.Value) e.Value = TypAnalizy.ZapytanieSQL;
            else e.Value = TypAnalizy.WywolanieProcedury;
        }


        /// <summary>
        /// Any type other than ZapytanieSQL shows as off.
        /// </summary>
        private void AnalysisTypeOneToFlag(object sender, ConvertEventArgs e)
        {
            // Round trip with FlagToAnalysisType: ZapytanieSQL → true → ZapytanieSQL, and
            // WywolanieProcedury → false → WywolanieProcedury.
            if ((TypAnalizy)e.Value == TypAnalizy.ZapytanieSQL) e.Value = true;
            else e.Value = false;
        }

        #endregion

        #region Prezentacja Danych AV

        /// <summary>
        /// Inverted pair: switch off means TylkoTabela, switch on means TabelaPlusWykres.
        /// </summary>
        private void FlagToPresentationTypeInverted(object sender, ConvertEventArgs e)
        {
            // An off switch gives TylkoTabela and an on switch gives TabelaPlusWykres. This is the
            // opposite of FlagToPresentationType.
            if (!(bool)e.Value) e.Value = TypPrezentacjiAnalizy.TylkoTabela;
            else e.Value = TypPrezentacjiAnalizy.TabelaPlusWykres;
        }

        /// <summary>
        /// Any presentation type other than TylkoTabela shows as on.
        /// </summary>
        private void PresentationTypeOneToInvertedFlag(object sender, ConvertEventArgs e)
        {
            // Round trip with the converter above: TabelaPlusWykres → true → TabelaPlusWykres. Any
            // other non-TylkoTabela type would also come back as TabelaPlusWykres.
            if ((TypPrezentacjiAnalizy)e.Value == TypPrezentacjiAnalizy.TylkoTabela) e.Value = false;
            else e.Value = true;
        }

        /// <summary>
        /// Direct pair: switch on means TylkoTabela, off means TabelaPlusWykres.
        /// </summary>
        private void FlagToPresentationType(object sender, ConvertEventArgs e)
        {
            // Round trip with the converter below: TylkoTabela → true → TylkoTabela, and
            // TabelaPlusWykres → false → TabelaPlusWykres.
            if ((bool)e.Value) e.Value = TypPrezentacjiAnalizy.TylkoTabela;
            else e.Value = TypPrezentacjiAnalizy.TabelaPlusWykres;
        }

        /// <summary>
        /// Any presentation type other than TylkoTabela shows as off.
        /// </summary>
        private void PresentationTypeOneToFlag(object sender, ConvertEventArgs e)
        {
            // This is the display side of FlagToPresentationType.
            if ((TypPrezentacjiAnalizy)e.Value == TypPrezentacjiAnalizy.TylkoTabela) e.Value = true;
            else e.Value = false;
        }



		#endregion

		#region TextAreaMenuRE
		/// <summary>
		/// Builds the context menu for the query text area passed in. It adds dynamic-parameter,
		/// variable, template, expression, system-function and text-block items, then Find and Find
		/// next. The items are stored in the _RE fields and in menuItem04 to menuItem17.
		/// </summary>
		private void TextAreaMenu_Re(Controls.OpTextArea opTextArea)
		{
			// Editing items are enabled only when the analysis list is not standard, or when
			// supervisorMode is set. Find and find-next stay outside this rule.
			bool uprawnienia = analysis.Standardowa == false || supervisorMode == true;
			// A new ContextMenu replaces whatever the area had. Items and handlers from an earlier
			// call stay on the old, discarded menu.
			ContextMenu contextMenu1 = new ContextMenu();
			opTextArea.ContextMenu = contextMenu1;
			// Each item gets a resource caption, a keyboard shortcut and a click handler. Items
			// without a Shortcut line, such as the file-dialog template and the offline template,
			// have no shortcut.
			menuItem28Wstaw_Parametr_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_deklarację_parametru_dynamicznego);
			menuItem28Wstaw_Parametr_RE.Shortcut = Shortcut.CtrlP;
			menuItem28Wstaw_Parametr_RE.Click += new EventHandler(OnDynamicParameterWizardClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem28Wstaw_Parametr_RE);

			menuItem29OdwolanieDoParametruDynamicznego_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_parametru_dynamicznego);
			menuItem29OdwolanieDoParametruDynamicznego_RE.Shortcut = Shortcut.CtrlO;
			menuItem29OdwolanieDoParametruDynamicznego_RE.Click += new EventHandler(OnDynamicParameterReferenceClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem29OdwolanieDoParametruDynamicznego_RE);

			menuItem30OdwolanieDoZmiennejDynamicznej_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_dynamicznej);
			menuItem30OdwolanieDoZmiennejDynamicznej_RE.Shortcut = Shortcut.CtrlShiftZ;
			menuItem30OdwolanieDoZmiennejDynamicznej_RE.Click += new EventHandler(ShowDynamicVariableReferenceDialog);
			opTextArea.ContextMenu.MenuItems.Add(menuItem30OdwolanieDoZmiennejDynamicznej_RE);

			btnWstawSzablonWyboruPlikuKatalogu_RE = new MenuItem(ParametryDynamiczne_Resources.Wstaw_szablon_wyboru_plikukatalogu);
			btnWstawSzablonWyboruPlikuKatalogu_RE.Click += new EventHandler(OnInsertFileDialogClick);
			opTextArea.ContextMenu.MenuItems.Add(btnWstawSzablonWyboruPlikuKatalogu_RE);

			menuItem27Wstaw_Pusta_Linie_RE = new MenuItem(ParametryDynamiczne_Resources.Wstaw_pustą_linię);
			menuItem27Wstaw_Pusta_Linie_RE.Shortcut = Shortcut.CtrlShiftL;
			menuItem27Wstaw_Pusta_Linie_RE.Click += new EventHandler(OnInsertEndOfLineClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem27Wstaw_Pusta_Linie_RE);

			menuItem16Szablon_Tekstu_Do_Wyswietlenia_RE = new MenuItem(ParametryDynamiczne_Resources.Wstaw_szablon_tekstu_do_wyświetlenia);
			menuItem16Szablon_Tekstu_Do_Wyswietlenia_RE.Shortcut = Shortcut.CtrlShiftB;
			menuItem16Szablon_Tekstu_Do_Wyswietlenia_RE.Click += new EventHandler(OnInsertDisplayTextClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem16Szablon_Tekstu_Do_Wyswietlenia_RE);

			menuItem19EdytujWyrazenie_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
			menuItem19EdytujWyrazenie_RE.Shortcut = Shortcut.CtrlShiftW;
			menuItem19EdytujWyrazenie_RE.Click += new EventHandler(OnExpressionWizardClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem19EdytujWyrazenie_RE);

			menuItem17EdytujFunkcjeSystemowa_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
			menuItem17EdytujFunkcjeSystemowa_RE.Shortcut = Shortcut.CtrlShiftN;
			menuItem17EdytujFunkcjeSystemowa_RE.Click += new EventHandler(OnCallFunctionOrProcedureClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem17EdytujFunkcjeSystemowa_RE);

			menuItem166EdytujDeklaracjeZmiennejTekstowej_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_deklarację_zmiennej_tekstowej);
			menuItem166EdytujDeklaracjeZmiennejTekstowej_RE.Shortcut = Shortcut.CtrlShiftT;
			menuItem166EdytujDeklaracjeZmiennejTekstowej_RE.Click += new EventHandler(OnTextVariablesWizardClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem166EdytujDeklaracjeZmiennejTekstowej_RE);

			menuItem16EdytujOdwolanieDoZmiennejTekstowej_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_tekstowej);
			menuItem16EdytujOdwolanieDoZmiennejTekstowej_RE.Shortcut = Shortcut.CtrlShiftY;
			menuItem16EdytujOdwolanieDoZmiennejTekstowej_RE.Click += new EventHandler(OnInsertTextVariableReferenceClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem16EdytujOdwolanieDoZmiennejTekstowej_RE);

			// A caption of "-" makes WinForms draw a separator. This local separator is named
			// menuItem01, which shadows the field of the same name within this method.
			MenuItem menuItem01 = new MenuItem("-");
			opTextArea.ContextMenu.MenuItems.Add(menuItem01);

			menuItem1611SzablonSQL_RE = new MenuItem(ParametryDynamiczne_Resources.Wstaw_szablon_zapytania_SQL);
			menuItem1611SzablonSQL_RE.Shortcut = Shortcut.CtrlQ;
			menuItem1611SzablonSQL_RE.Click += new EventHandler(OnInsertSqlTemplateClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem1611SzablonSQL_RE);

			MenuItem menuItem02 = new MenuItem("-");
			opTextArea.ContextMenu.MenuItems.Add(menuItem02);

			menuItem161SzablonOffline_RE = new MenuItem(ParametryDynamiczne_Resources.Wstaw_szablon_Offline);
			menuItem161SzablonOffline_RE.Click += new EventHandler(OnInsertOfflineTemplateClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem161SzablonOffline_RE);

			MenuItem menuItem03 = new MenuItem("-");
			opTextArea.ContextMenu.MenuItems.Add(menuItem03);
			menuItem17EdytujWstawkeTekstowa_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wstawkę_tekstową);
			menuItem17EdytujWstawkeTekstowa_RE.Shortcut = Shortcut.CtrlShiftK;
			menuItem17EdytujWstawkeTekstowa_RE.Click += new EventHandler(OnInsertTextBlockClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem17EdytujWstawkeTekstowa_RE);

			MenuItem menuItem04 = new MenuItem("-");
			opTextArea.ContextMenu.MenuItems.Add(menuItem04);

			// Disabling is applied after all editing items are added and before Find and Find next
			// are created, so those two items stay enabled whatever uprawnienia is.
			if (!uprawnienia)
			{
				menuItem17EdytujWstawkeTekstowa_RE.Enabled = false;
				menuItem161SzablonOffline_RE.Enabled = false;
				menuItem1611SzablonSQL_RE.Enabled = false;
				menuItem16EdytujOdwolanieDoZmiennejTekstowej_RE.Enabled = false;
				menuItem166EdytujDeklaracjeZmiennejTekstowej_RE.Enabled = false;
				menuItem17EdytujFunkcjeSystemowa_RE.Enabled = false;
				menuItem19EdytujWyrazenie_RE.Enabled = false;
				menuItem16Szablon_Tekstu_Do_Wyswietlenia_RE.Enabled = false;
				menuItem27Wstaw_Pusta_Linie_RE.Enabled = false;
				btnWstawSzablonWyboruPlikuKatalogu_RE.Enabled = false;
				menuItem30OdwolanieDoZmiennejDynamicznej_RE.Enabled = false;
				menuItem29OdwolanieDoParametruDynamicznego_RE.Enabled = false;
				menuItem28Wstaw_Parametr_RE.Enabled = false;

			}

			// Find is a local only and is not kept in any field. Its Ctrl+F shortcut calls
			// ShowFindTextDialog through OnFindClick.
			MenuItem menuItem5 = new MenuItem(Analizy_Resources.ZnajdźDot3);
			menuItem5.Shortcut = Shortcut.CtrlF;
			menuItem5.Click += new EventHandler(OnFindClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem5);

			menuItemZnajdz_RE = new MenuItem(Analizy_Resources.Znajdź_następny);
			menuItemZnajdz_RE.Shortcut = Shortcut.F3;
			menuItemZnajdz_RE.Click += new EventHandler(OnFindNextClick);
			menuItemZnajdz_RE.Name = "znajdzNastepny";
			opTextArea.ContextMenu.MenuItems.Add(menuItemZnajdz_RE);
			// Find next starts disabled while queryText is the empty string. The check runs only
			// when the menu is built, so a later change to queryText does not re-enable it here.
			if (queryText == "") menuItemZnajdz_RE.Enabled = false;
			// The this. qualifier is required because the local separator menuItem04 declared
			// above shadows the field. Without it, the assignment would overwrite the local
			// variable and leave the field unchanged.
			this.menuItem04 = menuItem28Wstaw_Parametr_RE;
			menuItem05 = menuItem29OdwolanieDoParametruDynamicznego_RE;
			menuItem06 = menuItem30OdwolanieDoZmiennejDynamicznej_RE;
			menuItem07 = btnWstawSzablonWyboruPlikuKatalogu_RE;
			menuItem08 = menuItem27Wstaw_Pusta_Linie_RE;
			menuItem09 = menuItem16Szablon_Tekstu_Do_Wyswietlenia_RE;
			menuItem10 = menuItem19EdytujWyrazenie_RE;
			menuItem11 = menuItem17EdytujFunkcjeSystemowa_RE;
			menuItem12 = menuItem166EdytujDeklaracjeZmiennejTekstowej_RE;
			menuItem13 = menuItem16EdytujOdwolanieDoZmiennejTekstowej_RE;
			menuItem14 = menuItem1611SzablonSQL_RE;
			menuItem15 = menuItem161SzablonOffline_RE;
			menuItem16 = menuItem17EdytujWstawkeTekstowa_RE;
			menuItem17 = menuItemZnajdz_RE;
		}
		#endregion

		#region TextAreaMenuST

		/// <summary>
		/// Builds the menu for the other text area. It has the same shape as TextAreaMenu_Re but
		/// adds a graphic-parameter item at the top and leaves out the system-function,
		/// SQL-template and offline-template items. Its items are copied into menuItem18 to
		/// menuItem29.
		/// </summary>
		private void BuildAnalysisContextMenu(Controls.OpTextArea opTextArea)
		{
			// Same permission rule as the RE menu: not standard, or supervisorMode.
			bool uprawnienia = analysis.Standardowa == false || supervisorMode == true;

			ContextMenu contextMenu1 = new ContextMenu();
			opTextArea.ContextMenu = contextMenu1;
			// The graphic-parameter item exists only in this menu. Its dialog also receives
			// selections.
			menuItem16EdytujParametrGraficzny_St = new MenuItem(Analizy_Resources.Wstawedytuj_parametr_graficzny);
			menuItem16EdytujParametrGraficzny_St.Shortcut = Shortcut.CtrlShiftG;
			menuItem16EdytujParametrGraficzny_St.Click += new EventHandler(OnInsertGraphicParameterClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem16EdytujParametrGraficzny_St);
			// Separator between the graphic-parameter item and the dynamic-parameter items.
			MenuItem menuItem01 = new MenuItem("-");
			opTextArea.ContextMenu.MenuItems.Add(menuItem01);
			menuItem30Wstaw_Parametr_ST = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_deklarację_parametru_dynamicznego);
			menuItem30Wstaw_Parametr_ST.Shortcut = Shortcut.CtrlP;
			menuItem30Wstaw_Parametr_ST.Click += new EventHandler(OnDynamicParameterWizardClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem30Wstaw_Parametr_ST);

			menuItem29OdwolanieDoParametruDynamicznego_ST = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_parametru_dynamicznego);
			menuItem29OdwolanieDoParametruDynamicznego_ST.Shortcut = Shortcut.CtrlO;
			menuItem29OdwolanieDoParametruDynamicznego_ST.Click += new EventHandler(OnDynamicParameterReferenceClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem29OdwolanieDoParametruDynamicznego_ST);

			menuItem30OdwolanieDoZmiennejDynamicznej_ST = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_dynamicznej);
			menuItem30OdwolanieDoZmiennejDynamicznej_ST.Shortcut = Shortcut.CtrlShiftZ;
			menuItem30OdwolanieDoZmiennejDynamicznej_ST.Click += new EventHandler(ShowDynamicVariableReferenceDialog);
			opTextArea.ContextMenu.MenuItems.Add(menuItem30OdwolanieDoZmiennejDynamicznej_ST);


			btnWstawSzablonWyboruPlikuKatalogu_ST = new MenuItem(ParametryDynamiczne_Resources.Wstaw_szablon_wyboru_plikukatalogu);
			btnWstawSzablonWyboruPlikuKatalogu_ST.Click += new EventHandler(OnInsertFileDialogClick);
			opTextArea.ContextMenu.MenuItems.Add(btnWstawSzablonWyboruPlikuKatalogu_ST);

			

			menuItem27Wstaw_Pusta_Linie_ST = new MenuItem(ParametryDynamiczne_Resources.Wstaw_pustą_linię);
			menuItem27Wstaw_Pusta_Linie_ST.Shortcut = Shortcut.CtrlShiftL;
			menuItem27Wstaw_Pusta_Linie_ST.Click += new EventHandler(OnInsertEndOfLineClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem27Wstaw_Pusta_Linie_ST);

			menuItem16Szablon_Tekstu_Do_Wyswietlenia_ST = new MenuItem(ParametryDynamiczne_Resources.Wstaw_szablon_tekstu_do_wyświetlenia);
			menuItem16Szablon_Tekstu_Do_Wyswietlenia_ST.Shortcut = Shortcut.CtrlShiftB;
			menuItem16Szablon_Tekstu_Do_Wyswietlenia_ST.Click += new EventHandler(OnInsertDisplayTextClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem16Szablon_Tekstu_Do_Wyswietlenia_ST);


			menuItem19EdytujWyrazenie_ST = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
			menuItem19EdytujWyrazenie_ST.Shortcut = Shortcut.CtrlShiftW;
			menuItem19EdytujWyrazenie_ST.Click += new EventHandler(OnExpressionWizardClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem19EdytujWyrazenie_ST);

			menuItem166EdytujDeklaracjeZmiennejTekstowej_ST = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_deklarację_zmiennej_tekstowej);
			menuItem166EdytujDeklaracjeZmiennejTekstowej_ST.Shortcut= Shortcut.CtrlShiftT;
			menuItem166EdytujDeklaracjeZmiennejTekstowej_ST.Click += new EventHandler(OnTextVariablesWizardClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem166EdytujDeklaracjeZmiennejTekstowej_ST);

			menuItem16EdytujOdwolanieDoZmiennejTekstowej_ST = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_tekstowej);
			menuItem16EdytujOdwolanieDoZmiennejTekstowej_ST.Shortcut = Shortcut.CtrlShiftY;
			menuItem16EdytujOdwolanieDoZmiennejTekstowej_ST.Click += new EventHandler(OnInsertTextVariableReferenceClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem16EdytujOdwolanieDoZmiennejTekstowej_ST);

			MenuItem menuItem02 = new MenuItem("-");
			opTextArea.ContextMenu.MenuItems.Add(menuItem02);
			
			menuItem17EdytujWstawkeTekstowa_ST = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wstawkę_tekstową);
			menuItem17EdytujWstawkeTekstowa_ST.Shortcut = Shortcut.CtrlShiftK;
			menuItem17EdytujWstawkeTekstowa_ST.Click += new EventHandler(OnInsertTextBlockClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem17EdytujWstawkeTekstowa_ST);

			MenuItem menuItem03 = new MenuItem("-");
			opTextArea.ContextMenu.MenuItems.Add(menuItem03);

			// The graphic-parameter item is among the items disabled here. As in the RE menu, Find
			// and Find next are added afterwards and stay enabled.
			if (!uprawnienia)
			{
				menuItem17EdytujWstawkeTekstowa_ST.Enabled= false;
				menuItem16EdytujOdwolanieDoZmiennejTekstowej_ST.Enabled= false;
				menuItem166EdytujDeklaracjeZmiennejTekstowej_ST.Enabled= false;
				menuItem19EdytujWyrazenie_ST.Enabled= false;
				menuItem16Szablon_Tekstu_Do_Wyswietlenia_ST.Enabled = false;
				menuItem27Wstaw_Pusta_Linie_ST.Enabled = false;
				btnWstawSzablonWyboruPlikuKatalogu_ST.Enabled = false;
				menuItem30OdwolanieDoZmiennejDynamicznej_ST.Enabled= false;
				menuItem29OdwolanieDoParametruDynamicznego_ST.Enabled= false;
				menuItem30Wstaw_Parametr_ST.Enabled = false;
				menuItem16EdytujParametrGraficzny_St.Enabled = false;
			}

			// Find and Find next use the same shortcuts and handlers as in the RE menu. Both
			// menus' Find next items share the Name "znajdzNastepny".
			MenuItem menuItem5 = new MenuItem(Analizy_Resources.ZnajdźDot3);
			menuItem5.Shortcut = Shortcut.CtrlF;
			menuItem5.Click += new EventHandler(OnFindClick);
			opTextArea.ContextMenu.MenuItems.Add(menuItem5);

			menuItemZnajdz_ST = new MenuItem(Analizy_Resources.Znajdź_następny);
			menuItemZnajdz_ST.Shortcut = Shortcut.F3;
			menuItemZnajdz_ST.Click += new EventHandler(OnFindNextClick);
			menuItemZnajdz_ST.Name = "znajdzNastepny";
			opTextArea.ContextMenu.MenuItems.Add(menuItemZnajdz_ST);
			// Find next is disabled under the same empty-queryText rule as in the RE menu.
			if (queryText == "") menuItemZnajdz_ST.Enabled = false;
			// Unlike TextAreaMenu_Re, this method has no local named menuItem18 to menuItem29, so
			// no this. qualifier is needed.
			menuItem18 = menuItem16EdytujParametrGraficzny_St;
			menuItem19 = menuItem30Wstaw_Parametr_ST;
			menuItem20 = menuItem29OdwolanieDoParametruDynamicznego_ST;
			menuItem21 = menuItem30OdwolanieDoZmiennejDynamicznej_ST;
			menuItem22 = btnWstawSzablonWyboruPlikuKatalogu_ST;
			menuItem23 = menuItem27Wstaw_Pusta_Linie_ST;
			menuItem24 = menuItem16Szablon_Tekstu_Do_Wyswietlenia_ST;
			menuItem25 = menuItem19EdytujWyrazenie_ST;
			menuItem26 = menuItem166EdytujDeklaracjeZmiennejTekstowej_ST;
			menuItem27 = menuItem16EdytujOdwolanieDoZmiennejTekstowej_ST;
			menuItem28 = menuItem17EdytujWstawkeTekstowa_ST;
			menuItem29 = menuItemZnajdz_ST;

		}
        #endregion

        /// <summary>
        /// Builds the three-item menu of footerTextArea. There is no permission check here, so all
        /// three items are always enabled.
        /// </summary>
        private void BuildConditionContextMenu()
        {
            // Replaces any menu footerTextArea already had.
            var contextMenu1 = new ContextMenu();
            footerTextArea.ContextMenu = contextMenu1;

            // Each item's Tag is set to footerTextArea. The handlers still find their target
            // through ContextMenu.SourceControl, the same way as the other menus.
            menuItem16_Wstaw_zmienna_warunku = new MenuItem(ParametryDynamiczne_Resources.Wstaw_zmienną_warunku);
            // Shortcuts here are Ctrl+Z, Ctrl+W and Ctrl+F, which differ from the Ctrl+Shift
            // combinations used by the same actions in the other two menus.
            menuItem16_Wstaw_zmienna_warunku.Shortcut = Shortcut.CtrlZ;
            menuItem16_Wstaw_zmienna_warunku.Click += ShowDynamicVariableReferenceDialog;
            menuItem16_Wstaw_zmienna_warunku.Tag = footerTextArea;
            footerTextArea.ContextMenu.MenuItems.Add(menuItem16_Wstaw_zmienna_warunku);

            menuItem17WstawWyrazenie_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
            menuItem17WstawWyrazenie_RE.Shortcut = Shortcut.CtrlW;
            menuItem17WstawWyrazenie_RE.Click += OnExpressionWizardClick;
            menuItem17WstawWyrazenie_RE.Tag = footerTextArea;
            footerTextArea.ContextMenu.MenuItems.Add(menuItem17WstawWyrazenie_RE);

            menuItem17WstawFunkcje_RE = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
            menuItem17WstawFunkcje_RE.Shortcut = Shortcut.CtrlF;
            menuItem17WstawFunkcje_RE.Click += OnCallFunctionOrProcedureClick;
            menuItem17WstawFunkcje_RE.Tag = footerTextArea;
            footerTextArea.ContextMenu.MenuItems.Add(menuItem17WstawFunkcje_RE);
            menuItem01 = menuItem16_Wstaw_zmienna_warunku;
            menuItem02 = menuItem17WstawWyrazenie_RE;
            menuItem03 = menuItem17WstawFunkcje_RE;
        }

        #region EkranInicjalizujaceZmienneMenuEvent
        /// <summary>
        /// Shared by all three menus: the RE and ST dynamic-variable items and the
        /// condition-variable item of footerTextArea.
        /// </summary>
        private void ShowDynamicVariableReferenceDialog(object sender, EventArgs e)
		{
			// Casting Parent to ContextMenu works because every item here is top-level in its
			// menu; a nested item's Parent would be a MenuItem.
			var changedItem = sender as MenuItem;
			var changedItem1 = (ContextMenu)changedItem.Parent;
			// The cast requires the menu to have been opened over a TextBoxMaskBox. OwnerEdit then
			// gives the OpTextArea that wraps it.
			var changedItem2 = (TextBoxMaskBox)changedItem1.SourceControl;
			var item = changedItem2.Text;
			((Controls.OpTextArea)changedItem2.OwnerEdit).Focus();
			// The dialog is built from Context and dynamicVariables each time the item is clicked.
			var form = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, dynamicVariables, false);
			// The dialog receives the area's full text with the current selection start and
			// length.
			form.ZaznaczonyTekst(item, changedItem2.SelectionStart, changedItem2.SelectionLength);
			// The dialog's selection is copied back to the mask box before the dialog is shown, so
			// the editor selects the span the dialog works on.
			changedItem2.SelectionStart = form.PoczatekZaznaczenia;
			changedItem2.SelectionLength = form.DlugoscZaznaczenia;
			// The save callback is attached before ShowModal, so it is in place when the dialog
			// opens.
			form.Saved += SavedFilter.OnSavedAndClosed(WywolajDialogWstawianiaKlikEvent);
			Context.ViewManager.ShowModal(this, form);
		}

		/// <summary>
		/// The result goes into textEdit, the area that last got focus (the one that opened the menu).
		/// </summary>
		private void WywolajDialogWstawianiaKlikEvent(object o, EventArgs eventArgs)
		{
			ApplyInsertedText(textEdit, (DodanieOdwolaniaDoZmiennejDynamicznejView)o);
		}
		#endregion

		#region TextAreaMenuFinding

		/// <summary>
		/// F3 from the RE or ST menu runs Szukaj directly, with no dialog.
		/// </summary>
		private void OnFindNextClick(object sender, EventArgs e)
		{
			Szukaj();
		}

		/// <summary>
		/// Ctrl+F from the RE or ST menu opens the search dialog.
		/// </summary>
		private void OnFindClick(object sender, EventArgs e)
		{
			ShowFindTextDialog();
		}

		/// <summary>
		/// Replaces the current selection with a fixed string. The TextBoxMaskBox from a context
		/// menu is passed in as the TextBox.
		/// </summary>
		private void InsertTextAtSelection(TextBox tb, string wstaw_co)
		{
			int index = tb.SelectionStart;
			int dlzaznacz = tb.SelectionLength;
			// Removes the selected span first. For example, with text "SELECT 1", SelectionStart 7
			// and SelectionLength 1, this leaves "SELECT ". Inserting "abc" at 7 then gives
			// "SELECT abc".
			tb.Text = tb.Text.Substring(0, index) + tb.Text.Substring(index + dlzaznacz);
			tb.Text = tb.Text.Insert(index, wstaw_co);
			// Focus moves to uxTabControl and then back to the text box. ApplyInsertedText uses
			// the same sequence.
			uxTabControl.Focus();
			tb.Focus();
			// The caret goes just past the inserted text: in the example above, 7 + 3 = 10, with
			// nothing selected.
			tb.SelectionStart = index + wstaw_co.Length;
			tb.SelectionLength = 0;
			// Scrolling uses textEdit, the area that last got focus.
			textEdit.ScrollToCaret();
		}

		/// <summary>
		/// Takes a dialog's result and writes it into the area. Every dialog passed here implements
		/// IWstawEdytujTekst.
		/// </summary>
		private void ApplyInsertedText(Controls.OpTextArea opTextArea, IWstawEdytujTekst wstawka)
		{
			// TekstWyjsciowy replaces the whole text, not just the selection, so the dialog
			// returns the complete edited text.
			opTextArea.Text = wstawka.TekstWyjsciowy;
			// Focus passes through uxTabControl before the area, matching InsertTextAtSelection.
			uxTabControl.Focus();
			opTextArea.Focus();
			opTextArea.SelectionLength = 0;
			// SelectionLength is cleared before SelectionStart is set, so the caret lands at
			// PozycjaKursora with nothing selected, then the area scrolls to it.
			opTextArea.SelectionStart = wstawka.PozycjaKursora;
			opTextArea.ScrollToCaret();
		}

		#endregion

		#region TextAreaMenuRE event

		#region parametr graficzny
		/// <summary>
		/// Opens the graphic-parameter dialog for the area the ST menu was opened over. The steps
		/// follow the same sequence as ShowDynamicVariableReferenceDialog.
		/// </summary>
		private void OnInsertGraphicParameterClick(object sender, EventArgs e)
		{
			var changedItem = sender as MenuItem;
			var changedItem1 = (ContextMenu)changedItem.Parent;
			var changedItem2 = (TextBoxMaskBox)changedItem1.SourceControl;
			((Controls.OpTextArea)changedItem2.OwnerEdit).Focus();
			// This dialog also takes selections, which the other dialogs in this part do not.
			var form = new DodanieParametruGraficznegoView(Context, dynamicVariables, selections);
			form.ZaznaczonyTekst(changedItem2.Text, changedItem2.SelectionStart, changedItem2.SelectionLength);
			// Here the save callback is attached before the selection is copied back; either order
			// works as long as it comes before ShowModal.
			form.Saved += SavedFilter.OnSavedAndClosed(OnGraphicParameterSaved);
			changedItem2.SelectionStart = form.PoczatekZaznaczenia;
			changedItem2.SelectionLength = form.DlugoscZaznaczenia;
			Context.ViewManager.ShowModal(this, form);
		}

		private void OnGraphicParameterSaved(object o, EventArgs eventArgs)
		{
			ApplyInsertedText(textEdit, (DodanieParametruGraficznegoView)o);
		}
		#endregion

		#region edytuj wstawke tekstowa
		/// <summary>
		/// Opens the text-block dialog. This is the only handler here that focuses OwnerEdit
		/// without first casting it to OpTextArea.
		/// </summary>
		private void OnInsertTextBlockClick(object sender, EventArgs e)
		{
			var changedItem = sender as MenuItem;
			var changedItem1 = (ContextMenu)changedItem.Parent;
			var changedItem2 = (TextBoxMaskBox)changedItem1.SourceControl;
			// Focus goes to the editor around the mask box before the dialog is created.
			changedItem2.OwnerEdit.Focus();
			var form = new DodanieWstawkiAnalizyView(Context, dynamicVariables);
			form.ZaznaczonyTekst(changedItem2.Text, changedItem2.SelectionStart, changedItem2.SelectionLength);
			form.Saved += SavedFilter.OnSavedAndClosed(OnTextBlockSaved);
			changedItem2.SelectionStart = form.PoczatekZaznaczenia;
			changedItem2.SelectionLength = form.DlugoscZaznaczenia;
			Context.ViewManager.ShowModal(this, form);
		}

		/// <summary>
		/// Casts o to the dialog type, so the callback relies on the dialog itself being passed as
		/// the sender.
		/// </summary>
		private void OnTextBlockSaved(object o, EventArgs eventArgs)
		{
			ApplyInsertedText(textEdit, (DodanieWstawkiAnalizyView)o);
		}
		#endregion

		#region szablon offline i SQL
		/// <summary>
		/// Inserts a fixed Offline placeholder at the selection. No dialog is opened and nothing is
		/// written to textEdit.
		/// </summary>
		private void OnInsertOfflineTemplateClick(object sender, EventArgs e)
		{
			var split = sender as MenuItem;
			var form1 = (ContextMenu)split.Parent;
			var form2 = (TextBoxMaskBox)form1.SourceControl;
			// The text between the braces is inserted literally, for the user to overwrite.
			InsertTextAtSelection(form2, "{Offline('spNazwa spParametry', '#TabelaWynikowa')}");
		}

		/// <summary>
		/// Inserts a multi-line SQL skeleton at the selection of the area the menu was opened over.
		/// </summary>
		private void OnInsertSqlTemplateClick(object sender, EventArgs e)
		{
			var split = sender as MenuItem;
			var form1 = (ContextMenu)split.Parent;
			var form2 = (TextBoxMaskBox)form1.SourceControl;
			// The resource text forms the first line. Environment.NewLine separates it from the
			// SELECT, FROM and WHERE lines, whose bracketed names are placeholders for the user to
			// replace.
			InsertTextAtSelection(form2, Analizy_Resources.EdycjaAnalizyView_W_miejsce_symboli_w_nawiasach_kwadratowych_wpisz_rzeczywiste_odwolania +
				System.Environment.NewLine +
				"SELECT [x]=[Pre_PreID], [xOpis]=[Pre_Kod], [y]=[Pre_Wartosc]" +
				System.Environment.NewLine +
				"FROM cdn.[Tabela]" +
				System.Environment.NewLine +
				"WHERE [Warunek]");
        }
        #endregion

        #region EdytujOdwolanieDoZmiennejTekstowej_RE
        /// <summary>
        /// This dialog is built from Context alone, unlike the dynamic-variable one, which also
        /// takes dynamicVariables.
        /// </summary>
        private void OnInsertTextVariableReferenceClick(object sender, EventArgs e)
		{
			// Follows the same item → ContextMenu → TextBoxMaskBox → OwnerEdit sequence as the
			// other dialog handlers.
			var changedItem = sender as MenuItem;
			var changedItem1 = (ContextMenu)changedItem.Parent;
			var changedItem2 = (TextBoxMaskBox)changedItem1.SourceControl;
			var item = changedItem2.Text;
			((Controls.OpTextArea)changedItem2.OwnerEdit).Focus();
			// The dialog receives the selection, and its adjusted selection is copied back before
			// it is shown.
			var form = new DodanieOdwolaniaDoZmiennejTekstowejView(Context); 
			 form.ZaznaczonyTekst(item, changedItem2.SelectionStart, changedItem2.SelectionLength);
			changedItem2.SelectionStart = form.PoczatekZaznaczenia;
			changedItem2.SelectionLength = form.DlugoscZaznaczenia;
			form.Saved += SavedFilter.OnSavedAndClosed(OnTextVariableReferenceSaved);
			Context.ViewManager.ShowModal(this, form);
		}

		/// <summary>
		/// Casts o only to IWstawEdytujTekst, the interface ApplyInsertedText needs, rather than to
		/// the dialog class as the other callbacks do.
		/// </summary>
		private void OnTextVariableReferenceSaved(object o, EventArgs eventArgs)
		{
			ApplyInsertedText(textEdit, (IWstawEdytujTekst)o);
		}
        #endregion
        #endregion
    }
}
