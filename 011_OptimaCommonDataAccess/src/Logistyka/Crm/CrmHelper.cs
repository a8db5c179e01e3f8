/*
 * Picks one of six period-wording resources from a repeat count and a period kind.
 */
using Optima.Common.DataAccess.Logistyka.Resources;

namespace Optima.Common.DataAccess.Logistyka.Crm {
	public class CrmHelper {
		public static string OdmianaWyrazuTygodnieCzyMiesiace(int powtarzajCo, int okresCyklu) {
			// Period 0 gives week wording and any other value gives month wording; counts 1, 2–4
			// and all others (0, negatives, 5+) each have their own form.
			return powtarzajCo switch {
				1 => okresCyklu == 0 ? CrmResources.FaCyklOkresCykluTydzien : CrmResources.FaCyklOkresCykluMiesiac,
				2 or 3 or 4 => okresCyklu == 0 ? CrmResources.FaCyklOkresCykluTygodnie : CrmResources.FaCyklOkresCykluMiesiace,
				_ => okresCyklu == 0 ? CrmResources.FaCyklOkresCykluTygodni : CrmResources.FaCyklOkresCykluMiesiecy
			};
		}
	}
}
