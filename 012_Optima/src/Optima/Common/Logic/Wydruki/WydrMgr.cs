/*
 * Exposes over COM which printout is the default for a procedure and context, using a
 * ManagerWydrukow. The first assignment of ProcID or KontekstID creates the manager from both
 * current values, and later assignments update it. The Domyslny getters read the manager, so one
 * of those two properties must be set first.
 */
using System;

using System.Runtime.InteropServices;
using CDNLib;
using Optima.Common.Logic;
using Dict = CDNLib.Dictionary;

namespace Optima.Common.Logic.Wydruki
{
	[Guid("0B5A2F09-085A-4f6d-8544-CF33E434CB7A")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CDN.WydrMgr")]
	[ComDefaultInterface(typeof(IWydrMgr))]
	[ComVisible(true)]
	public class WydrMgr : IWydrMgr
	{
		#region Atrybuty
		private string m_connectString;
		private string m_globalADOConnectString;
		private ManagerWydrukow m_Manager;
		private int m_procID;
		private int m_kontekstID;
		#endregion

		public WydrMgr()
		{
			m_connectString = string.Empty;
			m_globalADOConnectString = string.Empty;
		}

		#region  IWydrMgr Members
		public string ConnectString {
			get { return m_connectString; }
			set { m_connectString = value; }
		}
		public string GlobalADOConnectString {
			get { return m_globalADOConnectString; }
			set { m_globalADOConnectString = value; }
		}
		/// <summary>
		/// If ProcID is set first, the manager is built with context 0, and a later KontekstID
		/// assignment only updates KontID.
		/// </summary>
		public int ProcID {
			get { return m_procID; }
			set { 
				m_procID = value;
                if (m_Manager == null)
                    KreujManager();
                else
				    m_Manager.ProcID = (Optima.Common.ProcedureId)m_procID;
			}
		}
		public int KontekstID {
			get { return m_kontekstID; }
			set { 
				m_kontekstID = value;
                if (m_Manager == null)
                    KreujManager();
                else
				    m_Manager.KontID = m_kontekstID;
			}
		}
		/// <summary>
		/// Returns 0 for a standard default printout and 1 for a defined one. It throws a
		/// NullReferenceException if the manager has not been created yet.
		/// </summary>
		public int DomyslnyZrodloID {
			get 
            { 
                if (m_Manager.DomyslnyWydruk.Standardowy)
			    {
			        return 0; //wydruk standardowy
			    }
			    else 
			    {
				    return 1; //wydruk definiowany
			    }
			}
		}
		public int DomyslnyWydrukID {
			get { return m_Manager.DomyslnyZestaw.ID; }
		}
		public int DomyslnyFormatID {
			get { return m_Manager.DomyslnyWydruk.ID; }
		}
        void KreujManager()
        {
            m_Manager = new ManagerWydrukow((Optima.Common.ProcedureId)m_procID, m_kontekstID, RodzajeWydrukow.Wszystkie, null);
        }
		/// <summary>
		/// WydrWydrukiStartowe always returns null, and Odswiez has no body.
		/// </summary>
		public Dict WydrWydrukiStartowe {
			get { return null; }
		}
		public void Odswiez()
		{
		}
		#endregion

	}
}
