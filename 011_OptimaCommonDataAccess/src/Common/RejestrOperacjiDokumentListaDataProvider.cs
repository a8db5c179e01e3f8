/*
 * Lists the operation-log entries for one object, identified by type and id, with each operation's
 * name in the current UI language.
 */
namespace Optima.Common.DataAccess.Common
{
	using System.Threading;

	public class RejestrOperacjiDokumentListaDataProvider : ListDataProviderBase
	{
		public RejestrOperacjiDokumentListaDataProvider(IDataContext dataContext, bool useConfigDb, int dokumentTyp, int dokumentId)
			: base(dataContext, useConfigDb)
		{
			this.KeyField = "ROP_ROPID";
			this.AddFields(new[] { "ROP_ObiektID", "ROP_ObiektTyp", "ROP_ObiektNazwa", "ROP_Data", "ROP_Operator", "ROP_OperacjaTyp", "ROP_Opis" });
			this.AddExpression("ISNULL(ROPTOp_Nazwa, '')", "OperacjaNazwa");
			this.dokumentTyp = dokumentTyp;
			this.dokumentId = dokumentId;
			// The culture is read once here, so later culture changes do not alter this instance's
			// join. A missing translation gives NULL, which the OperacjaNazwa expression turns
			// into ''.
			this.lcid = Thread.CurrentThread.CurrentUICulture.LCID;
		}

		protected override string From
		{
			get
			{
				return "CDN.RejestrOperacji A " +
					"LEFT JOIN CDN.RejestrOperacjiTypyOperacji B ON ROP_OperacjaTyp = ROPTOp_Typ AND ROPTOP_Jezyk=" + this.lcid.ToString();
			}
		}

		protected override string MandatoryFilter
		{
			get
			{
				return string.Format("ROP_ObiektTyp={0} AND ROP_ObiektID={1}", this.dokumentTyp, this.dokumentId);
			}
		}
		private readonly int lcid;

		protected readonly int dokumentTyp;
		protected readonly int dokumentId;
	}
}
