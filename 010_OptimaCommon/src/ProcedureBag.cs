/*
 * XML root that holds the procedure list and keeps an id lookup in step with it, so procedures can
 * be found by numeric or typed id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Optima.Common
{
	[XmlType("Root")]
	public class ProcedureBag
	{
		private ProcedureInfo[] _procedures;
		private Dictionary<int, ProcedureInfo> _proceduresDictionary;

		[XmlArrayItem(typeof(ProcedureInfo))]
		public ProcedureInfo[] Procedures
		{
			get
			{
				return _procedures;
			}
			set
			{
				_procedures = value;
				// Every set rebuilds the lookup, and duplicate ids throw. GetProcedure needs this
				// setter to have run first.
				_proceduresDictionary = _procedures.ToDictionary(p => p.Id);
			}
		}

		public ProcedureInfo GetProcedure(int id)
		{
			ProcedureInfo procedure;
			return _proceduresDictionary.TryGetValue(id, out procedure) ? procedure : null;
		}

		public ProcedureInfo GetProcedure(ProcedureId id)
		{
			return GetProcedure((int) id);
		}
	}
}
