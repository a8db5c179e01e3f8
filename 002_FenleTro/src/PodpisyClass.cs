/*
 * Declares a managed wrapper for a COM collection class: constructing PodpisyClass with new
 * creates the coclass named by the Guid attribute, and every extern member forwards to that COM
 * object. A failing HRESULT from any call surfaces as a COMException. The collection offers an
 * indexer, Count and enumeration, record calls such as AddNew, Delete, DeleteSoft, Resync and
 * Reload, and an ADO Recordset, Filter and Session. Members of the base collection interface and
 * the class-info interfaces are bound again explicitly, so a call through any of those interfaces
 * reaches the same COM object.
 */
using ADODB;
using CALREBEXBase;
using CALREBEXLib;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenleTro;

/// <summary>
/// ClassInterfaceType.None means no class interface is generated, so callers reach members only
/// through the listed interfaces. FCanCreate marks the coclass as one that can be instantiated.
/// </summary>
[Guid("399E73F8-3290-45DF-9A6A-B71A2798FDA4")]
[ClassInterface(ClassInterfaceType.None)]
[ComImport]
[TypeLibType(TypeLibTypeFlags.FCanCreate)]
public class PodpisyClass : IAdoCollection, Podpisy, CALREBEXBase.ICollection, IProvideClassInfo, IProvideClassInfo2, IEnumerable
{
    /// <summary>
    /// DispId -4 is the standard DISPID_NEWENUM, so foreach in C# and For Each in late-bound
    /// callers both come here. The custom marshaler wraps the returned IEnumVARIANT in a managed
    /// IEnumerator.
    /// </summary>
    [DispId(-4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual extern IEnumerator GetEnumerator();

    /// <summary>
    /// DispId 0 makes this the default member, so late-bound callers can write coll(x). The index
    /// travels as a VARIANT, so the COM object decides how an int, a string or any other value is
    /// matched. The item comes back as IDispatch.
    /// </summary>
    [DispId(0)]
    public virtual extern object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
    }

    [DispId(1)]
    public virtual extern int Count
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        get;
    }

    /// <summary>
    /// vClone is Optional, so C# callers may omit it; the runtime then passes a missing-parameter
    /// VARIANT. The result is marshalled as IDispatch.
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object AddNew([In][Optional][MarshalAs(UnmanagedType.Struct)] object vClone);

    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Delete([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

    [DispId(4)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Resync([In][Optional][MarshalAs(UnmanagedType.Struct)] object vWhere);

    [DispId(23)]
    public virtual extern ISession Session
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    [DispId(55)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void RemoveObjectsFromSession();

    [DispId(56)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void RemoveObjectFromSession([In][MarshalAs(UnmanagedType.IDispatch)] object __MIDL__ICollection0000);

    [DispId(10)]
    public virtual extern Recordset Recordset
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    /// <summary>
    /// Declared as a plain method rather than an indexed property, so C# calls it with parentheses.
    /// It passes an object in as a VARIANT and returns a VARIANT.
    /// </summary>
    [DispId(11)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object get_Bookmark([In][MarshalAs(UnmanagedType.Struct)] object vObject);

    /// <summary>
    /// Both accessors marshal the value as a BSTR.
    /// </summary>
    [DispId(24)]
    public virtual extern string Filter
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        [return: MarshalAs(UnmanagedType.BStr)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        [param: In]
        [param: MarshalAs(UnmanagedType.BStr)]
        set;
    }

    [DispId(29)]
    public virtual extern int ConfigDatabase
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        [param: In]
        set;
    }

    /// <summary>
    /// DeleteSoft takes the same VARIANT vWhere argument as Delete.
    /// </summary>
    [DispId(51)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void DeleteSoft([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

    [DispId(52)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Reload();

    /// <summary>
    /// Explicit ICollection members exist because the class implements both Podpisy and
    /// CALREBEXBase.ICollection. Each interface needs its own vtable entry even though both map to
    /// the same COM methods.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    extern IEnumerator CALREBEXBase.ICollection.GetEnumerator();

    extern object CALREBEXBase.ICollection.this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        get;
    }

    extern int CALREBEXBase.ICollection.Count
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    extern object CALREBEXBase.ICollection.AddNew([In][Optional][MarshalAs(UnmanagedType.Struct)] object vClone);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void CALREBEXBase.ICollection.Delete([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void CALREBEXBase.ICollection.Resync([In][Optional][MarshalAs(UnmanagedType.Struct)] object vWhere);

    extern ISession CALREBEXBase.ICollection.Session
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void CALREBEXBase.ICollection.RemoveObjectsFromSession();

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void CALREBEXBase.ICollection.RemoveObjectFromSession([In][MarshalAs(UnmanagedType.IDispatch)] object __MIDL__ICollection0000);

    /// <summary>
    /// IProvideClassInfo is served by this public GetClassInfo. IProvideClassInfo2 gets the
    /// explicit copy below. TypeToTypeInfoMarshaler turns the returned ITypeInfo into a managed
    /// Type.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

    [MethodImpl(MethodImplOptions.InternalCall)]
    extern void IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

    /// <summary>
    /// In COM, dwGuidKind 1 (GUIDKIND_DEFAULT_SOURCE_DISP_IID) asks for the IID of the default
    /// outgoing dispatch interface.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetGUID([In] uint dwGuidKind, out Guid pGUID);
}
