/*
 * Contract for a licensed procedure: it reports its procedure ids and licenses, checks
 * eligibility, and runs with named parameters to produce an execution context.
 */
using CommandResultContracts;
using Optima.Common;
using Optima.Common.Licensing;
using System.Collections.Generic;

namespace CommandContracts
{
    internal interface ILicensedProcedure
    {
        #region Properties

        IReadOnlyCollection<ProcedureId> ProcedureIds();

        IReadOnlyCollection<License> Licenses();

        #endregion

        #region Methods

        IExecutionContext Execute(IDictionary<string, object> parameters, string name, string value);

        bool IsEligible();

        #endregion
    }
}
