/*
 * Declares a managed wrapper for a COM object class: constructing UzytkownikKontaClass creates the
 * coclass named by the Guid attribute, and each extern member forwards to it, with failing
 * HRESULTs raised as COMException. A session comes in through InitializeSession, a parent through
 * InitializeParent, and row data through InitializeRS. InitializeRS takes a Recordset, an
 * InitializeType reason, a prefix string and an owning ICollection. Values are read through
 * get-only properties. Saving goes through OnSave, and deletion through the WillDelete and
 * DeleteCompleted calls. Several members are explicit interface implementations and are reachable
 * only after casting to that interface.
 */
using ADODB;
using CALREBEXBase;
using CALREBEXLib;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenleTro;

/// <summary>
/// ClassInterfaceType.None means no class interface is generated, so only the listed interfaces
/// expose members.
/// </summary>
[Guid("75B34E8E-CCF0-41FF-8056-F71C8E5612A0")]
[ClassInterface(ClassInterfaceType.None)]
[ComImport]
[TypeLibType(TypeLibTypeFlags.FCanCreate)]
public class UzytkownikKontaClass : IUzytkownikKonta, UzytkownikKonta, IProvideClassInfo, IProvideClassInfo2, ISupportErrorInfo, IInitializeSession, IInitializeRS, ISessionable, ISaveable, IIdentity, IOptimaObjectTypeInfo, IStateable, IVerifiable, IOnDeleteObject
{
    /// <summary>
    /// DispId 9 binds this public Verify to the class's own dispatch interface. Calls through
    /// IVerifiable use the explicit Verify further down.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(9)]
    public virtual extern void Verify();

    /// <summary>
    /// The parent is passed as a late-bound IDispatch, so any automation object can be supplied.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(14)]
    public virtual extern void InitializeParent([In][MarshalAs(UnmanagedType.IDispatch)] object _rParent);

    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetGUID([In] uint dwGuidKind, out Guid pGUID);

    /// <summary>
    /// The result is declared void, so only a failing HRESULT is visible to C# callers, as an
    /// exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void InterfaceSupportsErrorInfo([In] ref Guid riid);

    /// <summary>
    /// The returned SessionType value comes from the COM object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern SessionType InitializeSession([In][MarshalAs(UnmanagedType.Interface)] ISession pSession);

    /// <summary>
    /// The collection parameter is the CALREBEXBase ICollection interface, not
    /// System.Collections.ICollection.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void InitializeRS([In][MarshalAs(UnmanagedType.Interface)] Recordset pRS, [In] InitializeType _iReason, [In][MarshalAs(UnmanagedType.BStr)] string _sPrefix, [In][MarshalAs(UnmanagedType.Interface)] ICollection _pCollection);

    public virtual extern Recordset Recordset
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    /// <summary>
    /// Explicit implementation: the session can be read only through an ISessionable reference.
    /// </summary>
    extern ISession ISessionable.Session
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void RemoveObjectsFromSession();

    /// <summary>
    /// Readable and writable only through an ISaveable reference.
    /// </summary>
    extern int ISaveable.ROSaveMode
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        set;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void OnSave([In] SaveType _iAction);

    /// <summary>
    /// ID is implemented explicitly for both IIdentity and IOptimaObjectTypeInfo, so the class has
    /// no public ID. Callers must cast to one of the two interfaces to read it.
    /// </summary>
    extern int IIdentity.ID
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern int Type
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern int SubType
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    extern int IOptimaObjectTypeInfo.ID
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern string Name
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    public virtual extern string Description
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    /// <summary>
    /// The COM DATE value is converted to a DateTime by the marshaller. The same applies to
    /// DateLimit and BirthDate.
    /// </summary>
    public virtual extern DateTime Date
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern DateTime DateLimit
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern int SubjectType
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern int SubjectId
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Value is a double and Currency is a separate BSTR.
    /// </summary>
    public virtual extern double Value
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern string Currency
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    public virtual extern string EMailTo
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    public virtual extern string EMailCC
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    public virtual extern int ModOpeId
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern string FullNumber
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    public virtual extern DateTime BirthDate
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    public virtual extern string Pesel
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    public virtual extern string PasswordForPrintout
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
    }

    /// <summary>
    /// State is exchanged as IDispatch in both directions and is reachable only through IStateable.
    /// </summary>
    extern object IStateable.State
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: MarshalAs(UnmanagedType.IDispatch)]
        set;
    }

    /// <summary>
    /// Explicit IVerifiable entry. It is separate from the public Verify with DispId 9 above.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void IVerifiable.Verify();

    /// <summary>
    /// WillDelete and DeleteCompleted receive the collection as IDispatch, not as a typed
    /// ICollection.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void WillDelete([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);

    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void DeleteCompleted([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);
}
