/*
 * Wraps the SQL passed in through FromPresenter as a derived table named A and lists its rows
 * keyed by document type and id. The rate fields are declared as custom fields. AddCustomColumns
 * creates their columns together with the TypAndId key column, and ProcessRow fills that key for
 * each row, so GetRowKey and CreateKeyFilter can round-trip it. FromPresenter must be set before
 * the query is built.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.DataAccess.KasaBank
{
  public class MagazynWalutDSDataProvider : ListDataProviderBase
  {
    private String fromPresenter;
    /// <summary>
    /// Sorting by date and then by type and id makes the order repeatable among documents from the
    /// same day.
    /// </summary>
    private readonly string[] sorting = new string[] { "DataDok", "DokTyp", "DokID" };

    public MagazynWalutDSDataProvider(IDataContext dataContext) : base(dataContext) 
    {
      KeyFields = new string[] { "DokTyp", "DokID" };

      AddFields(new string[] { "Kwota", "KwotaSys", "KursNumer", "DataKur_RS", "KursL_RS", "KursM_RS", "PodTyp", "Wynagrodzenie", "DokNumer", "DokNumerPelny", "DataDok" });
      // These names are marked as custom fields, and their columns are created in
      // AddCustomColumns.
      DeclareCustomFields("KursNumer");
      DeclareCustomFields("TypKursuNazwa");
      DeclareCustomFields("DataKur");
      DeclareCustomFields("KursL");
      DeclareCustomFields("KursM");
      EnableRowProcessing = true;
    }

    public String FromPresenter
    {
      set { fromPresenter = value; }
    }

    protected override string From
    {
      get
      {
        // For example, "SELECT ..." becomes "(SELECT ...) as A", so the base query selects from it
        // like a table.
        return String.Format("({0}) as A", fromPresenter);
      }
    }

    protected override string[] DefaultSorting
    {
      get
      {
        return sorting;
      }
    }

    protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
    {
      base.AddCustomColumns(table, requiredFields, context);
      // Each column is added only if it is missing. The _RS rate columns get the same types as
      // their unsuffixed counterparts.
      table.Columns.AddIfNotContains("TypAndId", typeof(TypAndId));
      table.Columns.AddIfNotContains("TypKursuNazwa", typeof(String));
      table.Columns.AddIfNotContains("KursNumer", typeof(int));

      table.Columns.AddIfNotContains("DataKur", typeof(DateTime));
      table.Columns.AddIfNotContains("DataKur_RS", typeof(DateTime));
      table.Columns.AddIfNotContains("KursL", typeof(String));
      table.Columns.AddIfNotContains("KursL_RS", typeof(String));
      table.Columns.AddIfNotContains("KursM", typeof(decimal));
      table.Columns.AddIfNotContains("KursM_RS", typeof(decimal));
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // DokTyp and DokID are always loaded because ProcessRow casts both to build the key.
      fields.AddIfNotContains("DokTyp");
      fields.AddIfNotContains("DokID");
      fields.AddIfNotContains("TypKursuNazwa");
      fields.AddIfNotContains("KursNumer");
      fields.AddIfNotContains("DataKur_RS");
      fields.AddIfNotContains("KursL_RS");
      fields.AddIfNotContains("KursM_RS");
    }

    protected override void ProcessRow(ProcessRowEventArgs args)
    {
      base.ProcessRow(args);
      var typ = (int)args.Row["DokTyp"];
      var id = (int)args.Row["DokID"];
      // This column must exist already, which AddCustomColumns ensures.
      args.Row["TypAndId"] = new TypAndId(typ, id);
    }

    public override Object GetRowKey(DataRow row)
    {
      return row["TypAndId"];
    }

    protected override IFilterBuilder CreateKeyFilter(object value)
    {
      var key = (TypAndId)value;
      // Matches both id and type, the inverse of the key that GetRowKey returns.
      return DataContext.Where.Equals("DokID", key.Id).And.Equals("DokTyp", key.Typ);
    }
  }
}
