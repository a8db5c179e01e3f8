/*
 * Grants a Windows user right to an account through the Local Security Authority policy API.
 * LsaPolicyHandle opens a policy handle in its constructor and keeps it in policyHandle until
 * Dispose. The add methods resolve an account name with LsaLookupNames2 and pass the resulting
 * pointer to LsaAddAccountRights with a one-element rights array built by CreateLsaString. They
 * then free the lookup buffers. AccountRightsGranter opens the local policy, adds one right by
 * name, and disposes the handle.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

namespace AccountRights
{
    [Localizable(false)]
    internal partial class LsaAccountRights
    {
        public sealed partial class LsaPolicyHandle : IDisposable
        {
            /// <summary>
            /// Set by LsaOpenPolicy; IntPtr.Zero means closed or never opened, which lets Dispose
            /// close it at most once.
            /// </summary>
            private IntPtr policyHandle;

            public LsaPolicyHandle()
                : this((string)null)
            {
            }

            /// <summary>
            /// Opens the policy on the named system, or on the local computer when systemName is
            /// null, and throws rather than leaving a zero handle.
            /// </summary>
            public LsaPolicyHandle(string systemName)
            {
                LsaObjectAttributes objectAttributes;
                objectAttributes.rootDirectory = IntPtr.Zero;
                objectAttributes.objectName = IntPtr.Zero;
                objectAttributes.attributes = 0;
                objectAttributes.securityDescriptor = IntPtr.Zero;
                objectAttributes.securityQos = IntPtr.Zero;
                // Only length is set to the marshaled size; every other member is zeroed before
                // the call.
                objectAttributes.length = Marshal.SizeOf<LsaObjectAttributes>();
                policyHandle = IntPtr.Zero;
                LsaUnicodeString[] system = null;
                // A null name leaves the array null, which marshals as a null pointer; otherwise
                // the single element carries the name.
                if (systemName != null)
                {
                    system = new LsaUnicodeString[1];
                    system[0] = CreateLsaString(systemName);
                }

                uint status = LsaNativeMethods.LsaOpenPolicy(system, ref objectAttributes, 987135, out policyHandle);
                // One status value maps to UnauthorizedAccessException and two to
                // OutOfMemoryException; any other nonzero status goes through
                // LsaNtStatusToWinError and is thrown as Win32Exception with that Windows error
                // code. Both add methods use the same mapping.
                if (status != 0)
                {
                    if (status == 3221225506u)
                    {
                        throw new UnauthorizedAccessException();
                    }

                    if (status == 3221225626u || status == 3221225495u)
                    {
                        throw new OutOfMemoryException();
                    }

                    throw new Win32Exception(LsaNativeMethods.LsaNtStatusToWinError((int)status));
                }
            }

            /// <summary>
            /// The pointer from GetAccountSid is read out of sidsBuffer, so the buffer is freed
            /// only after LsaAddAccountRights has used it. The free happens before the status
            /// check, so the buffer is released whether the add succeeds or fails.
            /// </summary>
            public void AddAccountRight(string accountName, string rightName)
            {
                IntPtr sidsBuffer;
                IntPtr sid = GetAccountSid(accountName, out sidsBuffer);
                LsaUnicodeString[] rights = new LsaUnicodeString[1];
                rights[0] = CreateLsaString(rightName);
                uint status = LsaNativeMethods.LsaAddAccountRights(policyHandle, sid, rights, 1);
                LsaNativeMethods.LsaFreeMemory(sidsBuffer);
                if (status != 0)
                {
                    if (status == 3221225506u)
                    {
                        throw new UnauthorizedAccessException();
                    }

                    if (status == 3221225626u || status == 3221225495u)
                    {
                        throw new OutOfMemoryException();
                    }

                    throw new Win32Exception(LsaNativeMethods.LsaNtStatusToWinError((int)status));
                }
            }

            /// <summary>
            /// Same result as AddAccountRight, with the lookup inline. Here source receives the
            /// referenced domains and ptrToFree the translated entries. The domainList field of the
            /// first entry is passed as the account SID. Both buffers are freed after the add,
            /// whatever its status.
            /// </summary>
            public void AddAccountRightByName(string accountName, string rightName)
            {
                LsaUnicodeString[] names = new LsaUnicodeString[1];
                IntPtr ptrToFree = IntPtr.Zero;
                IntPtr source = IntPtr.Zero;
                names[0] = CreateLsaString(accountName);
                LsaLookupResult lookupResult = default;
                lookupResult.domainList = IntPtr.Zero;
                int lookupStatus = LsaNativeMethods.LsaLookupNames2(policyHandle, 0, 1u, names, ref source, ref ptrToFree);
                if (lookupStatus != 0)
                {
                    throw new Win32Exception(LsaNativeMethods.LsaNtStatusToWinError(lookupStatus));
                }

                lookupResult = Marshal.PtrToStructure<LsaLookupResult>(ptrToFree);
                IntPtr sid = lookupResult.domainList;
                LsaUnicodeString[] rights = new LsaUnicodeString[1];
                rights[0] = CreateLsaString(rightName);
                uint status = LsaNativeMethods.LsaAddAccountRights(policyHandle, sid, rights, 1);
                LsaNativeMethods.LsaFreeMemory(ptrToFree);
                LsaNativeMethods.LsaFreeMemory(source);
                if (status != 0)
                {
                    if (status == 3221225506u)
                    {
                        throw new UnauthorizedAccessException();
                    }

                    if (status == 3221225626u || status == 3221225495u)
                    {
                        throw new OutOfMemoryException();
                    }

                    throw new Win32Exception(LsaNativeMethods.LsaNtStatusToWinError((int)status));
                }
            }

            /// <summary>
            /// A second call finds the zero handle and skips LsaClose; suppressing finalization
            /// stops the finalizer from running after an explicit Dispose.
            /// </summary>
            public void Dispose()
            {
                if (policyHandle != IntPtr.Zero)
                {
                    LsaNativeMethods.LsaClose(policyHandle);
                    policyHandle = IntPtr.Zero;
                }

                GC.SuppressFinalize(this);
            }

            ~LsaPolicyHandle()
            {
                Dispose();
            }

            /// <summary>
            /// Here ptrToFree receives the referenced domains and is freed at once, while source
            /// holds the translated entries and is handed out as sidsBuffer. The returned pointer
            /// is read from that buffer, so the caller must free sidsBuffer with LsaFreeMemory only
            /// after it has used the pointer.
            /// </summary>
            private IntPtr GetAccountSid(string accountName, out IntPtr sidsBuffer)
            {
                LsaUnicodeString[] names = new LsaUnicodeString[1];
                LsaLookupResult lookupResult = default;
                IntPtr source = IntPtr.Zero;
                IntPtr ptrToFree = IntPtr.Zero;
                names[0] = CreateLsaString(accountName);
                lookupResult.domainList = IntPtr.Zero;
                Console.WriteLine("String account: {0}", names[0].length);
                int lookupStatus = LsaNativeMethods.LsaLookupNames2(policyHandle, 0, 1u, names, ref ptrToFree, ref source);
                if (lookupStatus != 0)
                {
                    throw new Win32Exception(LsaNativeMethods.LsaNtStatusToWinError(lookupStatus));
                }

                lookupResult = Marshal.PtrToStructure<LsaLookupResult>(source);
                LsaNativeMethods.LsaFreeMemory(ptrToFree);
                sidsBuffer = source;
                return lookupResult.domainList;
            }

            /// <summary>
            /// Lengths are in bytes, two per UTF-16 character, and maximumLength adds room for a
            /// terminating null. For "abc", length is 6 and maximumLength 8. The 32766-character
            /// cap keeps both values within a ushort: length is 65532 and maximumLength 65534.
            /// </summary>
            private static LsaUnicodeString CreateLsaString(string text)
            {
                if (text.Length > 32766)
                {
                    throw new ArgumentException("String too long");
                }

                LsaUnicodeString result = default(LsaUnicodeString);
                result.buffer = text;
                result.length = (ushort)(text.Length * 2);
                result.maximumLength = (ushort)(result.length + 2);
                return result;
            }

            /// <summary>
            /// Marshal.PtrToStructure fills these fields by position from each lookup entry, so
            /// their order must not change.
            /// </summary>
            private struct LsaLookupResult
            {
                internal LsaSidHandle sidHandle;

                internal IntPtr domainList;

                internal int domainIndex;

                private uint flags;
            }

            private struct LsaTrustInformation
            {
                internal LsaUnicodeString trustName;

                internal IntPtr trustSid;
            }

            private struct LsaDomainReference
            {
                internal uint entryCount;

                internal LsaTrustInformation domainEntry;
            }
        }

        /// <summary>
        /// Sequential Unicode layout, so an array of these marshals as contiguous native counted
        /// strings with a UTF-16 buffer pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct LsaUnicodeString
        {
            internal ushort length;

            internal ushort maximumLength;

            [MarshalAs(UnmanagedType.LPWStr)]
            internal string buffer;
        }

        private struct LsaObjectAttributes
        {
            internal int length;

            internal IntPtr rootDirectory;

            internal IntPtr objectName;

            internal int attributes;

            internal IntPtr securityDescriptor;

            internal IntPtr securityQos;
        }

        public class AccountRightsGranter
        {
            /// <summary>
            /// The using block closes the policy handle even when AddAccountRightByName throws.
            /// </summary>
            public static void GrantAccountRight(string accountName, string rightName)
            {
                using (LsaPolicyHandle policy = new LsaPolicyHandle())
                {
                    policy.AddAccountRightByName(accountName, rightName);
                }
            }
        }

        /// <summary>
        /// LsaOpenPolicy and LsaAddAccountRights return the status as uint and LsaLookupNames2 as
        /// int. Callers cast to int before LsaNtStatusToWinError.
        /// </summary>
        private sealed class LsaNativeMethods
        {
            [DllImport("advapi32", CharSet = CharSet.Unicode, SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern uint LsaOpenPolicy(LsaUnicodeString[] systemName, ref LsaObjectAttributes objectAttributes, int desiredAccess, out IntPtr policyHandle);

            [DllImport("advapi32", CharSet = CharSet.Unicode, SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern uint LsaAddAccountRights(IntPtr policyHandle, IntPtr accountSid, LsaUnicodeString[] userRights, int countOfRights);

            [DllImport("advapi32", CharSet = CharSet.Unicode, SetLastError = true)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern int LsaLookupNames2(IntPtr policyHandle, uint flags, uint count, LsaUnicodeString[] names, ref IntPtr referencedDomains, ref IntPtr sids);

            [DllImport("advapi32")]
            internal static extern int LsaNtStatusToWinError(int status);

            [DllImport("advapi32")]
            internal static extern int LsaClose(IntPtr policyHandle);

            [DllImport("advapi32")]
            internal static extern int LsaFreeMemory(IntPtr buffer);
        }
    }
}
