/*
 * Widens the parent filter so that, besides the contractor's own entries, it also lists entries of
 * type 1114 whose ROP_ObiektID is the KnO_KnoId of one of the contractor's KntOsoby rows.
 */
namespace Optima.Common.DataAccess.Common
{
	public class RejestrOperacjiKntDataProvider : RejestrOperacjiDokumentListaDataProvider
	{
		public RejestrOperacjiKntDataProvider(IDataContext dataContext, bool useConfigDb, int dokumentTyp, int dokumentId)
			: base(dataContext, useConfigDb, dokumentTyp, dokumentId)
		{
		}

		protected override string MandatoryFilter
		{
			get
			{
				return string.Format(
					"(ROP_ObiektTyp={0} AND ROP_ObiektID={1}) OR (ROP_ObiektTyp=1114 AND ROP_ObiektID IN (SELECT KnO_KnoId FROM [CDN].[KntOsoby] WHERE KnO_KntId = {1}))",
					this.dokumentTyp,
					this.dokumentId
				);
			}
		}
	}
}
