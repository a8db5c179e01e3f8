/*
 * Builds the node tree of a DevExpress tree list from a DataView by linking each row to the row
 * whose key equals its parent value. CreateAllNodes first maps key values to row indexes in one
 * Hashtable. It then walks each row's ancestor chain upward and creates the nodes from the top
 * down, overwriting each hash entry with its node so that later rows find parents already built.
 * When a key value occurs twice, rows get synthetic integer keys, and each later duplicate
 * receives a copy of the first row's subtree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpDataViewData : DataViewData, ITreeListData
    {
        #region .ctor
        public OpDataViewData(TreeList treeList, DataView dataView) : base(treeList, dataView) {}
        #endregion

        #region ITreeListData
        public override object GetValue(int nodeID, object columnID)
        {
            // Node id -100000 reads as DBNull.Value for every column, without the base lookup.
            if (nodeID == -100000)
            {
                return DBNull.Value;
            }
            return base.GetValue(nodeID, columnID);
        }

        /// <summary>
        /// Wrapping the write in BeginEdit/EndEdit makes a row that implements IEditableObject take
        /// the change as one edit; rows without it are written directly.
        /// </summary>
        void ITreeListData.SetValue(int nodeId, object columnId, object value)
        {
            IEditableObject editable = GetEditableObject(nodeId);
            if (editable != null)
            {
                editable.BeginEdit();
            }

            this.SetValueCore(nodeId, columnId, value);

            if (editable != null)
            {
                editable.EndEdit();
            }
        }
        #endregion

        #region base override
        protected override void CreateAllNodes()
        {
            if (DataList != null)
            {
                object keyField   = GetServiceFieldDescriptor(TreeList.KeyFieldName);
                object parentField = GetServiceFieldDescriptor(TreeList.ParentFieldName);
                // Without both a key field and a parent field there is no hierarchy to resolve, so
                // the rows become flat root nodes.
                if (keyField == null || parentField == null)
                {
                    CreateRootNodes();
                    return;
                }
                // hash maps a key value to its row index until that row's node is created, and to
                // the TreeListNode itself afterwards; later steps tell the two states apart by
                // type.
                Hashtable hash = new Hashtable();
                int absentValueValue = 0;
                bool sameKeyFlag = false;
                Dictionary<object, int> dictionary = new Dictionary<object, int>();
                Dictionary<int, int> dictionary1 = new Dictionary<int, int>();
                for (int i = 0; i < DataList.Count; i++)
                {
                    object obj2 = GetKeyValue(i, keyField);
                    // Rows with no key value get consecutive integers 0, 1, 2 and so on as keys,
                    // so they can still be stored.
                    if (obj2 == AbsentValue)
                    {
                        obj2 = absentValueValue++;
                    }
                    try
                    {
                        // Hashtable.Add throws on an existing key, which is how a duplicated key
                        // value is detected; the first duplicate stops this pass.
                        hash.Add(obj2, i);
                    }
                    catch (ArgumentException)
                    {
                        sameKeyFlag = true;
                        break;
                    }
                }
                int key = 0;
                if (sameKeyFlag)
                {
                    // In duplicate mode every row's key is its own index. dictionary keeps the
                    // first row index for each key value, and dictionary1 lists each later
                    // duplicate row. Example: keys A, B, A give dictionary {A:0, B:1} and
                    // dictionary1 {2:2}, and key ends at 3.
                    hash.Clear();
                    for (int j = 0; j < DataList.Count; j++)
                    {
                        object obj3 = GetKeyValue(j, keyField);
                        int num3 = key++;
                        if (dictionary.ContainsKey(obj3))
                        {
                            dictionary1.Add(j, num3);
                        }
                        else
                        {
                            dictionary.Add(obj3, num3);
                        }
                        hash.Add(num3, j);
                    }
                }
                // The counter restarts so that absent keys get the same integers as in the first
                // pass; in duplicate mode the counter equals the row index and so matches the
                // synthetic keys.
                absentValueValue = 0;
                ArrayList arrayList = new ArrayList();
                for (int index = 0; index < DataList.Count; index++)
                {
                    object obj4 = GetKeyValue(index, keyField);
                    if (obj4 == AbsentValue || sameKeyFlag)
                    {
                        obj4 = absentValueValue++;
                    }
                    // Walks from the row up through its parents while the current key still maps
                    // to a row index, collecting keys not yet built; the walk stops at a built
                    // node, at a key missing from hash, or at a null parent.
                    while (hash[obj4] is int)
                    {
                        arrayList.Add(obj4);
                        object obj5 = GetParentValueOrRoot((int)hash[obj4], parentField);
                        if (obj5 == null)
                        {
                            break;
                        }
                        // Parent values are translated to the synthetic key of the first row with
                        // that key value; a parent with no matching row goes to RootValue.
                        if (sameKeyFlag)
                        {
                            if (dictionary.ContainsKey(obj5))
                            {
                                obj5 = dictionary[obj5];
                            }
                            else
                            {
                                obj5 = TreeList.RootValue;
                            }
                        }
                        // Rows whose parents form a loop would keep this walk going forever; once
                        // the chain repeats, its middle entry equals the next parent. The code
                        // then finds the loop length from the last occurrence of that parent and
                        // removes the repeated tail. Example: A→B→A gives the chain A, B, A with
                        // next parent B, so the loop length is 2 and the chain is cut to A, B.
                        if (arrayList[arrayList.Count / 2].Equals(obj5))
                        {
                            int index1 = arrayList.Count - 1;
                            while (index1 >= 0)
                            {
                                if (arrayList[index1].Equals(obj5))
                                {
                                    break;
                                }
                                index1--;
                            }
                            int num7 = arrayList.Count - index1;
                            index1 = arrayList.Count / 2 + num7 - 1;
                            while (index1 >= num7)
                            {
                                if (!arrayList[index1].Equals(arrayList[index1 - num7]))
                                {
                                    break;
                                }
                                index1--;
                            }
                            arrayList.RemoveRange(index1 + 1, arrayList.Count - index1 - 1);
                            break;
                        }
                        obj4 = obj5;
                    }
                    // Nodes are created from the top of the chain down, so each parent exists
                    // before its child. GetNode gives null while a parent's entry is still a row
                    // index or missing, so the top row of a broken loop is created with a null
                    // parent.
                    for (int num8 = arrayList.Count - 1; num8 >= 0; num8--)
                    {
                        obj4 = arrayList[num8];
                        int id = (int)hash[obj4];
                        object keyValue = GetParentValueOrRoot(id, parentField);
                        if (sameKeyFlag)
                        {
                            if (dictionary.ContainsKey(keyValue))
                            {
                                keyValue = dictionary[keyValue];
                            }
                            else
                            {
                                keyValue = TreeList.RootValue;
                            }
                        }
                        TreeListNode parent = GetNode(hash, keyValue);
                        hash[obj4] = CreateNode(id, parent, null);
                    }
                    arrayList.Clear();
                    // obj4 ends as this row's own key whether or not the chain was empty, so the
                    // node's index follows the row's position in DataList.
                    SetNodeIndex((TreeListNode)hash[obj4], index);
                }
                // Each later duplicate row's node receives a copy of the subtree under the first
                // row with the same key value; the copies take indexes from key onward, after all
                // real rows.
                if (sameKeyFlag)
                {
                    foreach (KeyValuePair<int, int> pair in dictionary1)
                    {
                        int id2 = pair.Key;
                        TreeListNode destinationNode = (TreeListNode)hash[(int)pair.Value];
                        object obj7 = GetKeyValue(id2, keyField);
                        if (dictionary.ContainsKey(obj7))
                        {
                            int num10 = dictionary[obj7];
                            TreeListNode originalNode = (TreeListNode)hash[num10];
                            // Copying the original subtree into a node that lies inside that
                            // subtree would never end, so this case throws first.
                            DuplicatedNode_CheckCyclicDependency(originalNode, destinationNode, obj7);
                            Copy(originalNode, destinationNode, ref key);
                        }
                    }
                }
            }
        }
        #endregion

        #region Внутренние методы
        /// <summary>
        /// Returns null for a null key, and also for a key whose entry is still a row index or is
        /// absent.
        /// </summary>
        private TreeListNode GetNode(Hashtable hash, object keyValue)
        {
            if (keyValue != null)
            {
                return hash[keyValue] as TreeListNode;
            }
            return null;
        }

        /// <summary>
        /// A parent value judged null by TreeListData.IsNull counts as a child of
        /// TreeList.RootValue.
        /// </summary>
        private object GetParentValueOrRoot(int id, object parentField)
        {
            object parentValue = GetParentValue(id, parentField);

            if (TreeListData.IsNull(parentValue))
            {
                parentValue = TreeList.RootValue;
            }

            return parentValue;
        }
        #endregion

        #region Проверка кол-ва родителей
        /// <summary>
        /// Копирует узел в другой узел
        /// </summary>
        private void Copy(TreeListNode originalNode, TreeListNode destinationNode, ref int index)
        {
            // Recurses depth-first. For each child it creates a node over the same data row id,
            // and it gives the new nodes consecutive indexes through the shared counter.
            foreach (TreeListNode n in originalNode.Nodes)
            {
                TreeListNode newNode = this.CreateNode(n.Id, destinationNode, null);

                this.SetNodeIndex(newNode, index);
                index++;

                this.Copy(n, newNode, ref index);
            }
        }

        /// <summary>
        /// Searches the whole subtree of node and throws ArgumentException naming the duplicated
        /// key if parentNode is found in it.
        /// </summary>
        private void DuplicatedNode_CheckCyclicDependency(TreeListNode node, TreeListNode parentNode, object keyValue)
        {
            foreach (TreeListNode n in node.Nodes)
            {
                if (n == parentNode)
                {
                    throw new ArgumentException(string.Format("Data source is not correct! Key value {0} is duplicated in data source. Tree can not be created.", keyValue));
                }
                DuplicatedNode_CheckCyclicDependency(n, parentNode, keyValue);
            }
        }
        #endregion
    }
}
