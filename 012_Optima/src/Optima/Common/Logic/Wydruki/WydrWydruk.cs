/*
 * Exposes over COM a printout set (ZestawWydrukow) chosen by ZrodloID, where 0 means standard, and
 * by ID. WczytajDane loads the set and copies its name into Nazwa.
 */
using System;
using System.Runtime.InteropServices;
using CDNLib;

namespace Optima.Common.Logic.Wydruki
{
	[Guid("B444D15D-2130-473e-9CEB-6A01D16813C5")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CDN.WydrWydruk")]
	[ComDefaultInterface(typeof(IWydrWydruk))]
	[ComVisible(true)]
	public class WydrWydruk : IWydrWydruk
	{
		#region Atrybuty
		private string m_connectString;
		private string m_globalADOConnectString;
		private int m_zrodloID;
		private int m_ID;
		private string m_nazwa;
		private CDNLib.Dictionary m_formaty;
		private ZestawWydrukow m_Wydruk;

		#endregion

		public WydrWydruk()
		{
			m_connectString = string.Empty;
			m_globalADOConnectString = string.Empty;
			m_nazwa = string.Empty;
		}
		#region  IWydrWydruk Members
		public string ConnectString {
			get { return m_connectString; }
			set { m_connectString = value; }
		}
		public string GlobalADOConnectString {
			get { return m_globalADOConnectString; }	
			set { m_globalADOConnectString = value; }	
		}
		public int ZrodloID {
			get {return m_zrodloID;}
			set {m_zrodloID = value;}
		}
		public int ID {
			get {return m_ID;}
			set {m_ID = value;}
		}
		public string Nazwa {
			get {return m_nazwa;}
		}
		public CDNLib.Dictionary WydrFormaty {
			get {return m_formaty;}
		}
		public void WczytajDane(int procID, int kontekstID) {
			// An existing set is reused only while its standard flag and ID still match the
			// current properties; otherwise a new one is built. Data is reloaded and Nazwa
			// refreshed on every call.
			if (m_Wydruk == null || m_Wydruk.Standardowy != (m_zrodloID == 0) || m_Wydruk.ID != m_ID ) 
				m_Wydruk = new ZestawWydrukow(m_zrodloID == 0, m_ID);

			m_Wydruk.LadujDaneKompletne(false);
			m_nazwa = m_Wydruk.Nazwa;
		}
		#endregion

	}
}
