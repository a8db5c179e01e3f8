#pragma warning disable CS1591

namespace FenleTro
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because of CoClass, `new KontaEMailOperatora()` compiles to creating
    /// KontaEMailOperatoraClass, whose object is activated from the COM class registered under that
    /// class's Guid. The empty body means every member comes from CALREBEXBase.IAdoCollection.
    /// </summary>
    [ComImport()]
    [Guid("90C582A1-8B1E-4405-9979-CE0E5FC4C648")]
    [CoClass(typeof(KontaEMailOperatoraClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface KontaEMailOperatora : CALREBEXBase.IAdoCollection
    {
    }

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so each call goes through one
    /// of the listed interfaces. GetEnumerator, the indexer, Count, GetClassInfo and the session
    /// members appear twice: once public and once as an explicit implementation for a particular
    /// interface.
    /// </summary>
    [ComImport()]
    [Guid("90C582A1-8B1E-4405-9979-CE0E5FC4C648")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class KontaEMailOperatoraClass : CALREBEXBase.IAdoCollection, KontaEMailOperatora, CALREBEXBase.ICollection, CALREBEXLib.IProvideClassInfo, CALREBEXLib.IProvideClassInfo2, System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler wraps the object's
        /// IEnumVARIANT as an IEnumerator, which is what lets foreach walk the collection.
        /// FRestricted marks the member as not meant to be called directly from macro languages.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes this the default member. The index travels as a VARIANT, so any boxed
        /// value the COM side accepts can be passed. The element comes back as an IDispatch-backed
        /// object, which must be cast or used late-bound.
        /// </summary>
        public virtual extern object this[
            [In, MarshalAs(UnmanagedType.Struct)] object vIndex] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0)]
            get;
        }

        /// <summary>
        /// Each read asks the COM object, because no field is kept on the managed side, so the
        /// value reflects the collection at the moment of the call.
        /// </summary>
        public virtual extern int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        /// <summary>
        /// [Optional] lets a C# caller omit vClone. The runtime then passes Type.Missing, which
        /// arrives as a VARIANT carrying DISP_E_PARAMNOTFOUND. The new element is returned through
        /// IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(2)]
        public virtual extern object AddNew([In, Optional, MarshalAs(UnmanagedType.Struct)] object vClone);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Delete([In, MarshalAs(UnmanagedType.Struct)] object vWhere);

        /// <summary>
        /// vWhere is optional in the same way as AddNew's vClone, so Resync() can be called without
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Resync([In, Optional, MarshalAs(UnmanagedType.Struct)] object vWhere);

        public virtual extern CALREBEXBase.ISession Session
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(23)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern void RemoveObjectsFromSession();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern void RemoveObjectFromSession([In, MarshalAs(UnmanagedType.IDispatch)] object pObject);

        /// <summary>
        /// Returned as the ADODB interop Recordset interface, so callers use the ADODB wrapper
        /// types rather than late binding.
        /// </summary>
        public virtual extern ADODB.Recordset Recordset
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(10)]
            get;
        }

        /// <summary>
        /// Exposed as a method named get_Bookmark because the COM property takes an argument. Both
        /// the argument and the result travel as VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Bookmark([In, MarshalAs(UnmanagedType.Struct)] object vObject);

        /// <summary>
        /// The getter and the setter share DispId 24, as COM property get/put pairs do. The setter
        /// sends the string as a BSTR, and the getter converts the returned BSTR back into a
        /// string.
        /// </summary>
        public virtual extern string Filter
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(24)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(24)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern void DeleteSoft([In, MarshalAs(UnmanagedType.Struct)] object vWhere);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern void Reload();

        /// <summary>
        /// These explicit implementations answer calls made through a CALREBEXBase.ICollection
        /// reference. Calls on the class type reach the public members above, and both paths lead
        /// to the same COM object. They carry no DispId attributes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        extern System.Collections.IEnumerator CALREBEXBase.ICollection.GetEnumerator();

        extern object CALREBEXBase.ICollection.this[
            [In, MarshalAs(UnmanagedType.Struct)] object vIndex] {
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
        extern object CALREBEXBase.ICollection.AddNew([In, Optional, MarshalAs(UnmanagedType.Struct)] object vClone);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void CALREBEXBase.ICollection.Delete([In, MarshalAs(UnmanagedType.Struct)] object vWhere);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void CALREBEXBase.ICollection.Resync([In, Optional, MarshalAs(UnmanagedType.Struct)] object vWhere);

        extern CALREBEXBase.ISession CALREBEXBase.ICollection.Session
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void CALREBEXBase.ICollection.RemoveObjectsFromSession();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void CALREBEXBase.ICollection.RemoveObjectFromSession([In, MarshalAs(UnmanagedType.IDispatch)] object pObject);

        /// <summary>
        /// TypeToTypeInfoMarshaler turns the ITypeInfo returned by COM into a System.Type, so ppTI
        /// receives a managed Type that describes the COM class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out System.Type ppTI);

        /// <summary>
        /// IProvideClassInfo2 repeats GetClassInfo, so this explicit implementation serves calls
        /// made through that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void CALREBEXLib.IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out System.Type ppTI);

        /// <summary>
        /// A dwGuidKind of 1 is GUIDKIND_DEFAULT_SOURCE_DISP_IID, which asks for the IID of the
        /// object's default outgoing dispinterface. pGUID receives the answer, and a failing
        /// HRESULT surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGUID([In] uint dwGuidKind, out System.Guid pGUID);
    }

    /// <summary>
    /// This follows the same CoClass pattern as KontaEMailOperatora: `new KontoEMail()` creates
    /// KontoEMailClass. The interface itself adds nothing beyond IKontoEMail and the class-info and
    /// error-info interfaces.
    /// </summary>
    [ComImport()]
    [Guid("10E28833-B2CD-4B97-B103-F5BE672FC235")]
    [CoClass(typeof(KontoEMailClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface KontoEMail : IKontoEMail, CALREBEXLib.IProvideClassInfo, CALREBEXLib.IProvideClassInfo2, CALREBEXLib.ISupportErrorInfo
    {
    }

    /// <summary>
    /// Where two listed interfaces share a member name, as with the two ID properties and the two
    /// Verify methods, the clashing member is implemented explicitly. Session, ROSaveMode and State
    /// are also explicit. All of these can be reached only after casting to their interface.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("10E28833-B2CD-4B97-B103-F5BE672FC235")]
    [ClassInterface(ClassInterfaceType.None)]
    public class KontoEMailClass : IKontoEMail, KontoEMail, CALREBEXLib.IProvideClassInfo, CALREBEXLib.IProvideClassInfo2, CALREBEXLib.ISupportErrorInfo, CALREBEXBase.IInitializeSession, CALREBEXBase.IInitializeRS, CALREBEXBase.ISessionable, CALREBEXBase.ISaveable, CALREBEXBase.IIdentity, CALREBEXBase.IOptimaObjectTypeInfo, CALREBEXBase.IStateable, CALREBEXBase.IVerifiable, CALREBEXBase.IOnDeleteObject
    {
        /// <summary>
        /// This public Verify carries DispId 9. A separate Verify is declared explicitly for
        /// IVerifiable further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void Verify();

        /// <summary>
        /// pRSPattern is passed as an ADODB Recordset interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void InitializeClone([In, MarshalAs(UnmanagedType.Interface)] ADODB.Recordset pRSPattern);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(221)]
        public virtual extern void Wyslij();

        /// <summary>
        /// The int is the COM method's [out, retval] value. The runtime consumes the HRESULT itself
        /// and throws on failure, so no status code is returned alongside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(222)]
        public virtual extern int Odbierz();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(232)]
        public virtual extern void UstawHasloArchiwumIBadr24([In, MarshalAs(UnmanagedType.BStr)] string Haslo);

        /// <summary>
        /// The out array comes first, matching the COM signature's parameter order.
        /// znalezioneWiadArch receives a SAFEARRAY of BSTR that is converted into a new string[].
        /// kontaDoWyszuk is sent as a SAFEARRAY of BSTR, and doWyszuk is sent as a single BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(233)]
        public virtual extern void WyszukajNaArchiwumIBadr24([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] znalezioneWiadArch, [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] kontaDoWyszuk, [In, MarshalAs(UnmanagedType.BStr)] string doWyszuk);

        /// <summary>
        /// cert is copied into a SAFEARRAY of VT_UI1 bytes for the duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(239)]
        public virtual extern void TestConnectionSMTP([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] cert);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(240)]
        public virtual extern void TestConnection([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] cert);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(243)]
        public virtual extern void WylaczSynchronizacjeImap([In] int MFLID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(244)]
        public virtual extern void WlaczSynchronizacjeImap([In] int MFLID);

        /// <summary>
        /// The int results of this method and of SynchronizacjaOdblokuj are [out, retval] values
        /// and not HRESULTs, so failures still arrive as exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(245)]
        public virtual extern int SynchronizacjaBlokuj();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(246)]
        public virtual extern int SynchronizacjaOdblokuj();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(249)]
        public virtual extern void UsunWiadomosci();

        /// <summary>
        /// excludeOAuth2 is declared as an int and not a bool, so callers pass the numeric value
        /// directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(250)]
        public virtual extern int MetodaAutoryzacjiId([In] int excludeOAuth2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(252)]
        public virtual extern void UstawHaslo([In, MarshalAs(UnmanagedType.BStr)] string Haslo);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(253)]
        public virtual extern void UstawRefreshToken([In, MarshalAs(UnmanagedType.BStr)] string Haslo);

        // IKontoEMail members 012 reads (DispIds not known here).
        public virtual extern string POP3
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        public virtual extern string SMTP
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        public virtual extern string RefreshToken
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        public virtual extern int Nieaktywne
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out System.Type ppTI);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void CALREBEXLib.IProvideClassInfo2.GetClassInfo([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.TypeToTypeInfoMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")] out System.Type ppTI);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGUID([In] uint dwGuidKind, out System.Guid pGUID);

        /// <summary>
        /// Because the method returns void, a failing HRESULT becomes an exception, and any success
        /// code returns normally with no value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InterfaceSupportsErrorInfo([In] ref System.Guid riid);

        /// <summary>
        /// The SessionType result is the [out, retval] of the COM call, marshaled as the enum's
        /// underlying integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern CALREBEXBase.SessionType InitializeSession([In, MarshalAs(UnmanagedType.Interface)] CALREBEXBase.ISession pSession);

        /// <summary>
        /// InitializeRS receives four arguments: the recordset, an InitializeType reason, a prefix
        /// sent as a BSTR, and the owning collection as a CALREBEXBase.ICollection interface
        /// pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitializeRS([In, MarshalAs(UnmanagedType.Interface)] ADODB.Recordset pRS, [In] CALREBEXBase.InitializeType _iReason, [In, MarshalAs(UnmanagedType.BStr)] string _sPrefix, [In, MarshalAs(UnmanagedType.Interface)] CALREBEXBase.ICollection _pCollection);

        public virtual extern ADODB.Recordset Recordset
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Session is implemented only explicitly here, so callers must cast to ISessionable to
        /// read it.
        /// </summary>
        extern CALREBEXBase.ISession CALREBEXBase.ISessionable.Session
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveObjectsFromSession();

        /// <summary>
        /// ROSaveMode is an int that can be read and written, but only through a
        /// CALREBEXBase.ISaveable reference.
        /// </summary>
        extern int CALREBEXBase.ISaveable.ROSaveMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnSave([In] CALREBEXBase.SaveType _iAction);

        /// <summary>
        /// Two interfaces each declare an ID property. This one answers through IIdentity, and the
        /// one below answers through IOptimaObjectTypeInfo, so the cast chooses which COM member is
        /// called.
        /// </summary>
        extern int CALREBEXBase.IIdentity.ID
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

        extern int CALREBEXBase.IOptimaObjectTypeInfo.ID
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
        /// DateTime values arrive as OLE DATE, a double that counts days. The marshaler converts
        /// it, so the fractional part becomes the time of day.
        /// </summary>
        public virtual extern System.DateTime Date
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        public virtual extern System.DateTime DateLimit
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
        /// Value is transferred as a double, and Currency, declared just below, arrives separately
        /// as a BSTR string.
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

        public virtual extern System.DateTime BirthDate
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
        /// State is read and written as an IDispatch reference, and only through a
        /// CALREBEXBase.IStateable cast.
        /// </summary>
        extern object CALREBEXBase.IStateable.State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void CALREBEXBase.IVerifiable.Verify();

        /// <summary>
        /// WillDelete and DeleteCompleted both receive the collection as an IDispatch reference,
        /// not as a typed collection interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void WillDelete([In, MarshalAs(UnmanagedType.IDispatch)] object pCollection);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeleteCompleted([In, MarshalAs(UnmanagedType.IDispatch)] object pCollection);
    }

    /// <summary>
    /// The members take the implicit values 0 through 6 in declaration order, so
    /// e_op_WiadomoscDoWyslania is 6. Inserting or reordering members would shift every later
    /// number that is compared with, or stored as, an int.
    /// </summary>
    public enum MailStatusWiadomosci
    {
        e_op_WiadomoscRobocza, e_op_WiadomoscWyslana, e_op_WiadomoscOdebrana, e_op_WiadomoscRoboczaZalatwiona, e_op_WiadomoscWyslanaZalatwiona, e_op_WiadomoscOdebranaZalatwiona, e_op_WiadomoscDoWyslania
    }

    public enum MailTypWiadomosci
    {
        /// <summary>
        /// Only e_op_TypWiadomosciPierwotna is implicit and becomes 1, which gives the values 0, 1,
        /// 2, 4 and 8, each nonzero one a single bit. There is no Flags attribute, so a combined
        /// value such as 0x2 | 0x8 = 10 prints as "10" from ToString.
        /// </summary>
        e_op_TypWiadomosciEMail = 0x0, e_op_TypWiadomosciPierwotna, e_op_TypWiadomosciOdpowiedzPrzychodzaca = 0x2, e_op_TypWiadomosciOdpowiedzWychodzaca = 0x4, e_op_TypWiadomosciPrzekazanaDalej = 0x8
    }
}
#pragma warning restore CS1591
