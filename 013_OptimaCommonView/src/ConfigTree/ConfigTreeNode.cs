/*
 * A node of the configuration tree, identified by a backslash-separated path. The path's last
 * segment gives the default display name and the part before it gives the folder. Children are
 * held in a lazily created dictionary keyed by their full paths. Subclasses change behaviour
 * through the virtual properties and through CreateTreeNodeType and CreateClone, which the
 * constructor and Clone call.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Resources;
using Optima.Common.Helpers;

namespace Optima.Common.View.ConfigTree
{
    [Serializable()]
    public class ConfigTreeNode : ICloneable
    {
        protected String name;
        protected String description;        
        private Dictionary<string, ConfigTreeNode> nodes;        
        protected ConfigurationSchema schemas;

        private readonly string path;
        private ConfigTreeNodeType configTreeNodeType;
        private String nodeName;
        private String folder;

        public ConfigTreeNode(string path, string name, string description, ConfigurationSchema schemas) : this(path, schemas)
        {
            // The chained constructor has already set nodeName from the path, so name is used only
            // when the path's last segment is empty, for example when the path ends in a
            // backslash.
            if (String.IsNullOrEmpty(nodeName))
            {
                nodeName = name;
            }

            this.name = name;
            this.description = description;            
        }

        public ConfigTreeNode(string path, ConfigurationSchema schemas)
        {
            nodeName = GetNodeName(path);
            folder = GetFolder(path);
            this.path = path;            
            this.schemas = schemas;
            // This virtual call runs from the constructor, so an override executes before the
            // subclass constructor body and must not rely on subclass fields.
            this.configTreeNodeType = CreateTreeNodeType();
        }

        private string GetFolder(string path)
        {
            // Example: A\B\C gives the folder A\B and, in GetNodeName, the node name C. A path
            // with no backslash gives an empty folder and uses the whole path as the name.
            int i = path.LastIndexOf('\\');            
            if(i>=0)
            {
                return path.Substring(0, i);
            }
            return String.Empty;
        }

        private string GetNodeName(string path)
        {
            string[] split = path.Split('\\');
            return split[split.Length - 1];
        }

        protected virtual ConfigTreeNodeType CreateTreeNodeType()
        {
            return ConfigTreeNodeType.Folder;
        }

        public virtual String NodeName
        {
            get { return nodeName; }
            set { nodeName = value; }
        }

        public virtual Object Parameter
        {
            get { return null; }
        }

        public String Path
        {
            get { return path; }
        }

        public String Folder
        {
            get { return folder; }
        }

        public virtual ConfigurationSchema Schemas
        {
            get
            {
                return schemas;
            }
        }

        public virtual String Name
        {
            get { return name; }
            internal set { name = value; }
        }

        public virtual String Description
        {
            get { return description; }            
        }

        public ConfigTreeNodeType ConfigTreeNodeType
        {
            get { return configTreeNodeType; }            
        }

        /// <summary>
        /// Reads the field directly, so checking for children does not allocate an empty
        /// dictionary.
        /// </summary>
        public bool HasNodes { get { return nodes != null && nodes.Count > 0; } }

        public virtual Object[] Values
        {
            get
            {
                return new object[] { NodeName, Name, Description,ViewId };
            }
        }

        public Dictionary<string, ConfigTreeNode> Nodes
        {
            get {
                return nodes ?? (nodes = new Dictionary<string, ConfigTreeNode>());
            }
        }

        public IEnumerable<string> SubPaths
        {
            get {
                // Likewise avoids creating the dictionary for a node that never had children.
                return nodes == null ? new string[0] : Nodes.Keys;
            }
        }
        
        public void AddNode(ConfigTreeNode node)
        {
            // Children are keyed by their full path, so adding a node whose path already exists
            // replaces the earlier one.
            Nodes[node.Path] = node;
        }

        public void AddNodes(ConfigTreeNode[] nodes)
        {
            foreach(ConfigTreeLeaf leaf in nodes)
            {
                AddNode(leaf);
            }          
        }

        public void RemoveNode(ConfigTreeNode node)
        {
            Nodes.Remove(node.Path);
        }

        public ConfigTreeNode GetNode(string subPath)
        {
            // The dictionary indexer throws KeyNotFoundException when no child has that path.
            return Nodes[subPath];
        }
                
        public override string ToString()
        {
            return name;
        }
                
        public virtual ViewId ViewId
        {
            get { return ViewId.Undefined; }
        }

        internal void SetRoot()
        {
            this.configTreeNodeType = ConfigTreeNodeType.Root;
        }
        
        public virtual Object Clone()
        {
            var clone = CreateClone();    
            // Children are cloned recursively, so the copy shares no child nodes with the
            // original. CreateClone supplies the node itself, which lets subclasses return their
            // own type.
            Nodes.ForEach(n => clone.Nodes.Add(n.Key, (ConfigTreeNode)n.Value.Clone()));            
            return clone;
        }

        protected virtual ConfigTreeNode CreateClone()
        {
            return new ConfigTreeNode(path, name, description, schemas);
        }
    }
}
