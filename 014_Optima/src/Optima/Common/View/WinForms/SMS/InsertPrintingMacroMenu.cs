/*
 * Builds an "insert macro" submenu from a table of macro keys and display captions, and inserts
 * the chosen key wrapped in braces into either a plain TextEdit or a rich edit control. The macro
 * table starts from a base set, which is then trimmed or extended according to _linkProcId and
 * whether the target is email or SMS. For a TextEdit, Run fills the table and attaches a new
 * context menu. For a rich edit control, the submenu is rebuilt on every popup from the same
 * table, so Run must have filled it before the first popup. A click reads the item's Tag key and
 * AddMacroToText sends it to whichever control field is set.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraRichEdit;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;
using System.Collections.Generic;
using Optima.Common.Logic.Utils;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Properties;
using DevExpress.XtraEditors;

using MacrosListView = Optima.Common.View.WinForms.Wydruki.EMail.MacrosListView;
using OpRichEditControl = Priteno.Common.View.WinForms.Controls.Infrastructure.OpRichEditControl;
namespace Optima.Common.View.WinForms.SMS
{
	public class InsertPrintingMacroMenu
	{
		/// <summary>
		/// Maps the macro key that gets inserted to the caption shown in the menu; it stays null
		/// until FillMacrosList runs.
		/// </summary>
		Dictionary<string, string> macrosFullNames;
		readonly TextEdit _TextEditControl;
		readonly int _linkProcId;
		readonly ViewContext _context;
		readonly OpEditForm _parentForm;
		readonly EmailOrSms _emailOrSms;
		readonly OpRichEditControl _richEditControl;

		/// <summary>
		/// With this constructor the menu is attached only when Run calls Build.
		/// </summary>
		public InsertPrintingMacroMenu(EmailOrSms emailOrSms, OpEditForm parentForm, TextEdit textEditControl, int linkProcId)
		{
			_TextEditControl = textEditControl;
			_emailOrSms = emailOrSms;
			_linkProcId = linkProcId;
			_parentForm = parentForm;
			_context = parentForm.Context;
		}
		/// <summary>
		/// Subscribes to PopupMenuShowing so the submenu is added each time the editor's menu
		/// opens; _TextEditControl stays null, so insertions go through AddToRtf.
		/// </summary>
		public InsertPrintingMacroMenu(EmailOrSms emailOrSms, OpEditForm parentForm, OpRichEditControl textEditControl, int linkProcId)
		{
			_richEditControl = textEditControl;
			if (_richEditControl != null)
				_richEditControl.PopupMenuShowing += AddMynu;
			_emailOrSms = emailOrSms;
			_linkProcId = linkProcId;
			_parentForm = parentForm;
			_context = parentForm.Context;
		}
		/// <summary>
		/// Read-only editors get no submenu; inserting at index 0 puts it first in the popup.
		/// </summary>
		private void AddMynu(object sender, PopupMenuShowingEventArgs e)
		{
			if (_richEditControl.ReadOnly)
				return;

			DXSubMenuItem item = Items;
			item.Tag = _richEditControl;
			e.Menu.Items.Insert(0, item);
		}
		public void Run()
		{
			FillMacrosList();
			Build();
		}

		void FillMacrosList()
		{
			// Base macros offered for every link id; the steps below remove or add entries.
			macrosFullNames = new Dictionary<string, string>
				{
					{"eData", Properties.Resources.Makro_Data},
					{"eDoZaplaty", Properties.Resources.Makro_Do_zapłatyzwrotu},
					{"eDoZaplatyWal", Properties.Resources.Makro_Do_zapłatyzwrotu_w_walucie_obcej},
					{"eDoZaplatySys", Properties.Resources.Makro_Do_zapłatyzwrotu_w_walucie_systemowej},
					{"eEMail", Properties.Resources.Email_z_podmiotu},
					{"eID", Properties.Resources.Id},
					{"eKwotaDok", Properties.Resources.Makro_Kwota_z_dokumentu},							
					{"eNazwa", Properties.Resources.Makro_Nazwa},
					{"eNazwaWydruku", Properties.Resources.Makro_Nazwa_wydruku},
					{"eNumer", Properties.Resources.Makro_Numer_dokumentu},
					{"eNumerKsef", Properties.Resources.Makro_Numer_Ksef},
					{"eOpis", Properties.Resources.Makro_Opis},
					{"ePodmiotID", Properties.Resources.Makro_Podmiot_Id},
					{"ePodmiotKod", Properties.Resources.Makro_Podmiot_Kod},
					{"ePodmiotNazwa", Properties.Resources.Makro_Podmiot_Nazwa},
					{"ePodmiotTyp", Properties.Resources.Makro_Podmiot_Typ},
					{"eTermin", Properties.Resources.Makro_Termin_płatności},
					{"eNumerRachunkuDlaPlatnosci", Properties.Resources.Makro_Numer_rachunku_dla_płatności},
					{"eTypZrodla", Properties.Resources.Makro_Typ_dokumentu},
					{"KnO_Tytul", Properties.Resources.Makro_Tytuł_przedstawiciela},
					{"eWaluta", Properties.Resources.Makro_Waluta_dokumentu},
					{"eWalutaRoz", Properties.Resources.Makro_Waluta_rozliczenia}};

			// The representative-title macro is kept only for link ids 20201 and 20200.
			if (_linkProcId != 20201 && _linkProcId != 20200)
			{
				macrosFullNames.Remove("KnO_Tytul");
			}

			// The helpers use Dictionary.Add, which throws on a duplicate key, so the keys they
			// add must not already be present.
			NapLow();
			WyszukLw();
			NapOmg_Zad();
			ZbZaziKsefMacros();
		}
		void ZbZaziKsefMacros()
		{
			// The KSeF number macro survives only for the link ids in this list.
			if (!_linkProcId.In(new int[] { 25001, 25004, 25006, 30392, 30451, 29126, 29046, 29047, 30967, 30857, 20100, 20101 }))
			{
				macrosFullNames.Remove("eNumerKsef");
			}
		}
		void WyszukLw()
		{
			if (_linkProcId != 25101 && _linkProcId != 25097)
				return;
			macrosFullNames.Add("eSerwisWartoscZleceniaSerwisowego", Properties.Resources.Makro_Wartość_zlecenia_serwisowego);
			macrosFullNames.Add("eSerwisNazwaUrzadzeniaNaZleceniuSerwisowym", Properties.Resources.Makro_Nazwa_urządzenia_na_zleceniu_serwisowym);
		}
		void NapOmg_Zad()
		{
			if (!IsZadNapomCmn())
				return;

			macrosFullNames.Add("eTerminOd", Properties.Resources.Makro_Termin_rozpoczęcia_zadania);
			macrosFullNames.Add("eTerminDo", Properties.Resources.Makro_Termin_zakończenia_zadania);
		}

		bool IsZadNapomCmn()
		{
			return _linkProcId == 29095 || _linkProcId == 29094;
		}

		/// <summary>
		/// Adds the five statement macros only for email with link id 23014.
		/// </summary>
		void NapLow()
		{
			if (_emailOrSms != EmailOrSms.Email)
				return;

			if (_linkProcId != 23014 && _linkProcId != 23013 && _linkProcId != 25001 && _linkProcId != 25004)
				return;

			if (_linkProcId == 23014)
			{
				macrosFullNames.Add("eZestawienieDokumentowWindykowanych", Properties.Resources.Makro_Zestawienie_dokumentów_windykowanych);
				macrosFullNames.Add("eZestawienieDokumentowNierozliczonychPoTerminie", Properties.Resources.Makro_Zestawienie_dokumentów_nierozliczonych_po_terminie);
				macrosFullNames.Add("eZestawienieDokumentowNierozliczonychPoTerminieWszystkich", Properties.Resources.Makro_Zestawienie_wszystkich_dokumentów_nierozliczonych_po_terminie);
				macrosFullNames.Add("eZestawienieDokumentowNierozliczonychPrzedTerminem", Properties.Resources.Makro_Zestawienie_dokumentów_nierozliczonych_przed_terminem);
				macrosFullNames.Add("eZestawienieDokumentowNierozliczonychPrzedTerminemWszystkich", Properties.Resources.Makro_Zestawienie_wszystkich_dokumentów_nierozliczonych_przed_terminem);
			}

		}

		/// <summary>
		/// Each read creates new menu items with their own Click handlers; the Tag holds the macro
		/// key, not the caption.
		/// </summary>
		DXSubMenuItem Items
		{
			get
			{
				DXSubMenuItem parentItem = new DXSubMenuItem(Properties.Resources.Wstaw_makro_MenuCaption);
				foreach (var macro in macrosFullNames)
				{
					DXMenuItem item = new DXMenuItem(macro.Value);
					item.Click += Item_Click;
					item.Tag = macro.Key;
					parentItem.Items.Add(item);
				}

				return parentItem;
			}
		}

		/// <summary>
		/// WinForms counterpart of Items, used for the TextEdit context menu.
		/// </summary>
		System.Windows.Forms.MenuItem ItemsWin
		{
			get
			{
				System.Windows.Forms.MenuItem parentItem = new System.Windows.Forms.MenuItem(Properties.Resources.Wstaw_makro_MenuCaption);
				foreach (var macro in macrosFullNames)
				{
					System.Windows.Forms.MenuItem item = new System.Windows.Forms.MenuItem(macro.Value);
					item.Click += Item_Click;
					item.Tag = macro.Key;
					parentItem.MenuItems.Add(item);
				}

				return parentItem;
			}
		}

		/// <summary>
		/// Has no effect for the rich edit constructor; for a TextEdit it replaces any existing
		/// ContextMenu with one that holds only this submenu.
		/// </summary>
		void Build()
		{
			if (_TextEditControl!=null)
			{
				System.Windows.Forms.MenuItem item = ItemsWin;
				item.Tag = _TextEditControl;
				_TextEditControl.ContextMenu = new System.Windows.Forms.ContextMenu();
				_TextEditControl.ContextMenu.MenuItems.Add(item);
			}
		}
		/// <summary>
		/// A null Tag becomes an empty string, which AddToTextBox ignores.
		/// </summary>
		private void Item_Click(object sender, EventArgs e)
		{
			object tag = GetTag(sender);
			string item = string.Empty;
			if (tag != null)
				item = (string)tag;
			AddMacroToText(item);
		}
		/// <summary>
		/// Any sender that is not a DXMenuItem is cast to a WinForms MenuItem, so other sender
		/// types throw InvalidCastException.
		/// </summary>
		object GetTag(object sender)
		{
			object tag;
			if (sender is DXMenuItem)
				tag = ((DXMenuItem)sender).Tag;
			else
				tag = ((System.Windows.Forms.MenuItem)sender).Tag;
			return tag;
		}
		/// <summary>
		/// Shows a modal MacrosListView over the parent form, built from the same macro table; the
		/// chosen key is inserted when it raises Saved.
		/// </summary>
		private void InsertMacroClick(object sender, EventArgs e)
		{
			MacrosListView macrosUC = new MacrosListView(_context,macrosFullNames);
			macrosUC.Saved += MacrosUC_Saved;
			object tag = GetTag(sender);
			macrosUC.Tag = tag;
			
			_context.ViewManager.ShowModal(_parentForm, macrosUC);
		}
		private void MacrosUC_Saved(object sender, SavedEventArgs e)
		{
			MacrosListView macrosUC = (MacrosListView)sender;
			string item = macrosUC.SelectedItem;
			AddMacroToText(item);
		}
		/// <summary>
		/// The target is picked by which constructor set its control: a TextEdit takes precedence,
		/// otherwise the rich edit is used.
		/// </summary>
		private void AddMacroToText(string item)
		{
			if (_TextEditControl != null)
				AddToTextBox(item);
			else
				AddToRtf(item);
		}
		private void AddToRtf(string item)
		{
			// Inserts at the caret; the null-conditional does nothing when no rich edit control
			// was supplied.
			_richEditControl?.Document.InsertText(_richEditControl.Document.CaretPosition, "{" + item + "}");
		}

		private void AddToTextBox(string item)
		{
			if (item.IsNullOrEmpty())
				return;

			if (_TextEditControl != null)
			{
				int SelectionStart = _TextEditControl.SelectionStart;
				_TextEditControl.Text = _TextEditControl.Text.Insert(SelectionStart,"{" + item + "}");
				// Moves the caret past the inserted text, which is the key plus two braces. For
				// example, "eData" inserted at 3 becomes "{eData}" (7 characters), so the caret
				// lands at 3+5+2=10.
				_TextEditControl.SelectionStart = SelectionStart + item.Length + 2;
			}
		}
	}
}
