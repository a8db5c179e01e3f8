/*
 * COM-visible contract for a division record: its identity, name and address fields, an active
 * flag, plus hooks that load it from an ADODB Recordset and react to a save.
 */
using CDNBase;
using System.Collections;
using System.Runtime.InteropServices;
using System.Web.Services;
using ADODB;


namespace AdeClient
{
	[ComVisible(true)]
	[Guid("919B1981-BF64-4317-8017-EF3D600427F2")]
	public interface IDivision
	{
		/// <summary>
		/// Each member has a fixed DispId that late-bound COM callers dispatch by, so renumbering
		/// one breaks existing clients.
		/// </summary>
		[DispId(10)]
		int Id {get;set;}

		[DispId(102)]
		string Symbol {get;set;}

		[DispId(103)]
		string Name {get;set;}

		[DispId(104)]
		string Street {get;set;}

		[DispId(105)]
		string City {get;set;}

		[DispId(106)]
		string PostalCode {get;set;}

		[DispId(107)]
		string VoivodshipSymbol {get;set;}

		[DispId(108)]
		int Active {get;set;}

		[DispId(109)]
		object Bookmark {get;}

        /// <summary>
        /// Metoda wyznaczająca zapis biura online.
        /// </summary>
        [DispId(1991)]
        int ROSaveMode { get; set; }

       	[DispId(8)]
	    object State { get; set; }

		[DispId(7)]
		void InitializeRS(Recordset pRS, InitializeType _iReason, string _sPrefix, CDNBase.ICollection collection);
		
		[DispId(6)]
		void OnSave(SaveType _iAction);
	}
}
