/*
 * Declares a managed view of a COM collection class so .NET code can create and call it, with each
 * member an extern InternalCall stub whose work happens in the COM object. Calls reach the object
 * either through the public virtual methods or through the explicit CALREBEXBase.ICollection
 * members. Both routes share one underlying instance. Items, counts, additions, deletions,
 * resyncs, session removal, the backing ADODB Recordset, a Filter string and an integer
 * ConfigDatabase value all pass through COM marshaling as VARIANT, IDispatch, BSTR or interface
 * pointers.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;
using ADODB;
using CALREBEXBase;
using CALREBEXLib;

namespace FenleTro
{
	/// <summary>
	/// ComImport with this Guid makes new DaneBinarneConfigClass() create the COM class registered
	/// under that CLSID. ClassInterfaceType.None stops the runtime from generating a class
	/// interface of its own, so callers work through the listed interfaces.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("53EEAD1F-CE73-4051-9853-323EEE8B79D8")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class DaneBinarneConfigClass : IAdoCollection, DaneBinarneConfig, CALREBEXBase.ICollection, IProvideClassInfo, IProvideClassInfo2, IEnumerable
	{
		/// <summary>
		/// DispId -4 is the standard enumeration member. The custom marshaler wraps the COM
		/// object's IEnumVARIANT as an IEnumerator so foreach works, and FRestricted hides the
		/// member from scripting clients.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(EnumeratorToEnumVariantMarshaler))]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		/// DispId 0 makes this the default member. vIndex crosses as a VARIANT and the item returns
		/// as an IDispatch object, so callers cast it to the interface they need.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[SpecialName]
		[DispId(0)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object get_Item([MarshalAs(UnmanagedType.Struct)][In] object vIndex);

		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern int get_Count();

		/// <summary>
		/// vClone is an optional VARIANT and the created item returns as IDispatch.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern object AddNew([MarshalAs(UnmanagedType.Struct)][Optional][In] object vClone);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Delete([MarshalAs(UnmanagedType.Struct)][In] object vWhere);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void Resync([MarshalAs(UnmanagedType.Struct)][Optional][In] object vWhere);

		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ISession get_Session();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(55)]
		public virtual extern void RemoveObjectsFromSession();

		[DispId(56)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void RemoveObjectFromSession([MarshalAs(UnmanagedType.IDispatch)][In] object __MIDL__ICollection0000);

		/// <summary>
		/// Returns the ADODB Recordset interface of the COM object, marshaled as an interface
		/// pointer.
		/// </summary>
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Recordset get_Recordset();

		/// <summary>
		/// Takes a collection item as a VARIANT and returns its bookmark as a VARIANT.
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Bookmark([MarshalAs(UnmanagedType.Struct)][In] object vObject);

		/// <summary>
		/// get_Filter and set_Filter share DispId 24, so COM sees them as one read/write property.
		/// The value crosses as a BSTR.
		/// </summary>
		[DispId(24)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Filter();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(24)]
		[SpecialName]
		public virtual extern void set_Filter([MarshalAs(UnmanagedType.BStr)][In] string pVal);

		/// <summary>
		/// get_ConfigDatabase and set_ConfigDatabase share DispId 29 and form one integer property.
		/// </summary>
		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		public virtual extern int get_ConfigDatabase();

		[DispId(29)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void set_ConfigDatabase([In] int pVal);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(51)]
		public virtual extern void DeleteSoft([MarshalAs(UnmanagedType.Struct)][In] object vWhere);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(52)]
		public virtual extern void Reload();

		/// <summary>
		/// These explicit implementations serve calls made through CALREBEXBase.ICollection. They
		/// reach the same COM object as the public members above.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(EnumeratorToEnumVariantMarshaler))]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		extern IEnumerator CALREBEXBase.ICollection.GetEnumerator();

		/// <summary>
		/// Reading this indexer through CALREBEXBase.ICollection marshals the index as a VARIANT
		/// and the result as IDispatch, matching get_Item.
		/// </summary>
		extern object CALREBEXBase.ICollection.this[[MarshalAs(UnmanagedType.Struct)][In] object vIndex]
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

		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object CALREBEXBase.ICollection.AddNew([MarshalAs(UnmanagedType.Struct)][In][Optional] object vClone);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void CALREBEXBase.ICollection.Delete([MarshalAs(UnmanagedType.Struct)][In] object vWhere);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void CALREBEXBase.ICollection.Resync([MarshalAs(UnmanagedType.Struct)][In][Optional] object vWhere);

		extern ISession CALREBEXBase.ICollection.Session
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void CALREBEXBase.ICollection.RemoveObjectsFromSession();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void CALREBEXBase.ICollection.RemoveObjectFromSession([MarshalAs(UnmanagedType.IDispatch)][In] object __MIDL__ICollection0000);

		/// <summary>
		/// TypeToTypeInfoMarshaler turns the ITypeInfo from the COM side into a System.Type. The
		/// explicit IProvideClassInfo2 version below serves calls made through that interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(TypeToTypeInfoMarshaler))] out Type ppTI);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(TypeToTypeInfoMarshaler))] out Type ppTI);

		/// <summary>
		/// Fills pGUID with the GUID of the kind that dwGuidKind selects.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetGUID([In] uint dwGuidKind, out Guid pGUID);
	}
}
