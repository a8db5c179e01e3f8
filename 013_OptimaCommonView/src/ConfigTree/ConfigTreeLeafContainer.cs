/*
 * A config tree node that stands for several alternative leaves, each paired with a condition. The
 * first leaf whose condition returns true is the active node, and Description, ViewId and Values
 * are read from it. Schemas merges the container's own flags with those of every leaf, and Clone
 * copies the leaves but keeps the same condition delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Resources;
using Optima.Common.Helpers;

namespace Optima.Common.View.ConfigTree
{
    [Serializable()]
    public class ConfigTreeLeafContainer : ConfigTreeNode
    {
        /// <summary>
        /// When several conditions are true, the active leaf is the one that comes first in the
        /// dictionary's enumeration.
        /// </summary>
        private IDictionary<ConfigTreeNode, Func<bool>> leafs;

        public ConfigTreeLeafContainer(String path, ConfigurationSchema schemas)
            : base(path, schemas)
        {
            leafs = new Dictionary<ConfigTreeNode, Func<bool>>();
        }

        public IDictionary<ConfigTreeNode, Func<bool>> Leafs
        {
            get { return leafs; }
            set { leafs = value; }
        }

        protected override ConfigTreeNodeType CreateTreeNodeType()
        {
            return ConfigTreeNodeType.LeafContainer;
        }

        public override string Description
        {
            get {
                return TryGetActiveNode(n => n.Description) ?? String.Empty;
            }
        }

        public override ViewId ViewId
        {
            get
            {
                return TryGetActiveNode(n => n.ViewId);
            }
        }

        public override Object[] Values
        {
            get { return TryGetActiveNode(n => n.Values) ?? base.Values; }
        }

        private T TryGetActiveNode<T>(Func<ConfigTreeNode,T> func)
        {
            var node = ActiveNode;
            return node == null ? default(T) : func(node);
        }

        public ConfigTreeNode ActiveNode
        {
            get
            {
                try
                {
                    // FirstOrDefault throws ArgumentNullException when Leafs has been set to null.
                    // Both that case and the case where no condition matches give a null node.
                    var kvp = Leafs.FirstOrDefault(l => l.Value());                
                    return kvp.Key;
                }
                catch (ArgumentNullException)
                {
                    return null;
                }                
            }
        }

        public override ConfigurationSchema Schemas
        {                       
            get {
                // ORs the container's flags with every leaf's flags, so RemoveDisabledFolders
                // keeps the container for any schema that one of its leaves supports.
                return base.Schemas | Leafs.Keys.Select(n=>n.Schemas).Aggregate((s1,s2)=>s1|s2);
            }
        }

        protected override ConfigTreeNode CreateClone()
        {
            return new ConfigTreeLeafContainer(Path, Schemas);
        }

        public override object Clone()
        {
            ConfigTreeLeafContainer clone = (ConfigTreeLeafContainer)base.Clone();
            // Each leaf node is cloned deeply, but the clone shares the original Func<bool>
            // conditions.
            Leafs.ForEach(l => clone.Leafs.Add((ConfigTreeNode)l.Key.Clone(), l.Value));
            return clone;
        }
    }
}
