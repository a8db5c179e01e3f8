/*
 * Builds and walks a tree of named nodes, any of which can carry error details for a field. Tree
 * keeps a single cursor, currentNode. CreateNode moves it into a new child and CloseCurrentNode
 * moves it back up; NextNode later moves the same cursor through the tree depth-first. Each
 * TreeNode holds its children strongly in Nodes but its parent only through a WeakReference. Path
 * and PathWithCount rebuild a slash-separated location by following those parent links up to the
 * unnamed root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Schema;
using System.IO;

namespace Optima.Common.Logic.EdeklaracjeXMLValidator
{
    /// <summary>
    /// Every restriction is kept as a string exactly as assigned; nothing here parses or checks the
    /// values.
    /// </summary>
    public class FieldRestrictions
    {
        public string MaxExclusive; //Granica wyłączna max - wartość maksymalna
        public string MaxInclusive; //Granica włączna max - wartość maksymalna
        public string MinExclusive; //Granica wyłączna min - wartość minimalna
        public string MinInclusive; //Granica włączna min - wartość minimalna
        public string Length;
        public string MinLength;
        public string MaxLength;
        public string FractionDigits; //Cyfry dziesiętne - liczba cyfr dziesiętnych
        public string TotalDigits; //Liczba cyfr - liczba cyfr liczby
        public string EnumerationValues;
    }

    [DebuggerDisplay("{Path}")]
    public class TreeNode
    {
        public List<TreeNode> Nodes;
        private string name;
        /// <summary>
        /// Held weakly so a child does not keep its parent alive. ParentNode returns null once the
        /// parent is collected, which can happen only when nothing else, such as the owning Tree,
        /// still references it.
        /// </summary>
        private WeakReference parentNode;

        //errors
        private string msg;
        private string localFieldName;
        private string fieldName;
        private string value;
        private string valueType;
        private string fieldDescription;
        private FieldRestrictions restrictions;
        /// <summary>
        /// Index of the next child that Tree.NextNode will enter. It is set back to 0 once all
        /// children have been visited.
        /// </summary>
        public int CurrentChildPositon;
        private bool isError;
        

        public string LocalFieldName { get { return this.localFieldName; } }
        public string FieldName { get { return this.fieldName; } }
        public string FieldValue { get { return this.value; } }
        public string FieldDescription { get { return fieldDescription; } }
        public string FieldType { get { return this.valueType; } }
        public FieldRestrictions Restrictions { get { return this.restrictions; } }
        public bool IsError { get { return this.isError; } }
        public string ErrorMsg { get { return this.msg; } }
        // elements
        public string Name { get { return this.name; } }
        public TreeNode ParentNode { get { return ((this.parentNode == null || !this.parentNode.IsAlive) ? null : ((TreeNode)this.parentNode.Target)); } }

        public TreeNode(TreeNode parentNode)
        {
            this.parentNode = new WeakReference(parentNode);
            this.isError = false;
            this.Nodes = new List<TreeNode>();
        }
        public TreeNode AddNode(string Name)
        {
            TreeNode rtn = new TreeNode(this);
            rtn.name = Name;
            this.Nodes.Add(rtn);
            return rtn;
        }

        /// <summary>
        /// Calling this again on the same node replaces every earlier detail, so only the last
        /// error is kept.
        /// </summary>
        public void Error(string localName, string name, string fieldDescription, string value, string fieldType, FieldRestrictions restrictions, string msg)
        {
            this.msg = msg;
            this.localFieldName = localName;
            this.fieldName = name;
            this.value = value;
            this.valueType = fieldType;
            this.fieldDescription = fieldDescription;
            this.restrictions = restrictions;
            this.isError = true;
        }

        /// <summary>
        /// Joins names from the topmost named ancestor down to this node, and stops at the unnamed
        /// root. For root &gt; a &gt; b, the Path of b is "a/b"; the root's own Path is empty.
        /// </summary>
        public string Path
        {
            get
            {
                if (this.name == null) return "";
                string result = this.name;
                TreeNode tn = (TreeNode)this.parentNode.Target;
                while (tn != null && tn.name != null)
                {
                    result = tn.name + "/" + result;
                    if (tn.parentNode == null) break;
                    tn = (TreeNode)tn.parentNode.Target;
                }
                return result;
            }
        }

        /// <summary>
        /// Like Path, but adds a 1-based index after any name that occurs more than once among its
        /// siblings. For root &gt; a &gt; (b, b), the second b gives "a/b[2]", while a, being
        /// unique, has no index.
        /// </summary>
        public string PathWithCount
        {
            get
            {
                if (this.name == null) return "";
                List<string> temp = new List<string>();
                TreeNode current = this;
                TreeNode parent = (TreeNode)this.parentNode.Target;

                while (parent != null)
                {
                    int posCount = 0;
                    foreach (TreeNode sibling in parent.Nodes)
                    {
                        if (sibling.name == current.name)
                            posCount++;
                    }

                    // A second count, stopping at this node by reference, gives its position among
                    // the siblings that share its name.
                    if (posCount > 1)
                    {
                        posCount = 0;
                        foreach (TreeNode sibling in parent.Nodes)
                        {
                            if (sibling.name == current.name)
                            {
                                posCount++;
                                if (sibling == current) break;
                            }
                        }
                        temp.Add(String.Format("{0}[{1}]", current.name, posCount));
                    }
                    else
                        temp.Add(current.name);

                    if (parent.parentNode == null) break;



                    current = parent;
                    parent = (TreeNode)parent.parentNode.Target;
                }
                // temp holds the leaf first, so prepending each entry restores the top-down order.
                string result = "";
                foreach (string s in temp)
                {
                    if (result.Length == 0)
                        result = s;
                    else
                        result = s + "/" + result;
                }


                return result;
            }
        }
    }

    public class Tree
    {
        private TreeNode root;
        public TreeNode currentNode;

        public TreeNode Root { get { return this.root; } }
        public Tree()
        {
            root = new TreeNode(null);
            currentNode = root;
        }
        public void CreateNode(string Name)
        {
            currentNode = currentNode.AddNode(Name);
        }
        public void CloseCurrentNode()
        {
            currentNode = currentNode.ParentNode;
        }

        /// <summary>
        /// Moves the cursor one step depth-first: into the next unvisited child if there is one,
        /// otherwise up to the parent, which is returned again. For root &gt; (a &gt; c, b),
        /// successive calls return a, c, a, root, b, root and then null. The walk starts wherever
        /// currentNode is, so every CreateNode must be closed first for the walk to begin at the
        /// root.
        /// </summary>
        public TreeNode NextNode()
        {
            TreeNode result = null;
            if (this.currentNode == null) return null;
            if (currentNode.Nodes.Count > currentNode.CurrentChildPositon)
            {
                result = currentNode.Nodes[currentNode.CurrentChildPositon];
                currentNode.CurrentChildPositon++;
                currentNode = result;
            }
            else
            {
                // Resetting the position lets this subtree be walked again on a later pass.
                currentNode.CurrentChildPositon = 0;
                currentNode = currentNode.ParentNode;
                result = currentNode;
            }

            return result;
        }
    }
}
