/*
 * Lists documents with their attributes, one row per document and attribute, by left-joining the
 * attribute tables onto the document view. Each row gets a TypAndIdAndAtrID key built from type,
 * document id and attribute row id. The key filter, however, compares type and id only.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
  public class DokListaWgAtrybutowDataProvider : DokListaDataProviderBase
  {
    public DokListaWgAtrybutowDataProvider(IDataContext dataContext)
      : base(dataContext, "DnV")
    {
      // ProcessRow and CreateKeyFilter read these by index, so the order type, id, attribute row
      // id must stay as it is.
      KeyFields = ValidKeyFields;

      AddExpression(Prefix + "_NumerPelny", "NumerPelny");

      AddFields("DaT_DaTId", "DaT_Kod", "DaT_WartoscTxt");
      AddExpression(SqlExpressions.SqlAtrybutWartosc(), "AtrybutWartosc");
    }

    public DokListaWgAtrybutowDataProvider(IDataContext dataContext, bool forPrinting)
      : this(dataContext)
    {
      if (forPrinting)
      {
        // Style 120 is yyyy-mm-dd hh:mi:ss; VARCHAR(10) keeps only the date part. Identyfikator
        // for type 1 and id 42 is 1|42.
        AddExpression("Convert(VARCHAR(10)," + Prefix + "_DataDok, 120)", "DataDok");      
        // Identyfikator = Typ + "|" + DoNID
        AddExpression("LTrim(Str(" + Prefix + "_Typ)) + '|' + LTrim(Str(" + Prefix + "_DoNID))", "Identyfikator");
      }
    }

      protected override string From
    {
      get
      {
          StringBuilder sb = new StringBuilder(" CDN.DokNagView A");
        // The header table gives DoN_TS_Export, which the base fields and the StatusE expression read.
        sb.Append(" JOIN cdn.DokNag D ON D.DoN_DoNID = A." + Prefix + "_DoNID");
        // Left joins keep documents that have no attributes, with a NULL DaT_DaTId; attributes are
        // joined only for type 1 documents.
        sb.Append(" LEFT OUTER JOIN CDN.DokAtrybuty B ON B.DaT_DoNId = A."+Prefix+"_DoNId AND "+Prefix+"_Typ = 1");
        sb.Append(" LEFT OUTER JOIN CDN.DefAtrybuty C ON C.DeA_DeAId = B.DaT_DeAId");

        if (!string.IsNullOrEmpty(WatekMailFiltr))
        {
            // Applies the same mail-thread narrowing as the base class, because this From replaces
            // the base join entirely.
            sb.Append(MailWiadomosciJoinString());
        }
      
        return sb.ToString();
      }
    }

    [Localizable(false)]
    protected string[] ValidKeyFields
    {
      get { return new[] {Prefix + "_Typ", Prefix + "_DoNID", "DaT_DaTId"}; }
    }

    protected override void UpdateRequiredFields(IList<string> fields)
    {
      base.UpdateRequiredFields(fields);
      fields.AddIfNotContains("DaT_DaTId");
    }

    protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
    {
      base.AddCustomColumns(table, requiredFields, context);
      table.Columns.AddIfNotContains(KeyFieldColumnName, typeof(TypAndIdAndAtrID));
    }

    protected override void ProcessRow(ProcessRowEventArgs args)
    {
      base.ProcessRow(args); 
      
      var typ = args.Row.GetIntOrDefault(KeyFields[0]);
      var id = args.Row.GetIntOrDefault(KeyFields[1]);
      var attId = args.Row.GetIntOrDefault(KeyFields[2]);
      args.Row[KeyFieldColumnName] = new TypAndIdAndAtrID(typ, id, attId);
    }

    protected override IFilterBuilder CreateKeyFilter(object value)
    {
      var ids = (TypAndIdAndAtrID)value;
      // Only type and id are compared, so the filter matches every attribute row of that document,
      // not just the row the key came from.
      return DataContext.Where.Equals(KeyFields[0], ids.Typ).And.Equals(KeyFields[1], ids.Id);
    }
  }
}
