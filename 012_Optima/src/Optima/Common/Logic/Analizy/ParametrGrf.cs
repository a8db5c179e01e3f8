/*
 * Exposes a name and value pair of strings to COM through IParametrGrf. Both fields start null
 * because the constructor sets nothing.
 */
using System;
using System.Runtime.InteropServices;
using CDNBase;
using CDNLib;
using ADODB;

namespace Optima.Common.Logic.Analizy
{
	/////////////////////////////////////////////////////////////////////////
	[ComVisible(true)]
	[Guid("09E2EA61-AEE4-4c1c-ABBB-30C9EEF11BC4")]
	[ProgId("CDN.ParametrGrf")]
	[ComDefaultInterface(typeof(IParametrGrf))]
	[ClassInterface(ClassInterfaceType.None)]
	public class ParametrGrf : IParametrGrf
	{
		/////////////////////////////////////////////////////////////////////
		//	zmienne prywatne
		/////////////////////////////////////////////////////////////////////
		private string mNazwa;
		private string mWartosc;

		/////////////////////////////////////////////////////////////////////
		//	konstruktor
		/////////////////////////////////////////////////////////////////////
		public ParametrGrf()
		{
		}

		/////////////////////////////////////////////////////////////////////
		//	metody i właściwości IParametrGrf
		/////////////////////////////////////////////////////////////////////
		public string Nazwa { 
			get
			{
				return mNazwa;
			}
			// The value is stored as given, with no check, so null is accepted.
			set
			{
				mNazwa = value;
			}
		}
		public string Wartosc { 
			get
			{
				return mWartosc;
			}
			// Same as Nazwa: stored unchanged, and null stays null.
			set
			{
				mWartosc = value;
			}
		}
	}
}
