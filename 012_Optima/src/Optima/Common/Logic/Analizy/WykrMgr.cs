using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Optima.Common;
using CDNBase;
using CDNLib;
using Optima.Printing;

namespace Optima.Common.Logic.Analizy
{
	/////////////////////////////////////////////////////////////////////
	[ComVisible(true)]
	[Guid("013DF820-AC39-4068-A072-786121BEBB95")]
	[ProgId("CDN.WykrMgr")]
	[ComDefaultInterface(typeof(IWykrMgr))]
	[ClassInterface(ClassInterfaceType.None)]
	public class WykrMgr : IWykrMgr
	{
		//zmienne prywatne
		//Obiekt Login
		private ILogin mLogin;
		//Obiekt Connection
		private ADODB.Connection mConnection;
		//ProcedureID
		private int mProcID;
		//KontekstID
		private int mKontekstID;
		//DomyslnyZrodloID
		private int mDomyslnyZrodloID;
		//DomyslnyWykresID
		private int mDomyslnyWykresID;
		//WykresyStartowe
		private CDNLib.Dictionary mWykresyStartowe;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public WykrMgr()
		{}

		//deklaracje właściwości

		/// <summary>
		/// Obiekt Login, reprezentuje działającą sesję
		/// </summary>
		public ILogin Login
		{
			// Stored as given, with no null check.
			get{ return this.mLogin; }
			set{ this.mLogin = value;	}
		}

		/// <summary>
		/// Obiekt połączenia z bazą
		/// </summary>
		public ADODB.Connection Connection
		{
			get{ return this.mConnection; }
			set{ this.mConnection = value; }
		}

		/// <summary>
		/// Procedure Id
		/// </summary>
		public int ProcID
		{
			get	{return this.mProcID;}
			set	{this.mProcID = value;}
		}
		/// <summary>
		/// Kontekst Id
		/// </summary>
		public int KontekstID
		{
			get	{return this.mKontekstID;}
			set	{this.mKontekstID = value;}
		}
		/// <summary>
		/// Domyślny Zródło Id
		/// </summary>
		public int DomyslnyZrodloID
		{
			// Has no setter and is never assigned here, so it stays 0.
			get	{return this.mDomyslnyZrodloID;}
		}
		/// <summary>
		/// Domyślny WykresID
		/// </summary>
		public int DomyslnyWykresID
		{
			// Has no setter and is never assigned here, so it stays 0.
			get	{return this.mDomyslnyWykresID;}
		}
		/// <summary>
		/// Kolekcja Wykresów
		/// </summary>
		public CDNLib.Dictionary WykresyStartowe
		{
			// Has no setter and is never assigned here, so it stays null.
			get	{return this.mWykresyStartowe;}
		}	
	}
}
