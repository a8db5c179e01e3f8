using Optima.Common.Helpers;
using Optima.Common.Logic.Properties;
using System.Collections.Generic;

namespace Optima.Common.Logic.Services
{
    using Resources = Optima.Common.Logic.Properties.Resources;
	/// <summary>
	/// Klasa zwracajaca kolekcje (slownik) z przygotowanym interfejsem Combo Box'a dla wybranego typu.
	/// </summary>
	public class DropItemsHelper
	{
		/// <summary>
		/// Zwraca obiekt przygotowany dla Combo z wyrazami: pierwszy, drugi, trzeci, czwarty, ostatni.
		/// </summary>
		public IDictionary<int, string> PierszyDrugiTrzeciCzwarty(bool addLast = true)
		{
			// Keys 1 to 4 match the ordinal position chosen in the combo.
			var dropItems = new Dictionary<int, string>
			{
				{ 1, Resources.Pierwszy_a},
				{ 2, Resources.Drugi_a},
				{ 3, Resources.Trzeci_a},
				{ 4, Resources.Czwarty_a}
			};

			if (addLast)
			{
				// The last option uses int.MaxValue as its key so it can never clash with an
				// ordinal position.
				dropItems.Add(int.MaxValue, Resources.Ostatni_a);
			}

			return dropItems;
		}

		/// <summary>
		/// Zwraca obiekt przygotowany dla Combo z miesiacami
		/// </summary>
		public IDictionary<int, string> Months
		{
			get
			{
				var dropItems = new Dictionary<int, string>();
				// Keys run 1 to 12, one per month, with each name taken from TimeHelper.
				for (int i = 0; i < 12; i++)
				{
					dropItems.Add(i + 1, TimeHelper.IntToMonth(i + 1, true));
				}

				return dropItems;
			}
		}

		/// <summary>
		/// Zwraca obiekt przygotowany dla Combo z dniami tygodnia
		/// </summary>
		public IDictionary<int, string> Days
		{
			get
			{
				var dropItems = new Dictionary<int, string>();
				// Keys here run 0 to 6, while TimeHelper receives 1 to 7, so key 0 shows the name
				// TimeHelper returns for day 1.
				for (int i = 0; i < 7; i++)
				{
					dropItems.Add(i, TimeHelper.IntToWeekDay(i + 1, true));
				}

				return dropItems;
			}
		}
	}
}
