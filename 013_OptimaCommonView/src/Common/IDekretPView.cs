/*
 * Session view holding id and object pairs for Dekret, ZapisKPR and Ryczalt, plus the accountancy
 * type and a DekretReadOnly flag.
 */
using System;
using Optima.Common.View.Enums;

namespace Optima.Common.View.Common
{
	public interface IDekretPView : IView, ISessionView
	{
		bool DekretReadOnly { get; set; }
		int DekretId { get; set; }
		object Dekret { get; set; }
		AccountancyType TypKsiegowosci { get; set; }
        int KprId { get; set; }
        Object ZapisKPR { get; set; }
        int RycId { get; set; }
        Object Ryczalt { get; set; }
	}
}
