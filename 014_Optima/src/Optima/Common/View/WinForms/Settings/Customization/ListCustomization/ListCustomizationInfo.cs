/*
 * Holds a list's user table and column settings together with the procedure, context and sublist
 * that identify it, and round-trips them through XmlSerializer. Instances come from the
 * CreateInstance factories or from FromXml, each of which completes the column initialization
 * before returning. The public parameterless constructor exists for the serializer. Clone rebuilds
 * the identity and copies the settings into a new instance, while Merge appends another instance's
 * settings to this one.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [XmlRoot("ListCustomization")]
    public class ListCustomizationInfo
    {
        #region Private Fields

        /// <summary>
        /// Read-only and exposed through get-only properties, so XmlSerializer fills the existing
        /// collection instead of replacing it.
        /// </summary>
        private readonly UserTableInfoCollection _tablesInfo;

        private readonly UserColumnInfoCollection _columnsInfo;

        private int _procedureId;

        private int _contextId;

        /// <summary>
        /// Defaults to true; the procedure-only and sublist constructors switch it off.
        /// </summary>
        private bool _isContextableList;

        private string _sublistName;

        /// <summary>
        /// Set only by CreateWithOptionalContext and never written to XML.
        /// </summary>
        private bool _isExternal;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Do not use this constructor. This constructor is required for XML Serialization.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ListCustomizationInfo()
        {
            _tablesInfo = new UserTableInfoCollection();
            _columnsInfo = new UserColumnInfoCollection();
            _isContextableList = true;
            _sublistName = string.Empty;
            _isExternal = false;
        }

        private ListCustomizationInfo(int procedureId)
        {
            _tablesInfo = new UserTableInfoCollection();
            _columnsInfo = new UserColumnInfoCollection();
            _isContextableList = true;
            _sublistName = string.Empty;
            _isExternal = false;
            _procedureId = procedureId;
            // Without a context id the list is not contextable, so ContextId is left out of the
            // XML.
            IsContextable = false;
        }

        private ListCustomizationInfo(int procedureId, int contextId)
        {
            _tablesInfo = new UserTableInfoCollection();
            _columnsInfo = new UserColumnInfoCollection();
            _isContextableList = true;
            _sublistName = string.Empty;
            _isExternal = false;
            _procedureId = procedureId;
            _contextId = contextId;
        }

        /// <summary>
        /// Initializes new inctance for the subordinary list
        /// </summary>
        private ListCustomizationInfo(int procedureId, string sublistName)
        {
            _tablesInfo = new UserTableInfoCollection();
            _columnsInfo = new UserColumnInfoCollection();
            _isContextableList = true;
            _sublistName = string.Empty;
            _isExternal = false;
            _procedureId = procedureId;
            _sublistName = sublistName;
            IsContextable = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The result is contextable with context 0 and no sublist.
        /// </summary>
        public static ListCustomizationInfo CreateInstance()
        {
            ListCustomizationInfo instance = new ListCustomizationInfo();
            instance.completeColumnsInitialization();
            return instance;
        }

        public static ListCustomizationInfo CreateInstance(int procedureId)
        {
            ListCustomizationInfo instance = new ListCustomizationInfo(procedureId);
            instance.completeColumnsInitialization();
            return instance;
        }

        public static ListCustomizationInfo CreateInstance(int procedureId, int contextId)
        {
            ListCustomizationInfo instance = new ListCustomizationInfo(procedureId, contextId);
            instance.completeColumnsInitialization();
            return instance;
        }

        public static ListCustomizationInfo CreateInstance(int procedureId, string sublistName)
        {
            ListCustomizationInfo instance = new ListCustomizationInfo(procedureId, sublistName);
            instance.completeColumnsInitialization();
            return instance;
        }

        internal static ListCustomizationInfo CreateWithOptionalContext(int? contextId = null, string sublistName = "")
        {
            // Unlike the CreateInstance factories, this one does not call
            // completeColumnsInitialization.
            ListCustomizationInfo instance = new ListCustomizationInfo();
            if (contextId != null)
            {
                instance.ContextId = (int)contextId;
            }
            else
            {
                // A missing context makes the list non-contextable; a given one keeps the default
                // true.
                instance.IsContextable = false;
            }
            instance._sublistName = sublistName;
            instance._isExternal = true;
            return instance;
        }

        #endregion

        #region Public Properties

        [XmlArray("UserTables")]
        public UserTableInfoCollection TablesInfo
        {
            get
            {
                return _tablesInfo;
            }
        }

        [XmlArray("UserColumns")]
        public UserColumnInfoCollection ColumnsInfo
        {
            get
            {
                return _columnsInfo;
            }
        }

        [XmlAttribute]
        public int ProcedureId
        {
            get
            {
                return _procedureId;
            }
            set
            {
                _procedureId = value;
            }
        }

        [XmlAttribute]
        [DefaultValue(true)]
        public bool IsContextable
        {
            get
            {
                return _isContextableList;
            }
            set
            {
                _isContextableList = value;
            }
        }

        [XmlAttribute]
        public int ContextId
        {
            get
            {
                return _contextId;
            }
            set
            {
                _contextId = value;
            }
        }

        /// <summary>
        /// Follows XmlSerializer's ShouldSerialize naming, so ContextId is written only for
        /// contextable lists.
        /// </summary>
        public bool ShouldSerializeContextId()
        {
            return IsContextable;
        }

        public int? GetActualContextId()
        {
            // A non-contextable list reports null even if ContextId holds a number.
            return IsContextable ? _contextId : (int?)null;
        }

        /// <summary>
        /// An empty sublist name is not written, and reading it back leaves the constructor's empty
        /// string.
        /// </summary>
        [DefaultValue("")]
        [XmlAttribute]
        public string SublistName
        {
            get
            {
                return _sublistName;
            }
            set
            {
                _sublistName = value;
            }
        }

        #endregion

        #region Internal Properties

        [XmlIgnore]
        internal bool IsExternal
        {
            get
            {
                return _isExternal;
            }
        }

        #endregion

        #region Public Static Methods

        public static ListCustomizationInfo FromXml(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ListCustomizationInfo));
            StringReader reader = new StringReader(xml);
            try
            {
                // Completing the column initialization after deserializing puts instances read
                // from XML in the same state as those from CreateInstance.
                ListCustomizationInfo info = (ListCustomizationInfo)serializer.Deserialize(reader);
                info.completeColumnsInitialization();
                return info;
            }
            catch (InvalidOperationException exc)
            {
                // XmlSerializer reports malformed or mismatched XML as InvalidOperationException,
                // so callers only need to catch the format exception.
                throw new ListCustomizationInfoFormatException(exc);
            }
        }

        public string ToXml()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ListCustomizationInfo));
            // StringWriter reports UTF-16, so the XML declaration names utf-16 whatever encoding
            // the text is later stored in.
            StringWriter writer = new StringWriter(new StringBuilder());
            serializer.Serialize(writer, this);
            return writer.GetStringBuilder().ToString();
        }

        #endregion

        #region Public Methods

        public ListCustomizationInfo Clone()
        {
            ListCustomizationInfo instance;
            // A sublist name takes priority over the context, so a list with both loses its
            // context in the copy.
            if (!string.IsNullOrEmpty(SublistName))
            {
                instance = CreateInstance(ProcedureId, SublistName);
            }
            else if (IsContextable)
            {
                instance = CreateInstance(ProcedureId, ContextId);
            }
            else
            {
                instance = CreateInstance(ProcedureId);
            }
            // The new instance starts with empty collections, so the copy holds exactly this
            // instance's tables and columns; IsExternal is not carried over.
            instance.mergeInfo(this, true);
            return instance;
        }

        public void Merge(ListCustomizationInfo info)
        {
            mergeInfo(info, false);
        }

        #endregion

        #region Private Methods

        private void mergeInfo(ListCustomizationInfo info, bool clone)
        {
            // Items are appended, never matched or replaced, so merging the same info twice
            // duplicates its entries.
            foreach (UserTableInfo otherTableInfo in info.TablesInfo)
            {
                UserTableInfo tableInfo = _tablesInfo.AddNew();
                // An AddNew that returns null skips that item without an error.
                if (tableInfo != null)
                {
                    // The clone flag is passed only to tables; columns are copied by the same
                    // Assign either way.
                    tableInfo.Assign(otherTableInfo, clone);
                }
            }
            foreach (UserColumnInfo otherColumnInfo in info.ColumnsInfo)
            {
                UserColumnInfo columnInfo = _columnsInfo.AddNew();
                if (columnInfo != null)
                {
                    columnInfo.Assign(otherColumnInfo);
                }
            }
        }

        private void completeColumnsInitialization()
        {
            ColumnsInfo.CompleteInitialization();
        }

        #endregion
    }
}
