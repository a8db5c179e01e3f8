/*
 * Attribute that ties a class to one procedure id; at most one is allowed per class, and derived
 * classes do not inherit it.
 */
using System;

namespace Optima.Common
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class ProcedureAttribute : Attribute
	{
		private ProcedureId _procedureId;

		public ProcedureAttribute(ProcedureId procedureId)
		{
			_procedureId = procedureId;
		}

		public ProcedureId ProcedureId
		{
			get
			{
				return _procedureId;
			}
			set
			{
				_procedureId = value;
			}
		}
	}
}
