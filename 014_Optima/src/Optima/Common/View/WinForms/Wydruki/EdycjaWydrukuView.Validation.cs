/*
 * Event handlers for the printout editing form that validate required fields, keep the eTeczka
 * part dropdown in step with its checkbox, store the PDF merge choice on the printout, and decide
 * whether the flyout beak is shown for PDF export.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Helpers;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Wydruki
{
	public partial class EdycjaWydrukuView : OpEditForm, IEdycjaWydrukuView
	{
		/// <summary>
		/// Validates a required text field. Empty text cancels validation unless the printout is a
		/// Deklaracje printout (it has no definition). The icon is a warning only when EdycjaWydruku and mandatoryWarning are
		/// both set, otherwise critical.
		/// </summary>
		private void ValidateControl(Control sender, CancelEventArgs e, bool EdycjaWydruku)
		{
			if (sender.Text.IsNullOrEmpty() && printout.Typ != TypWydruku.Deklaracje)
			{
				e.Cancel = true;
				((IErrorControl)sender).AppendErrorMessage(Properties.Wydruki_Resources.Pole_nie_może_być_puste);
				((IErrorControl)sender).ErrorIcon = EdycjaWydruku && mandatoryWarning ? DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(ErrorType.Warning) : DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(ErrorType.Critical);
				return;
			}

			// A filled field clears every earlier message and resets the icon, so a field that was
			// empty and is now filled stops showing the error.
			e.Cancel = false;
			((IErrorControl)sender).RemoveAllErrorMessages();
			((IErrorControl)sender).ErrorIcon = DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(ErrorType.None);
		}

		private void OnFolderCheckChanged(object sender, EventArgs e)
		{
			if (checkBoxTen.Checked)
			{
				// Checking the box selects the default part and unlocks the dropdown; unchecking
				// sets it to 0 and locks it.
				dropDownFive.EditValue = Optima.Common.Logic.eTeczki.eTeczkiNarzedzia.CzescDomyslna;
				dropDownFive.ReadOnly = false;
			}
			else
			{
				dropDownFive.EditValue = 0;
				dropDownFive.ReadOnly = true;
			}

			// Parts are reloaded in both branches, after the dropdown value has changed.
			LoadETeczkaParts();
		}

		private void OnPdfCheckChanged(object sender, EventArgs e)
		{
			printout.LaczPDF = checkBoxNine.Checked;
			WlaczWylaczWydajnikPlikow();
		}

		private void ShowBeakIfNeeded(object sender, EventArgs e)
		{
			if (printView is Optima.Common.View.WinForms.Components.OpPrinting kontrolerWydruku)
			{
				Form form = kontrolerWydruku.ContainerControl?.FindForm();
				bool showPopup;
				// A null form fails both type checks, so no popup shows. Otherwise the popup needs
				// export enabled, PDF as the selected format, and either an OpEditForm or a
				// cascading printout on an OpListForm. It then follows ConcernsEmployeeView.
				if (exportEnabled
					&& dropDownThree.EditValue is UrzadzenieWydrukuFormatEksportu formatEksportu
					&& formatEksportu == UrzadzenieWydrukuFormatEksportu.PortableDocFormat
					&& (printout.Kaskadowy && form is OpListForm || form is OpEditForm))
					showPopup = kontrolerWydruku.ConcernsEmployeeView;
				else
					showPopup = false;

				if (showPopup)
					flyoutPanel.ShowBeakForm();
			}
		}
	}
}
