/*
 * Wraps a creatable COM collection so managed code can create it with new and call it through the
 * listed interfaces. No member has a managed body, and the runtime forwards each extern call to
 * the COM object. The public members and the explicit ICollection members expose the same
 * operations twice, so a caller holding either the class or that interface reaches the same COM
 * object. Besides item access, count and enumeration, the object can add, delete, resync and
 * reload items, and it hands out its session and its ADO recordset. A failing HRESULT from any
 * call surfaces as an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;
using ADODB;
using CALREBEXBase;
using CALREBEXLib;

namespace FenleTro;

/// <summary>
/// The Guid is the class identifier the runtime uses to create the COM object on new, so changing
/// it changes which COM class is created. With ClassInterfaceType.None no class interface is
/// generated, and callers work only through the implemented interfaces.
/// </summary>
[Guid("316D77F8-A0C5-4F1D-B577-9C5A9690F8B6")]
[ComImport]
[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FCanCreate)]
public class FolderyWiadomosciClass : IAdoCollection, FolderyWiadomosci, ICollection, IProvideClassInfo, IProvideClassInfo2, System.Collections.IEnumerable
{
	/// <summary>
	/// Dispatch id -4 is the standard enumerator slot. The marshaler turns the returned COM
	/// enumerator into an IEnumerator, which is what lets foreach walk the collection.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(-4)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(EnumeratorToEnumVariantMarshaler))]
	public extern virtual System.Collections.IEnumerator GetEnumerator();

	/// <summary>
	/// Dispatch id 0 makes this the default member for late-bound callers. The index travels as a
	/// VARIANT, and the item comes back as an IDispatch object that the caller casts to the
	/// interface it needs.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(0)]
	[return: MarshalAs(UnmanagedType.IDispatch)]
	public extern virtual object get_Item([In][MarshalAs(UnmanagedType.Struct)] object vIndex);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(1)]
	public extern virtual int get_Count();

	/// <summary>
	/// The caller may omit vClone; the new item comes back as an IDispatch object.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(2)]
	[return: MarshalAs(UnmanagedType.IDispatch)]
	public extern virtual object AddNew([In][Optional][MarshalAs(UnmanagedType.Struct)] object vClone);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(3)]
	public extern virtual void Delete([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(4)]
	public extern virtual void Resync([In][Optional][MarshalAs(UnmanagedType.Struct)] object vWhere);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(23)]
	[return: MarshalAs(UnmanagedType.Interface)]
	public extern virtual ISession get_Session();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(55)]
	public extern virtual void RemoveObjectsFromSession();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(56)]
	public extern virtual void RemoveObjectFromSession([In][MarshalAs(UnmanagedType.IDispatch)] object __MIDL__ICollection0000);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(10)]
	[return: MarshalAs(UnmanagedType.Interface)]
	public extern virtual Recordset get_Recordset();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(11)]
	[return: MarshalAs(UnmanagedType.Struct)]
	public extern virtual object get_Bookmark([In][MarshalAs(UnmanagedType.Struct)] object vObject);

	/// <summary>
	/// The getter and setter share dispatch id 24, so late binding sees them as one Filter
	/// property. get_ConfigDatabase and set_ConfigDatabase pair up the same way on id 29.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(24)]
	[return: MarshalAs(UnmanagedType.BStr)]
	public extern virtual string get_Filter();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(24)]
	public extern virtual void set_Filter([In][MarshalAs(UnmanagedType.BStr)] string pVal);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(29)]
	public extern virtual int get_ConfigDatabase();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[SpecialName]
	[DispId(29)]
	public extern virtual void set_ConfigDatabase([In] int pVal);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(51)]
	public extern virtual void DeleteSoft([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(52)]
	public extern virtual void Reload();

	/// <summary>
	/// Each explicit ICollection member mirrors the public member of the same name, so calls made
	/// through that interface also reach the COM object.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(EnumeratorToEnumVariantMarshaler))]
	extern System.Collections.IEnumerator ICollection.GetEnumerator();

	extern object ICollection.this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		get;
	}

	extern int ICollection.Count
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.IDispatch)]
	extern object ICollection.AddNew([In][Optional][MarshalAs(UnmanagedType.Struct)] object vClone);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ICollection.Delete([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ICollection.Resync([In][Optional][MarshalAs(UnmanagedType.Struct)] object vWhere);

	extern ISession ICollection.Session
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ICollection.RemoveObjectsFromSession();

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void ICollection.RemoveObjectFromSession([In][MarshalAs(UnmanagedType.IDispatch)] object __MIDL__ICollection0000);

	/// <summary>
	/// The public GetClassInfo and the explicit IProvideClassInfo2 one fill the slots of both
	/// interfaces. The marshaler returns the COM type information as a Type.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(TypeToTypeInfoMarshaler))] out Type ppTI);

	[MethodImpl(MethodImplOptions.InternalCall)]
	extern void IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(TypeToTypeInfoMarshaler))] out Type ppTI);

	[MethodImpl(MethodImplOptions.InternalCall)]
	public extern virtual void GetGUID([In] uint dwGuidKind, out Guid pGUID);
}
