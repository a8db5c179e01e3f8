/*
 * Abstract wrapper over a provider DbConnectionStringBuilder. Derived classes expose the common
 * connection settings as typed properties, while the dictionary, collection and type-descriptor
 * members forward to the inner builder. The casts to IDictionary, ICollection and
 * ICustomTypeDescriptor reach members that the inner builder exposes only through those
 * interfaces. Designers and property grids that query this object through ICustomTypeDescriptor
 * therefore see the inner builder's properties, attributes and converter, not the abstract
 * properties declared here.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.Common;

namespace Optima.Common.DataAccess.SqlClient
{
    public abstract class OpDbConnectionStringBuilder : IDictionary, ICollection, IEnumerable, ICustomTypeDescriptor
    {
        private readonly DbConnectionStringBuilder dbConnectionStringBuilder;

        /// <summary>
        /// Rejects null so that every forwarding member can use the inner builder without checks.
        /// </summary>
        protected OpDbConnectionStringBuilder(DbConnectionStringBuilder dbConnectionStringBuilder)
        {
            if (dbConnectionStringBuilder == null)
            {
                throw new ArgumentNullException("dbConnectionStringBuilder");
            }

            this.dbConnectionStringBuilder = dbConnectionStringBuilder;
        }

        /// <summary>
        /// Nothing in this class ties these properties to the inner builder's keys; each derived
        /// class defines how they map onto its own builder.
        /// </summary>
        public abstract string AdoConnectionString { get; }
        public abstract string ApplicationName { get; set; }
        public abstract string ConnectionString { get; set; }
        public abstract int ConnectTimeout { get; set; }
        public abstract string DataSource { get; set; }
        public abstract bool Encrypt { get; set; }
        public abstract string InitialCatalog { get; set; }
        public abstract bool IntegratedSecurity { get; set; }
        public abstract string Password { get; set; }
        public abstract bool PersistSecurityInfo { get; set; }
        public abstract string UserID { get; set; }

        #region IDictionary Members

        /// <summary>
        /// Keys are passed as objects through the inner builder's IDictionary implementation, which
        /// decides how a non-string key is handled.
        /// </summary>
        public bool Contains(object key)
        {
            return ((IDictionary)InnerConnectionStringBuilder).Contains(key);
        }

        /// <summary>
        /// Adds to the inner builder, so the new entry becomes part of that builder's connection
        /// string.
        /// </summary>
        public void Add(object key, object value)
        {
            ((IDictionary)InnerConnectionStringBuilder).Add(key, value);
        }

        public void Clear()
        {
            // Empties the inner builder, removing every key at once.
            InnerConnectionStringBuilder.Clear();
        }

        /// <summary>
        /// Returns IDictionaryEnumerator, which does not satisfy IEnumerable.GetEnumerator, so that
        /// member is implemented separately below; both enumerate the inner builder.
        /// </summary>
        public IDictionaryEnumerator GetEnumerator()
        {
            return ((IDictionary)InnerConnectionStringBuilder).GetEnumerator();
        }

        /// <summary>
        /// Removes through the inner builder; the effect of an absent key is whatever that builder
        /// does.
        /// </summary>
        public void Remove(object key)
        {
            ((IDictionary)InnerConnectionStringBuilder).Remove(key);
        }

        /// <summary>
        /// Reads and writes go straight to the inner builder's entries, so a set here changes its
        /// connection string.
        /// </summary>
        public object this[object key]
        {
            get { return ((IDictionary)InnerConnectionStringBuilder)[key]; }
            set { ((IDictionary)InnerConnectionStringBuilder)[key] = value; }
        }

        public ICollection Keys
        {
            // Keys and Values come from the inner builder and reflect only the entries it holds.
            get { return InnerConnectionStringBuilder.Keys; }
        }

        public ICollection Values
        {
            get { return InnerConnectionStringBuilder.Values; }
        }

        public bool IsReadOnly
        {
            // IsReadOnly and IsFixedSize report the inner builder's own flags.
            get { return InnerConnectionStringBuilder.IsReadOnly; }
        }

        public bool IsFixedSize
        {
            get { return InnerConnectionStringBuilder.IsFixedSize; }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Kept explicit because the public GetEnumerator above has a different return type.
            return ((IEnumerable)InnerConnectionStringBuilder).GetEnumerator();
        }

        #endregion

        #region ICollection Members

        public void CopyTo(Array array, int index)
        {
            ((ICollection)InnerConnectionStringBuilder).CopyTo(array, index);
        }

        public int Count
        {
            // Counts the entries the inner builder holds.
            get { return InnerConnectionStringBuilder.Count; }
        }

        public object SyncRoot
        {
            // SyncRoot and IsSynchronized are the inner builder's, so any locking must use that
            // builder's root object.
            get { return ((ICollection)InnerConnectionStringBuilder).SyncRoot; }
        }

        public bool IsSynchronized
        {
            get { return ((ICollection)InnerConnectionStringBuilder).IsSynchronized; }
        }

        #endregion

        public AttributeCollection GetAttributes()
        {
            // From here on each type-descriptor member answers for the inner builder, so tools
            // that describe this object see the provider builder's metadata.
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetAttributes();
        }

        public string GetClassName()
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetClassName();
        }

        public string GetComponentName()
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetComponentName();
        }

        public TypeConverter GetConverter()
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetConverter();
        }

        public EventDescriptor GetDefaultEvent()
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetDefaultEvent();
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetDefaultProperty();
        }

        public object GetEditor(Type editorBaseType)
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetEditor(editorBaseType);
        }

        public EventDescriptorCollection GetEvents()
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetEvents();
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetEvents(attributes);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetProperties();
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetProperties(attributes);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The owner reported is whatever the inner builder returns, so edits made through its
            // property descriptors land on the inner builder.
            return ((ICustomTypeDescriptor)InnerConnectionStringBuilder).GetPropertyOwner(pd);
        }

        protected internal DbConnectionStringBuilder InnerConnectionStringBuilder
        {
            // Derived classes read this to reach the provider builder behind the shared members.
            get { return dbConnectionStringBuilder; }
        }
    }
}
