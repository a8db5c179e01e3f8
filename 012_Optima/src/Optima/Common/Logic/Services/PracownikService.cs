/*
 * Loads a COM object for an entity of a given PodmiotType and id through a session, using the
 * ClassId tables to pick the class and build the selector string. For Employee and Collaborator,
 * the loaded worker can yield itself or one of its payouts or contracts, matched by objId and
 * chosen by objOptimaType. Any COMException raised while loading or searching produces a null
 * result.
 */
using System;
using System.Linq;

using Optima.Common.Enums;

namespace Optima.Common.Logic.Services
{
	public class PracownikService
	{
		public object Create(CDNBase.ISession session, PodmiotType typ, int id, DateTime dateTime)
		{
			return Create(session, typ, id, dateTime, 0, 0);
		}

		public object Create(CDNBase.ISession session, PodmiotType typ, int id, DateTime dateTime, OptimaType objOptimaType, int objId)
		{
			// A zero entity type or id means there is nothing to load, so null is returned without a COM
			// call.
			if (typ == 0 || id == 0)
			{
				return null;
			}
			
			object podmiot = null;
			try
			{
				var classId = ClassId.Podmiot[typ];
				var selector = $"{ClassId.PodmiotSelector[typ]}={id}";
				if (typ == PodmiotType.Employee || typ == PodmiotType.Collaborator)
				{
					var pracownik = (CDNPrac.IPracownik)session.CreateObject(classId, selector);
					if (pracownik != null)
					{
						switch (objOptimaType)
						{
							case OptimaType.Umowa:
								podmiot = pracownik;
								break;
							case OptimaType.Wyplata:
								// For a worker, an objId with no matching item, or an
								// objOptimaType outside these cases, leaves podmiot null.
								if (pracownik.Wyplaty.Count > 0 && pracownik.Wyplaty.Cast<CDNWypb.IWyplata>().Any(item => item.ID == objId))
									podmiot = pracownik.Wyplaty.Cast<CDNWypb.IWyplata>().First(item => item.ID == objId);
								break;
							case OptimaType.Wynagrodzenie:
								if (pracownik.Umowy.Count > 0 && pracownik.Umowy.Cast<CDNPrac.IUmowa>().Any(umowa => umowa.ID == objId))
									podmiot = pracownik.Umowy.Cast<CDNPrac.IUmowa>().First(umowa => umowa.ID == objId);
								break;
						}
					}
				}
				else
				{
					podmiot = session.CreateObject(classId, selector);
				}
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				podmiot = null;
			}

			return podmiot;
		}

	}
}
