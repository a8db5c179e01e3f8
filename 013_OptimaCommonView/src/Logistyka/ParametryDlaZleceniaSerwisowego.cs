using Optima.Common.Logic;

namespace Optima.Common.View.Logistyka
{
	/// <summary>Parametry przekazywane do formatki edycji zlecenia serwisowego zawieraj¹ce wartości domyślne dla zalecnia serwisowego</summary>
	public class ParametryDlaZleceniaSerwisowego
	{
		/// <summary>Id operatora, który jest prowadz¹cy (wwz. Prcid)</summary>
		public int ProwadzacyId { get; set; }
		/// <summary>Typ serwisanta (KASoKh)</summary>
		public PodmiotType SerwisantTyp { get; set; }
		/// <summary>Id serwisanta (KAid)</summary>
		public int SerwisantId { get; set; }
		/// <summary>Id magazynu serwisowego (Mag_MagId)</summary>
		public int MagazynSerwisowyId { get; set; }
		/// <summary>Id magazynu, z jakiego będą wykorzystywane części (PzE_MagIdZ)</summary>
		public int MagazynCzesciId { get; set; }
		/// <summary>Flaga, informujący o tym czy można będzie danego zlecenia edytować. Domyślnie true</summary>
		public bool PrawoDodawaniaZlecen { get; set; }

		/// <summary>
		/// The edit permission defaults to true when not given.
		/// </summary>
		public ParametryDlaZleceniaSerwisowego(int prowadzacyId, PodmiotType serwisantTyp, int serwisantId, int magazynSerwisowyId, int magazynCzesciId, bool prawoDodawaniaZlecen = true)
		{
			this.ProwadzacyId = prowadzacyId;
			this.SerwisantTyp = serwisantTyp;
			this.SerwisantId = serwisantId;
			this.MagazynSerwisowyId = magazynSerwisowyId;
			this.MagazynCzesciId = magazynCzesciId;
			this.PrawoDodawaniaZlecen = prawoDodawaniaZlecen;
		}
	}
}
