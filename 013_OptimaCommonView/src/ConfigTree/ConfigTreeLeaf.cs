/*
 * Represents a tree node that opens a view. It stores the view id and an optional parameter and
 * reports its node type as Leaf. A clone is a new leaf built from the same path, name,
 * description, schemas, id and parameter, so the clone and the original share the parameter
 * object.
 */
using System;
using System.Xml.Serialization;
using Common;

namespace Optima.Common.View.ConfigTree {
    [Serializable]
    public class ConfigTreeLeaf : ConfigTreeNode {
        readonly ViewId viewId;
        readonly object parameter;
        public ConfigTreeLeaf(ViewId id, string path, string name, string description, Optima.Common.ConfigurationSchema schemas, object parameter) 
            : base(path, name, description, schemas) {
            this.viewId = id;
            this.parameter = parameter;
        }
        public override ViewId ViewId {
            get { return this.viewId; }
        }

        public override object Parameter {
            get { return this.parameter; }
        }

        protected override ConfigTreeNodeType CreateTreeNodeType() {
            return ConfigTreeNodeType.Leaf;
        }

        protected override ConfigTreeNode CreateClone() {
            return new ConfigTreeLeaf(this.viewId, base.Path, base.Name, base.Description, base.Schemas, this.parameter);
        }
    }
}
