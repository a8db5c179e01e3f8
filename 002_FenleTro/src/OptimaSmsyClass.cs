/*
 * Wraps a COM collection object so managed code can create it with new, index and count it, add,
 * delete, resync or reload items, and walk it with foreach. All members are runtime-supplied
 * extern calls forwarded to the COM object. VARIANT arguments such as indexes and conditions
 * travel as object, items come back as IDispatch-wrapped objects, and failing HRESULTs surface as
 * exceptions. The ICollection operations appear twice, once as public methods with dispatch ids
 * and once as explicit implementations, so they answer through both the class and the interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CALREBEXBase;

namespace FenleTro
{
    /// <summary>
    /// ComImport with this Guid makes new OptimaSmsyClass() create the registered COM class; no
    /// ComSourceInterfaces is given, so this class exposes no events.
    /// </summary>
    [ComImport]
    [Guid("90EC6675-F78A-44C9-BE4B-9B5A88835EA6")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class OptimaSmsyClass : OptimaSmsy, ICollection, IAdoCollection, CALREBEXLib.IProvideClassInfo, CALREBEXLib.IProvideClassInfo2, System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM, and EnumeratorToEnumVariantMarshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator. This public method also satisfies
        /// System.Collections.IEnumerable, which is what lets foreach walk the items. FRestricted
        /// hides it from type-library browsers.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 marks this as the default member, so late-bound callers can index the
        /// collection directly. vIndex goes as a VARIANT, so an int or a string both pass, and the
        /// COM object decides what each means.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern object get_Item([In][MarshalAs(UnmanagedType.Struct)] object vIndex);

        /// <summary>
        /// The count is not cached on the managed side; every call asks the COM object again.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_Count();

        /// <summary>
        /// vClone is optional: when a C# caller omits it, Type.Missing is passed and reaches COM as
        /// a VARIANT marked parameter-not-found. The new item comes back as an IDispatch-wrapped
        /// object.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern object AddNew([Optional][In][MarshalAs(UnmanagedType.Struct)] object vClone);

        /// <summary>
        /// Delete, Resync and DeleteSoft all take their condition as a VARIANT. Only Resync lets it
        /// be omitted, and then Type.Missing is sent, as with AddNew.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Delete([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Resync([Optional][In][MarshalAs(UnmanagedType.Struct)] object vWhere);

        /// <summary>
        /// Returns the session as an interface pointer; the explicit ICollection.Session below
        /// gives the same read through an ICollection reference.
        /// </summary>
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern ISession get_Session();

        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void RemoveObjectsFromSession();

        /// <summary>
        /// The object to remove crosses as an IDispatch pointer, whereas RemoveObjectsFromSession
        /// above takes no argument.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void RemoveObjectFromSession([In][MarshalAs(UnmanagedType.IDispatch)] object __MIDL__ICollection0000);

        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern ADODB.Recordset get_Recordset();

        /// <summary>
        /// Takes an item as a VARIANT and returns a VARIANT, so the result can be any Automation
        /// type and callers must cast it.
        /// </summary>
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern object get_Bookmark([In][MarshalAs(UnmanagedType.Struct)] object vObject);

        /// <summary>
        /// get_Filter and set_Filter share DispId 24 because they are the get and put halves of one
        /// dispatch property. C# sees them as two methods, so the filter is changed by calling
        /// set_Filter(value) rather than by assignment.
        /// </summary>
        [DispId(24)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_Filter();

        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_Filter([In][MarshalAs(UnmanagedType.BStr)] string pVal);

        /// <summary>
        /// DispId 29 likewise pairs get_ConfigDatabase with set_ConfigDatabase as a single int
        /// property.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_ConfigDatabase();

        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_ConfigDatabase([In] int pVal);

        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void DeleteSoft([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Reload();

        /// <summary>
        /// Explicit twin of the public GetEnumerator, with the same marshaler, used when the object
        /// is held as ICollection; it carries no DispId of its own.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern System.Collections.IEnumerator ICollection.GetEnumerator();

        /// <summary>
        /// Through an ICollection reference, item lookup is a C# indexer, coll[index], instead of
        /// the get_Item method the class exposes.
        /// </summary>
        extern object ICollection.this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        extern int ICollection.Count
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// The explicit AddNew, Delete and Resync keep the same optional and VARIANT marshaling as
        /// their public counterparts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern object ICollection.AddNew([Optional][In][MarshalAs(UnmanagedType.Struct)] object vClone);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ICollection.Delete([In][MarshalAs(UnmanagedType.Struct)] object vWhere);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ICollection.Resync([Optional][In][MarshalAs(UnmanagedType.Struct)] object vWhere);

        extern ISession ICollection.Session
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ICollection.RemoveObjectsFromSession();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void ICollection.RemoveObjectFromSession([In][MarshalAs(UnmanagedType.IDispatch)] object __MIDL__ICollection0000);

        /// <summary>
        /// As in OptimaSmsClass, TypeToTypeInfoMarshaler turns the returned ITypeInfo into a
        /// System.Type, and the IProvideClassInfo2 slot below is a separate explicit entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void CALREBEXLib.IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

        /// <summary>
        /// dwGuidKind picks which GUID is written to pGUID; a kind the COM object rejects arrives
        /// as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetGUID([In] uint dwGuidKind, out Guid pGUID);
    }
}
