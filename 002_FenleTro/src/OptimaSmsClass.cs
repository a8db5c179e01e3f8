/*
 * Wraps a COM object so managed code can create it with new and read or write its fields through
 * ordinary members. Every member is an extern declaration whose body the runtime supplies: a call
 * is forwarded to the matching slot of the COM object, arguments and results are converted
 * according to the marshaling attributes, and a failing HRESULT is raised as an exception. The
 * object's own properties, session and recordset setup, saving, identity, type information, state,
 * verification and delete notifications are exposed as separate interfaces. The same COM object
 * therefore answers through whichever interface reference a caller holds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CALREBEXBase;

namespace FenleTro
{
    /// <summary>
    /// ComImport with this Guid makes new OptimaSmsClass() create the COM class registered under
    /// that CLSID rather than a managed object. ComSourceInterfaces names the outgoing interface
    /// that managed event handlers attach to. ClassInterfaceType.None means no extra class
    /// interface is generated, so members are reached only through the listed interfaces.
    /// </summary>
    [ComImport]
    [Guid("F73E738F-003D-488F-B4C2-B0F588789C02")]
    [ComSourceInterfaces("FenleTro._IOptimaSmsEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class OptimaSmsClass : OptimaSms, IOptimaSms, _IOptimaSmsEvents_Event, CALREBEXLib.IProvideClassInfo, CALREBEXLib.IProvideClassInfo2, CALREBEXLib.ISupportErrorInfo, IInitializeSession, IInitializeRS, ISessionable, ISaveable, IIdentity, IOptimaObjectTypeInfo, IStateable, IVerifiable, IOnDeleteObject
    {
        /// <summary>
        /// DispId 9 is the id late-bound callers use for this public Verify; the explicit
        /// IVerifiable.Verify further down is a separate entry point, and both go to the COM
        /// object.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Verify();

        /// <summary>
        /// The recordset crosses as an interface pointer (UnmanagedType.Interface), so the COM side
        /// receives the recordset object through its interface.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void InitializeClone([In][MarshalAs(UnmanagedType.Interface)] ADODB.Recordset _rs);

        /// <summary>
        /// Takes no arguments and returns nothing, so any effect is on the COM object's own state
        /// and shows only in later reads of its members.
        /// </summary>
        [DispId(501)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void WyczyscPodmiot();

        // IOptimaSms members 012, 013 and 014 use (DispIds not known here).
        public virtual extern int ID
        {
            // ID has only a getter here, so managed code cannot assign it through this class;
            // IIdentity.ID and IOptimaObjectTypeInfo.ID below are further read-only entry points
            // into the same COM object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Plain int properties like this map to 32-bit COM integers without conversion. Each get
        /// and each set is its own runtime-supplied call to the COM object, so reading a property
        /// twice makes two calls.
        /// </summary>
        public virtual extern int Status
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern string Telefon
        {
            // BStr marshaling converts the returned BSTR into a new managed string and frees the
            // BSTR; on set, the managed string is copied into a BSTR for the duration of the call.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Marshaled the same way as Telefon, as a BSTR in both directions.
        /// </summary>
        public virtual extern string Tresc
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        public virtual extern int IdNadawcy
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern string NazwaNadawcy
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Declared as int rather than bool, so whatever 32-bit value the COM object holds comes
        /// back unchanged, with no mapping to true or false.
        /// </summary>
        public virtual extern int WyslanoUTF8
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern int Windykacja
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern int ProcId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// The value crosses as an IDispatch pointer. On get, the runtime wraps the returned
        /// dispatch object in a managed object, and a null pointer arrives as null. On set, the
        /// object passed in is handed over as an IDispatch pointer.
        /// </summary>
        public virtual extern object Podmiot
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        public virtual extern int PodmiotAdresatTyp
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern int PodmiotAdresatID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern int PrzedstawicielId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern int ObjType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern int ObjId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        public virtual extern int SzablonId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// TypeToTypeInfoMarshaler turns the ITypeInfo pointer returned by the COM object into a
        /// System.Type, so ppTI arrives as a managed Type rather than a raw type-info pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

        /// <summary>
        /// Explicit implementation for IProvideClassInfo2: calls made through an IProvideClassInfo2
        /// reference reach this slot, and it uses the same marshaler as the public method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void CALREBEXLib.IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out Type ppTI);

        /// <summary>
        /// dwGuidKind selects which GUID is wanted and pGUID receives it; a kind the COM object
        /// rejects comes back as a failing HRESULT and therefore as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetGUID([In] uint dwGuidKind, out Guid pGUID);

        /// <summary>
        /// No result code is returned. A failure code becomes an exception, while any success code,
        /// including one meaning the interface offers no error info, returns normally, so those
        /// success outcomes look the same here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void InterfaceSupportsErrorInfo([In] ref Guid riid);

        /// <summary>
        /// Hands the COM object a session interface and returns the SessionType value it reports;
        /// the enum crosses as its integer value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern SessionType InitializeSession([In][MarshalAs(UnmanagedType.Interface)] CALREBEXBase.ISession pSession);

        /// <summary>
        /// The recordset and the collection cross as interface pointers, the prefix as a BSTR, and
        /// _iReason as the integer value of InitializeType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void InitializeRS([In][MarshalAs(UnmanagedType.Interface)] ADODB.Recordset pRS, [In] InitializeType _iReason, [In][MarshalAs(UnmanagedType.BStr)] string _sPrefix, [In][MarshalAs(UnmanagedType.Interface)] CALREBEXBase.ICollection _pCollection);

        /// <summary>
        /// The interface pointer comes back wrapped as a managed ADODB.Recordset; a null pointer
        /// from the COM side arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern ADODB.Recordset get_Recordset();

        /// <summary>
        /// Reachable only through an ISessionable reference because it is an explicit
        /// implementation, and it has no setter.
        /// </summary>
        extern CALREBEXBase.ISession ISessionable.Session
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void RemoveObjectsFromSession();

        /// <summary>
        /// Readable and writable only through an ISaveable reference, as this is an explicit
        /// implementation.
        /// </summary>
        extern int ISaveable.ROSaveMode
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void OnSave([In] SaveType _iAction);

        /// <summary>
        /// A caller holding an IIdentity gets this slot, one holding an IOptimaObjectTypeInfo gets
        /// the one below, and one holding the class gets the public ID; each is a separate call to
        /// the COM object.
        /// </summary>
        extern int IIdentity.ID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// From here several values are exposed as get_ methods rather than properties, so C#
        /// callers must call them with parentheses; each is a read-only call to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_Type();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_SubType();

        extern int IOptimaObjectTypeInfo.ID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_Name();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_Description();

        /// <summary>
        /// DateTime is marshaled by default as an OLE Automation DATE, a double counting days and
        /// fractions of a day from a fixed epoch. For example, a DATE of 2.5 arrives as noon two
        /// days after that epoch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern DateTime get_Date();

        /// <summary>
        /// Converted from DATE to DateTime in the same way as get_Date.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern DateTime get_DateLimit();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_SubjectType();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_SubjectId();

        /// <summary>
        /// Returned as a double, so a value such as 0.1 is held only approximately.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern double get_Value();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_Currency();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_EMailTo();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_EMailCC();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int get_ModOpeId();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_FullNumber();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern DateTime get_BirthDate();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_Pesel();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern string get_PasswordForPrintout();

        /// <summary>
        /// State crosses as an IDispatch pointer in both directions and can be reached only through
        /// an IStateable reference.
        /// </summary>
        extern object IStateable.State
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// Separate from the public Verify with DispId 9; this slot is used when the object is held
        /// as IVerifiable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        extern void IVerifiable.Verify();

        /// <summary>
        /// Both notification methods take the collection as an IDispatch pointer and return
        /// nothing. This class imposes no order between them, so any ordering is up to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void WillDelete([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void DeleteCompleted([In][MarshalAs(UnmanagedType.IDispatch)] object pCollection);
    }
}
