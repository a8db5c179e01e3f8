/*
 * Wraps a COM collection so .NET code can enumerate, index, add, delete, filter, resync and reload
 * its items. Every member is an extern InternalCall that the runtime forwards to the COM instance.
 * Items come back as IDispatch objects. The backing ADO Recordset, bookmarks, Filter and
 * ConfigDatabase are reached through get/set accessor methods. A foreach loop works because
 * GetEnumerator carries the COM new-enum DispId and uses a marshaler that adapts the COM
 * enumerator to IEnumerator.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CALREBEXBase;
using CALREBEXLib;
using ADODB;

namespace FenleTro
{
	/// <summary>
	/// COM import of the message collection; it implements both the generic and the CALREBEXBase
	/// collection interfaces over the same COM object.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("282BCB7E-615A-4F3C-A82F-FD137A86531C")]
	public class WiadomosciClass : IAdoCollection, Wiadomosci, CALREBEXBase.ICollection, IProvideClassInfo, IProvideClassInfo2, IEnumerable
	{
		/// <summary>
		/// DispId -4 is DISPID_NEWENUM, the standard COM enumeration entry. FRestricted hides it
		/// from type-library browsers, and the marshaler wraps the returned IEnumVARIANT as an
		/// IEnumerator.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		/// DispId 0 makes Item the default member, so late-bound callers can index the collection
		/// directly. vIndex travels as a VARIANT, so the accepted key types are up to the COM side,
		/// and the item returns as IDispatch.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0)]
		[SpecialName]
		public virtual extern object get_Item([In][MarshalAs(UnmanagedType.Struct)] object vIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		[SpecialName]
		public virtual extern int get_Count();

		/// <summary>
		/// vClone is optional. If it is omitted, the COM side receives a missing-argument VARIANT.
		/// The new object is returned as IDispatch.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object AddNew([In][Optional][MarshalAs(UnmanagedType.Struct)] object vClone);

		/// <summary>
		/// Delete and DeleteSoft both take vWhere as a VARIANT, and the COM implementation decides
		/// which forms of it are accepted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Delete([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

		/// <summary>
		/// Because vWhere is optional, Resync can be called with no argument at all.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void Resync([In][Optional][MarshalAs(UnmanagedType.Struct)] object vWhere);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(23)]
		[SpecialName]
		public virtual extern ISession get_Session();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(55)]
		public virtual extern void RemoveObjectsFromSession();

		/// <summary>
		/// The object to remove is passed as IDispatch, so it must be a COM object, for example one
		/// obtained from the indexer or from AddNew.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(56)]
		public virtual extern void RemoveObjectFromSession([In][MarshalAs(UnmanagedType.IDispatch)] object __MIDL__ICollection0000);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(10)]
		[SpecialName]
		public virtual extern Recordset get_Recordset();

		/// <summary>
		/// Takes a VARIANT identifying an object and returns a VARIANT. Neither is converted to a
		/// specific .NET type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(11)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[SpecialName]
		public virtual extern object get_Bookmark([In][MarshalAs(UnmanagedType.Struct)] object vObject);

		/// <summary>
		/// The Filter getter and setter share DispId 24, so COM sees them as one string property.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(24)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[SpecialName]
		public virtual extern string get_Filter();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(24)]
		[SpecialName]
		public virtual extern void set_Filter([In][MarshalAs(UnmanagedType.BStr)] string pVal);

		/// <summary>
		/// ConfigDatabase pairs its getter and setter under DispId 29 in the same way, using an int
		/// value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(29)]
		[SpecialName]
		public virtual extern int get_ConfigDatabase();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(29)]
		[SpecialName]
		public virtual extern void set_ConfigDatabase([In] int pVal);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(51)]
		public virtual extern void DeleteSoft([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(52)]
		public virtual extern void Reload();

		/// <summary>
		/// Explicit CALREBEXBase.ICollection members below repeat the public ones for callers
		/// holding that interface; keep their marshaling identical to the public counterparts.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		extern IEnumerator CALREBEXBase.ICollection.GetEnumerator();

		/// <summary>
		/// Fully qualified because System.Collections also defines ICollection. C# indexer syntax
		/// works only through a CALREBEXBase.ICollection reference, since the class itself exposes
		/// get_Item as a method.
		/// </summary>
		extern object CALREBEXBase.ICollection.this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[SpecialName]
			get;
		}

		/// <summary>
		/// On the class itself Count is only the get_Count() method; it becomes a property through
		/// the interface.
		/// </summary>
		extern int CALREBEXBase.ICollection.Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[SpecialName]
			get;
		}

		/// <summary>
		/// When called through the interface, vClone stays optional, just as in the public AddNew.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		extern object CALREBEXBase.ICollection.AddNew([In][Optional][MarshalAs(UnmanagedType.Struct)] object vClone);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void CALREBEXBase.ICollection.Delete([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void CALREBEXBase.ICollection.Resync([In][Optional][MarshalAs(UnmanagedType.Struct)] object vWhere);

		/// <summary>
		/// Read-only Session property for interface holders. On the class the same value comes from
		/// get_Session().
		/// </summary>
		extern ISession CALREBEXBase.ICollection.Session
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[SpecialName]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void CALREBEXBase.ICollection.RemoveObjectsFromSession();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void CALREBEXBase.ICollection.RemoveObjectFromSession([In][MarshalAs(UnmanagedType.IDispatch)] object __MIDL__ICollection0000);

		/// <summary>
		/// GetClassInfo appears twice because IProvideClassInfo2 inherits IProvideClassInfo. The
		/// custom marshaler converts the ITypeInfo into a Type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

		/// <summary>
		/// dwGuidKind picks which GUID the object reports, and the result is returned through
		/// pGUID.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetGUID([In] uint dwGuidKind, out Guid pGUID);
	}
}
