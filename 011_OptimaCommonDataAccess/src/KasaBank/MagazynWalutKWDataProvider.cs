/*
 * Lists rows from a caller-supplied SQL query, wrapped as a derived table aliased A and keyed by
 * the pair DokTyp and DokID. The query text has to be set through FromPresenter before From is
 * read; until then fromQuery is empty and From yields "() as A". During row processing, each row
 * gets a TypAndId object built from its DokTyp and DokID. GetRowKey returns that object, and
 * CreateKeyFilter turns it back into an SQL condition on both columns.
 */
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.DataAccess.KasaBank
{
  public class MagazynWalutKWDataProvider : ListDataProviderBase
  {
    /// <summary>
    /// Raw SQL text for the derived table. It starts empty and is changed only through
    /// FromPresenter.
    /// </summary>
    private string fromQuery = "";
    private readonly string[] sorted;

    public MagazynWalutKWDataProvider(IDataContext dataContext)
      : base(dataContext)
    {
      this.sorted = new string[3] { "DataDok", "DokTyp", "DokID" };
      this.KeyFields = new string[2] { "DokTyp", "DokID" };
      this.AddFields("Kwota", "KwotaSys", "KursNumer", "DataKur_RS", "KursL_RS", "KursM_RS", "PodTyp", "Wynagrodzenie", "DokNumer", "DokNumerPelny", "DataDok");
      this.DeclareCustomFields("KursNumer");
      this.DeclareCustomFields("TypKursuNazwa");
      this.DeclareCustomFields("DataKur");
      this.DeclareCustomFields("KursL");
      this.DeclareCustomFields("KursM");
      this.EnableRowProcessing = true;
    }

    public string FromPresenter
    {
      set
      {
        this.fromQuery = value;
      }
    }

    protected override string From
    {
      get
      {
        // For example, the value "SELECT ..." becomes "(SELECT ...) as A", so field names and
        // filters refer to the output columns of that query.
        return string.Format("({0}) as A", this.fromQuery);
      }
    }

    protected override string[] DefaultSorting
    {
      get
      {
        return this.sorted;
      }
    }

    protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
    {
      base.AddCustomColumns(table, requiredFields, context);
      // TypAndId is not read from the query. ProcessRow fills it for each row, and GetRowKey
      // returns it as the row key.
      table.Columns.AddIfNotContains("TypAndId", typeof (TypAndId));
      table.Columns.AddIfNotContains("TypKursuNazwa", typeof (string));
      table.Columns.AddIfNotContains("KursNumer", typeof (int));
      table.Columns.AddIfNotContains("DataKur", typeof (DateTime));
      table.Columns.AddIfNotContains("DataKur_RS", typeof (DateTime));
      table.Columns.AddIfNotContains("KursL", typeof (string));
      table.Columns.AddIfNotContains("KursL_RS", typeof (string));
      table.Columns.AddIfNotContains("KursM", typeof (Decimal));
      table.Columns.AddIfNotContains("KursM_RS", typeof (Decimal));
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      // DokTyp and DokID must always be loaded, because ProcessRow casts both of them to build the
      // key.
      fields.AddIfNotContains<string>("DokTyp");
      fields.AddIfNotContains<string>("DokID");
      fields.AddIfNotContains<string>("TypKursuNazwa");
      fields.AddIfNotContains<string>("KursNumer");
      fields.AddIfNotContains<string>("DataKur_RS");
      fields.AddIfNotContains<string>("KursL_RS");
      fields.AddIfNotContains<string>("KursM_RS");
    }

    protected override void ProcessRow(ProcessRowEventArgs args)
    {
      base.ProcessRow(args);
      // The direct casts throw if either column holds DBNull or a non-int value.
      int num1 = (int) args.Row["DokTyp"];
      int num2 = (int) args.Row["DokID"];
      args.Row["TypAndId"] = new TypAndId(num1, num2);
    }

    /// <summary>
    /// This key exists only after ProcessRow has run for the row, which is why the constructor
    /// enables row processing.
    /// </summary>
    public override object GetRowKey(DataRow row)
    {
      return row["TypAndId"];
    }

    protected override IFilterBuilder CreateKeyFilter(object value)
    {
      // The value must be a TypAndId like the one GetRowKey returns, or the cast throws. The
      // filter matches both columns of the two-field key declared in KeyFields.
      TypAndId typAndId = (TypAndId) value;
      return this.DataContext.Where.Equals("DokID", typAndId.Id).And.Equals("DokTyp", typAndId.Typ);
    }
  }
}
