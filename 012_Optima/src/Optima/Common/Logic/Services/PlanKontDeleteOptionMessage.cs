/*
 * Builds a user-facing message for the PlanKontDeleteOption given to the constructor. It picks the
 * matching localized resource string and wraps it in a prefix and suffix supplied by the caller.
 */
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Services
{
    using Resources = Optima.Common.Logic.Properties.Resources;
	public class PlanKontDeleteOptionMessage
	{
		protected PlanKontDeleteOption deleteOption;

		public PlanKontDeleteOptionMessage(PlanKontDeleteOption DeleteOption)
		{
			deleteOption = DeleteOption;
		}

		/// <summary>
		/// Zwraca wiadomość opisującą rodzaj kasowania planu kont, uwzględnia zdefiniowane przedrostki i przyrostki do komunikatów
		/// </summary>
		/// <param name="Prefix">Komunikat poprzedzający</param>
		/// <param name="Sufix">Komunikat następujący</param>
		public string Message(string Prefix, string Sufix)
		{
			string message = "";
			// An option value that no case matches leaves message empty, so the result is just
			// Prefix plus Sufix. A null Prefix or Sufix concatenates as an empty string.
			switch (deleteOption)
			{
				case PlanKontDeleteOption.All:
					message = Resources.PlanKontDeleteOptionMessage__wszystkie;
					break;
				case PlanKontDeleteOption.Disabled:
					message = Resources.PlanKontDeleteOptionMessage__nieaktywne;
					break;
				case PlanKontDeleteOption.WithNullBalance:
					message = Resources.PlanKontDeleteOptionMessage__slownikowe_majace_zerowe_saldo_w_poprzednim_okresie_obrachunkowym;
					break;
				case PlanKontDeleteOption.WithNullBalanceAndDisabled:
					message = Resources.PlanKontDeleteOptionMessage__nieaktywne__oraz__slownikowe__majace_zerowe_saldo_w_poprzednim_okresie_obrachunkowym;
					break;
			}

			return Prefix + message + Sufix;
		}
	}
}
