namespace Optima.Common.View.WinForms.ActiveDirectoryDialog
{
    /// <summary>
    /// Class represents the properties of an item in the Active Directory.
    /// </summary>
    public class DirectoryObject
    {
        #region Private Fields
        /// <summary>
        /// distinguishedName
        /// </summary>
        private string path;

        /// <summary>
        /// SchemaClassName is the type of the DirectoryObject.
        /// </summary>
        private string schemaClass;

        /// <summary>
        /// Name of the DirectoryObject.
        /// </summary>
        private string name;

        /// <summary>
        /// UserPrincipalName - optional
        /// </summary>
        private string upn;

        #endregion

        /// <summary>
        /// Values are stored as given, without checks, and upn may be null. The argument order is
        /// name, path, schema class, UPN.
        /// </summary>
        public DirectoryObject(string name, string path, string schemaClass, string upn)
        {
            this.name = name;
            this.path = path;
            this.schemaClass = schemaClass;
            this.upn = upn;
        }

        /// <summary>
        /// LDAP path string
        /// </summary>
        public string Path
        {
            get
            {
                return this.path;
            }
        }

        /// <summary>
        /// type of the ActiveDirectory Object
        /// </summary>
        public string SchemaClassName
        {
            get
            {
                return this.schemaClass;
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// userPrincipalName
        /// </summary>
        public string Upn
        {
            get
            {
                return this.upn;
            }
        }
    }
}
