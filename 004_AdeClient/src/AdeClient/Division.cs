/*
 * Holds one division's symbol, name, address, active flag and voivodship symbol, and binds the
 * object to an ADODB recordset for COM callers and scripts. An object is filled either with
 * defaults (Id -1, empty strings) or from a service DivisionInfo. InitializeRS then attaches the
 * recordset and remembers the current record's bookmark. State snapshots and restores that
 * recordset through RecordsetStateClass. The field properties are plain stored values, and the
 * shown code never copies them to or from the recordset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CDNBase;
using CDNLib;
using ADODB;
using Diagnostics2;

using AdeClient.AdminSrv;

namespace AdeClient
{
  /// <summary>
  /// Class Division represents a company division ("dywizja") backed by a database recordset.
  /// It is exposed to COM objects and scripts.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None), Guid("DC2DC4F8-0370-4c78-8E65-A1344C3B1BA0"), ComVisible(true)]
  [ComDefaultInterface(typeof(IDivision))]
  public class Division : IDivision, IInitializeRS, ISaveable, IStateable
  {
    /// <summary>
    /// Assigned only by InitializeRS and null until then, so State and Recordset depend on
    /// InitializeRS having been called first.
    /// </summary>
    private Recordset m_objRecordset;

    private int nID;
    private string nSymbol;
    private string nName;
    private string nStreet;
    private string nCity;
    private string nPostalCode;
    private int nActive;
    private string nVoivodshipSymbol;

    /// <summary>
    /// Both constructors set this to -1, and no other value is assigned in the shown code.
    /// </summary>
    private int nROSaveMode;
    /// <summary>
    /// Holds the bookmark of the record current at InitializeRS. It stays null if the first record
    /// passed was deleted.
    /// </summary>
    private object m_vBookmark;


    //------------------------------------------------------------------------------
    // Constructors

    /// <summary>
    /// Class constructor. Creates an empty object.
    /// </summary>
    public Division()
    {
      // Active is not set here, so it keeps the int default 0.
      Id = -1;
      ROSaveMode = -1;
      Symbol = "";
      Name = "";
      Street = "";
      City = "";
      PostalCode = "";
      VoivodshipSymbol = "";
    }

    /// <summary>
    /// Class constructor. Creates the object from the division data received from the service.
    /// </summary>
    public Division(DivisionInfo divisionInfo)
    {
      Id = divisionInfo.Id;
      Symbol = divisionInfo.Symbol;
      Name = divisionInfo.Name;
      Street = divisionInfo.Street;
      City = divisionInfo.City;
      PostalCode = divisionInfo.PostalCode;
      // The service flag is boolean but Active is an int, so true becomes 1 and false 0.
      Active = divisionInfo.Active ? 1 : 0;
      VoivodshipSymbol = divisionInfo.VoivodshipSymbol;
      ROSaveMode = -1;
    }

    //------------------------------------------------------------------------------
    // public Properties

    public int Id
    {
      get { return nID; }
      set { nID = value; }
    }

    public string Symbol
    {
      get { return nSymbol; }
      set { nSymbol = value; }
    }

    public string Name
    {
      get { return nName; }
      set { nName = value; }
    }

    public string Street
    {
      get { return nStreet; }
      set { nStreet = value; }
    }

    public string City
    {
      get { return nCity; }
      set { nCity = value; }
    }

    public string PostalCode
    {
      get { return nPostalCode; }
      set { nPostalCode = value; }
    }

    public string VoivodshipSymbol
    {
      get { return nVoivodshipSymbol; }
      set { nVoivodshipSymbol = value; }
    }

    public int Active
    {
      get { return nActive; }
      set { nActive = value; }
    }

    public int ROSaveMode
    {
      get { return nROSaveMode; }
      set { nROSaveMode = value; }
    }

    public Recordset Recordset
    {
      get { return m_objRecordset; }
    }

    /// <summary>
    /// Creates a snapshot of the current recordset state.
    /// </summary>
    public object State
    {
      get
      {
        // Each read builds a new snapshot, so two reads give independent state objects.
        RecordsetStateClass RsState = new RecordsetStateClass();
        RsState.Store(m_objRecordset);
        return RsState;
      }
      // The setter casts its value, so assigning anything other than a RecordsetStateClass throws
      // InvalidCastException.
      set
      {
        ((RecordsetStateClass)value).Restore(m_objRecordset);
      }
    }

    public object Bookmark
    {
      get 
      {
        return m_vBookmark;
      }
    }

    //------------------------------------------------------------------------------
    // Interface IInitializeRS implementation

    /// <summary>
    /// Initializes the object with the given recordset and remembers its bookmark.
    /// </summary>
    public void InitializeRS(Recordset pRS, InitializeType _iReason, string _sPrefix, ICollection collection)
    {
      Log.Trace("InitializeRS(" + pRS + ", " + _iReason.ToString() + ", " + _sPrefix + ")");
      m_objRecordset = pRS;

      // The bookmark is read only when the current record is not deleted. Otherwise m_vBookmark
      // keeps its earlier value.
      if (pRS.Status != (int)ADODB.RecordStatusEnum.adRecDBDeleted)
      {
        m_vBookmark = this.m_objRecordset.Bookmark;
      }
    }



    //------------------------------------------------------------------------------
    // Interface ISaveable implementation

    /// <summary>
    /// Called when the object is saved; only logs the action.
    /// </summary>
    public void OnSave(SaveType _iAction)
    {
      Log.Trace("OnSave(" + _iAction.ToString() + ")");
      // Saving changes no state here; the recordset is left as InitializeRS set it.
      return;
    }

  }
}
