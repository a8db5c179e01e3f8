/*
 * Implements a procedure registered under the srs_data id that checks one payroll month of one
 * year. ExecuteCore reports false if the "rok" or "miesiac" argument is missing or null. Otherwise
 * it converts both to int, opens an Optima session, and stores the outcome of
 * PayrollCalculator.CheckMonth in the result together with the month and the year.
 */
using System;
using CDNBase;

using Optima.Common;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Logic;
using Optima.Common.Licensing;
using System.Collections.Generic;

// SmartAssembly attribute to set.
[global::SmartAssembly.Attributes.DoNotPrune]
[global::SmartAssembly.Attributes.DoNotPruneType]
internal class MonthlyPayrollProcedure : ProcedureBase<ProcedureResult>
{
    public override System.Collections.Generic.IReadOnlyCollection<ProcedureId> ProcedureIds()
    {
        return new ProcedureId[1] { ProcedureId.srs_data };
    }

    public override System.Collections.Generic.IReadOnlyCollection<License> RequiredLicenses()
    {
         return new License[2] { License.Jpk, License.ElektornicznaObslugaDokumentow };
    }

    /// <summary>
    /// A key that is present with a null value counts the same as an absent key.
    /// </summary>
    private static bool HasValue(System.Collections.Generic.IDictionary<string, object> args, string key)
    {
        if (args.ContainsKey(key) && args[key] != null)
            return true;
        else
            return false;
    }

    protected override void ExecuteCore(System.Collections.Generic.IDictionary<string, object> args, ProcedureResult result)
    {
        if (!HasValue(args, "rok"))
        {
            result.SetResult(false);
            return;
        }

        if (!HasValue(args, "miesiac"))
        {
            result.SetResult(false);
            return;
        }

        // Convert.ToInt32 throws for non-numeric values, because the checks above test only that
        // the values are present.
        int rok = Convert.ToInt32(args["rok"]);
        int miesiac = Convert.ToInt32(args["miesiac"]);

        PayrollCalculator mo = new PayrollCalculator(this.Context);

        using (AdoSessionClass iniSession = Context.OptimaAccess.CreateSession() as AdoSessionClass)
        {
            // CheckMonth takes the month before the year. The session is disposed when the using
            // block ends, after the result has been filled.
            result.SetResult(mo.CheckMonth(iniSession , miesiac , rok));
            result.SetMiesiac(miesiac);
            result.Rok = rok;
        }
    }
}
