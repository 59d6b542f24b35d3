/*
 * Computes a list of edit actions that turns one description tree into another, and replays such a
 * list onto the old tree in place. DiffTrees handles the root-level cases and passes same-type
 * roots to DiffTreesHelper. DiffTreesHelper emits resets, additions and updates for scalar and
 * node properties, then item replacements, clears and additions for arrays, and finally hands
 * reshaped arrays to ReconcileArrays. Matched child nodes recurse back into DiffTreesHelper. The
 * indexes in the list assume ApplyDiff runs the actions strictly in order. DiffTreesHelper copies
 * old ids onto the matched new nodes, so the ids that ApplyDiff records in DiffApplyInfo refer to
 * nodes kept in the old tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Builds a list of actions that turns an old description tree into a new one, and applies such
    /// a list to the old tree in place.
    /// </summary>
    internal class DescriptionTreeReconciler
    {
        /// <summary>
        /// Applies actions in list order, so each index must refer to the array as it stands after
        /// all earlier actions. DiffTrees emits indexes that follow this rule. Ids of detached
        /// nodes end up in RemovedIds, and nodes added as values end up in NewPropertyValues or
        /// NewCollectionContent.
        /// </summary>
        public static DiffApplyInfo ApplyDiff(DescriptionTreeNode oldTree, 
            List<DescriptionTreeAction> diff)
        {
            // Collects what the replay touched: ids of nodes taken out of the tree, plus the
            // actions whose new value is a node, split into property values, collection items and
            // root content.
            DiffApplyInfo info = new DiffApplyInfo();
            for (int i = 0; i < diff.Count; i++) {
                DescriptionTreeAction action = diff[i];
                // Action types not listed in this switch are passed over and change nothing.
                switch (action.ActionType) {
                    case DescriptionTreeActionType.UpdateProperty:
                        // OldValue was captured when the action was built, so if it is a node its
                        // id is recorded before the property is overwritten.
                        if (action.OldValue is DescriptionTreeNode) {
                            long id = ((DescriptionTreeNode)action.OldValue).Id;
                            info.RemovedIds.Add(id);
                        }
                        // One path serves both kinds of update: added properties, which have a
                        // null OldValue, and changed ones. The metadata is passed along with the
                        // value.
                        action.TargetNode.UpdateWithMeta(action.PropertyName,
                            action.NewValue, action.PropertyMetadata);
                        if (action.NewValue is DescriptionTreeNode) {
                            long id = ((DescriptionTreeNode)action.NewValue).Id;
                            // A node removed earlier and attached again by a later action is taken
                            // out of RemovedIds, so moves are not reported as removals.
                            if (info.RemovedIds.Contains(id)) 
                                info.RemovedIds.Remove(id);
                            // Only node values are reported here. A scalar update changes the tree
                            // but adds no entry to the info.
                            info.NewPropertyValues.Add(action);
                        }
                        break;
                    // Emitted for properties that exist on the old node but not on the new one,
                    // and only when isDelta is false.
                    case DescriptionTreeActionType.ResetProperty:
                        if (action.OldValue is DescriptionTreeNode) {
                            long id = ((DescriptionTreeNode)action.OldValue).Id;
                            info.RemovedIds.Add(id);
                        }
                        action.TargetNode.Remove(action.PropertyName);
                        break;

                    case DescriptionTreeActionType.ReplaceItem:
                        //is root node replace
                        if (action.TargetNode == null) {
                            // For a root replace, OldValue is the whole old tree, so the root id
                            // is recorded. The new root is not written anywhere here and is only
                            // handed back through NewRootContent.
                            info.RemovedIds.Add(((DescriptionTreeNode)action.OldValue).Id);
                            info.NewRootContent.Add(action);
                            break;
                        }
                        // The array is changed in place, so anything else holding the same array
                        // sees the replacement as well.
                        object[] olds = (object[])action.TargetNode.Get(action.PropertyName).Value;
                        // OldIndex has to lie inside the array as it stands now. An index past the
                        // end throws IndexOutOfRangeException.
                        object oldVal = olds[action.OldIndex];
                        if (oldVal is DescriptionTreeNode) {
                            long id = ((DescriptionTreeNode)oldVal).Id;
                            info.RemovedIds.Add(id);
                        }
                        olds[action.OldIndex] = action.NewValue;
                        if (action.NewValue is DescriptionTreeNode) {
                            long id = ((DescriptionTreeNode)action.NewValue).Id;
                            if (info.RemovedIds.Contains(id))
                                info.RemovedIds.Remove(id);
                            info.NewCollectionContent.Add(action);
                        }
                        break;

                    case DescriptionTreeActionType.RemoveItem:
                        //is root node remove
                        if (action.TargetNode == null) {
                            // A root removal only records the root id. Nothing is detached from
                            // oldTree, and nothing is added to NewRootContent.
                            info.RemovedIds.Add(((DescriptionTreeNode)action.OldValue).Id);
                            break;
                        }
                        // The array is read from the property at this moment, so it already
                        // reflects every earlier action in the list.
                        object[] olds2 = (object[])action.TargetNode.Get(action.PropertyName).Value;
                        object oldVal2 = olds2[action.OldIndex];
                        if (oldVal2 is DescriptionTreeNode) {
                            long id = ((DescriptionTreeNode)oldVal2).Id;
                            info.RemovedIds.Add(id);
                        }
                        // A new shorter array is built and stored, rather than shrinking the
                        // existing one. For example, removing index 1 from [a,b,c] gives [a,c].
                        object[] newWithout = new object[olds2.Length - 1];
                        int newWithoutListIndex = 0;
                        for (int j = 0; j < olds2.Length; j++) {
                            if (j != action.OldIndex) {
                                newWithout[newWithoutListIndex] = olds2[j];
                                newWithoutListIndex++;
                            }
                        }
                        // The shorter array is written with Update, without metadata. A removed
                        // node stays in RemovedIds unless a later action puts it back.
                        action.TargetNode.Update(action.PropertyName, newWithout);
                        break;

                    case DescriptionTreeActionType.InsertItem:
                        //is root node insert
                        if (action.TargetNode == null && oldTree == null) {
                            info.NewRootContent.Add(action);
                            break;
                        }
                        object[] olds3 = (object[])action.TargetNode.Get(action.PropertyName).Value;
                        // The array grows by one. With NewIndex equal to the old length, the new
                        // value lands at the end: inserting x at 2 into [a,b] gives [a,b,x].
                        object[] newWithInsert = new object[olds3.Length + 1];
                        int olds3Index = 0;
                        // Copies the old items around the new slot. For example, inserting x at 1
                        // into [a,b] gives [a,x,b]. NewIndex must be between 0 and the old length.
                        for (int j = 0; j < newWithInsert.Length; j++) {
                            if (j == action.NewIndex) {
                                newWithInsert[j] = action.NewValue;
                            } else {
                                newWithInsert[j] = olds3[olds3Index];
                                olds3Index++;
                            }
                        }
                        // Like removal, insertion stores a new array, so any other holder of the
                        // previous array still sees the old contents. This differs from
                        // ReplaceItem, which writes into the existing array.
                        action.TargetNode.Update(action.PropertyName, newWithInsert);
                        if (action.NewValue is DescriptionTreeNode) {
                            // ReconcileArrays moves a node by emitting a remove and then an insert
                            // of that same node. The insert takes the node's id back out of
                            // RemovedIds, so a moved node is not reported as removed.
                            long id = ((DescriptionTreeNode)action.NewValue).Id;
                            if (info.RemovedIds.Contains(id))
                                info.RemovedIds.Remove(id);
                            info.NewCollectionContent.Add(action);
                        }
                        break;

                    case DescriptionTreeActionType.ClearItems:
                        // Every node in the cleared array has its id recorded. The property itself
                        // stays on the node, set to an empty array.
                        object[] olds4 = (object[])action.TargetNode.Get(action.PropertyName).Value;
                        foreach (object o in olds4) {
                            if (o is DescriptionTreeNode) {
                                long id = ((DescriptionTreeNode)o).Id;
                                info.RemovedIds.Add(id);
                            }
                        }
                        action.TargetNode.Update(action.PropertyName, new object[] { });
                        break;
                }
            }
            return info;

        }
        /// <summary>
        /// Root-level changes produce a single action with a null PropertyName and OldIndex 0. When
        /// isDelta is true, properties missing from the new tree are left alone instead of being
        /// reset or cleared.
        /// </summary>
        public static List<DescriptionTreeAction> DiffTrees(
            DescriptionTreeNode oldTree,
            DescriptionTreeNode newTree, bool isDelta)
        {
            List<DescriptionTreeAction> actions = new List<DescriptionTreeAction>();
            // Two null trees give an empty list.
            if (oldTree == null && newTree == null) {
                return actions;;
            }
            if (oldTree != null && newTree == null) {
                // When the new tree is gone, a single root RemoveItem carrying the old tree is
                // returned. TargetNode is not set here, and ApplyDiff treats a null TargetNode as
                // a root action.
                DescriptionTreeAction root_action = new DescriptionTreeAction();
                root_action.ActionType = DescriptionTreeActionType.RemoveItem;
                root_action.OldIndex = 0;
                root_action.OldValue = oldTree;
                root_action.PropertyMetadata = null;
                root_action.PropertyName = null;
                actions.Add(root_action);
                return actions;; //whole old tree should be removed
            }

            if (oldTree == null && newTree != null) {
                // For a tree that appears from nothing, the root InsertItem carries the new tree.
                // ApplyDiff reports it through NewRootContent only when its oldTree argument is
                // also null.
                DescriptionTreeAction root_action = new DescriptionTreeAction();
                root_action.ActionType = DescriptionTreeActionType.InsertItem;
                root_action.OldIndex = 0;
                root_action.NewValue = newTree;
                root_action.PropertyMetadata = null;
                root_action.PropertyName = null;
                actions.Add(root_action);
                return actions;; //whole new tree should be added
            }

            // A root of a different type is replaced whole rather than diffed property by
            // property.
            if (newTree.Type != oldTree.Type) {
                // The new root keeps its own Id in this case, because DiffTreesHelper, which
                // copies ids, is never reached.
                DescriptionTreeAction root_action = new DescriptionTreeAction();
                root_action.ActionType = DescriptionTreeActionType.ReplaceItem;
                root_action.OldIndex = 0;
                root_action.OldValue = oldTree;
                root_action.NewValue = newTree;
                root_action.PropertyMetadata = null;
                root_action.PropertyName = null;
                actions.Add(root_action);
                return actions;; //whole new tree should be added
            }

            // Same-type roots are the only case in which the diff recurses into properties and
            // arrays.
            DiffTreesHelper(actions, oldTree, newTree, isDelta);
            return actions;;

        }

        private static void DiffTreesHelper(List<DescriptionTreeAction> actions, 
            DescriptionTreeNode oldTree,
            DescriptionTreeNode newTree, bool isDelta)
        {
            // The new tree takes over the old node's id, so later comparisons and the ids recorded
            // in ApplyDiff refer to the node that is kept.
            newTree.Id = oldTree.Id;
            // Scalar and node-valued properties are handled first. Array and collection properties
            // follow below, and metadata KnownType decides which group a property belongs to.
            List<DescriptionPropertyValue> oldP = GetNonArrayProperties(oldTree);
            List<DescriptionPropertyValue> newP = GetNonArrayProperties(newTree);

            List<DescriptionPropertyValue> nonArrayToRemove = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> nonArrayToAdd = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> toUpdate = new List<DescriptionPropertyValue>();

            // Each old property is checked against the new node. A changed value either recurses
            // or is queued in toUpdate. A missing value is queued for reset unless isDelta is
            // true.
            for (int i = 0; i < oldP.Count; i++) {
                DescriptionPropertyValue p = oldP[i];
                if (newTree.Has(p.PropertyName)) {
                    // When DescriptionPropertyValue.Equals reports the two values equal, the
                    // property is skipped entirely, including any nested node it holds.
                    if (!p.Equals(newTree.Get(p.PropertyName))) {
                        DescriptionPropertyValue newProp = newTree.Get(p.PropertyName);
                        // Only a node-to-node change can recurse. A node replaced by a scalar, or
                        // a scalar replaced by a node, goes straight to toUpdate.
                        if (p.Value is DescriptionTreeNode && newProp.Value is DescriptionTreeNode) {
                            DescriptionTreeNode oldNode = (DescriptionTreeNode)p.Value;
                            DescriptionTreeNode newNode = (DescriptionTreeNode)newProp.Value;
                            if (oldNode.Type == newNode.Type) {
                                // A child node is diffed in place only when its type matches and
                                // its Name is equal or absent on both sides. Otherwise the whole
                                // value is replaced.
                                if ((!oldNode.Has("Name") && !newNode.Has("Name")) ||
                                    (oldNode.Has("Name") && newNode.Has("Name") && (string)oldNode.Get("Name").Value == (string)newNode.Get("Name").Value)) {
                                    // The recursion appends the child's actions at once, before
                                    // this node's own reset, add and update actions. The list is
                                    // therefore depth-first, with matched child nodes first.
                                    DiffTreesHelper(actions, oldNode, newNode, isDelta);
                                } else {
                                    toUpdate.Add(newTree.Get(p.PropertyName));
                                }
                            } else {
                                toUpdate.Add(newTree.Get(p.PropertyName));
                            }
                        }
                        else {
                            toUpdate.Add(newTree.Get(p.PropertyName));
                        }
                    }
                }
                else {
                    // In delta mode a missing property means "unchanged", so no ResetProperty is
                    // emitted for it.
                    if (!isDelta) {
                        nonArrayToRemove.Add(p);
                    }
                }
            }

            for (int i = 0; i < newP.Count; i++) {
                DescriptionPropertyValue p = newP[i];
                // Properties that are new to this node are added whether or not isDelta is set.
                if (!oldTree.Has(p.PropertyName)) {
                    nonArrayToAdd.Add(p);
                }
            }

            for (int i = 0; i < nonArrayToRemove.Count; i++) {
                DescriptionPropertyValue p = nonArrayToRemove[i];
                DescriptionTreeAction action = new DescriptionTreeAction();
                // TargetNode is always the old node, because ApplyDiff edits the old tree in
                // place.
                action.TargetNode = oldTree;
                action.CurrentNode = newTree;
                action.ActionType = DescriptionTreeActionType.ResetProperty;
                action.PropertyName = p.PropertyName;
                action.PropertyMetadata = p.Metadata;
                action.OldValue = p.Value;
                actions.Add(action);

            }

            for (int i = 0; i < nonArrayToAdd.Count; i++) {
                DescriptionPropertyValue p = nonArrayToAdd[i];
                DescriptionTreeAction action = new DescriptionTreeAction();
                action.TargetNode = oldTree;
                action.CurrentNode = newTree;
                action.ActionType = DescriptionTreeActionType.UpdateProperty;
                action.PropertyName = p.PropertyName;
                action.PropertyMetadata = p.Metadata;
                action.NewValue = p.Value;
                // A null OldValue means ApplyDiff records no removed id for an added property.
                action.OldValue = null;
                actions.Add(action);
            }

            // Emitted after resets and additions, and only when the value still differs by
            // object.Equals.
            for (int i = 0; i < toUpdate.Count; i++) {
                DescriptionPropertyValue p = toUpdate[i];
                object oldVal = oldTree.Get(p.PropertyName).Value;
                // This second check compares the raw values with object.Equals, after the
                // DescriptionPropertyValue.Equals test above.
                if (!object.Equals(p.Value, oldVal)) {
                    DescriptionTreeAction action = new DescriptionTreeAction();
                    action.TargetNode = oldTree;
                    action.CurrentNode = newTree;
                    action.ActionType = DescriptionTreeActionType.UpdateProperty;
                    action.PropertyName = p.PropertyName;
                    action.PropertyMetadata = p.Metadata;
                    action.NewValue = p.Value;
                    action.OldValue = oldTree.Get(p.PropertyName).Value;
                    actions.Add(action);
                }
            }

            // Array and collection properties are sorted into four cases. Equivalent arrays are
            // walked item by item. Reshaped arrays are queued for ReconcileArrays. Missing arrays
            // are cleared unless isDelta is true. New arrays are set whole.
            List<DescriptionPropertyValue> oldArrayP = GetArrayProperties(oldTree);
            List<DescriptionPropertyValue> newArrayP = GetArrayProperties(newTree);
            List<DescriptionPropertyValue> arrayToRemove = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> arrayToAdd = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> arrayToRecon = new List<DescriptionPropertyValue>();
            for (int i = 0; i < oldArrayP.Count; i++) {
                DescriptionPropertyValue p = oldArrayP[i];
                if (newTree.Has(p.PropertyName)) {
                    // Arrays of the same length whose items match by type and Name are compared
                    // item by item. Any other difference goes to ReconcileArrays.
                    if (!ArraysEquivalent(p.Value, newTree.Get(p.PropertyName).Value)) {
                        arrayToRecon.Add(newTree.Get(p.PropertyName));
                    } else {
                        object[] arr1 = (object[])p.Value;
                        object[] arr2 = (object[])newTree.Get(p.PropertyName).Value;
                        // ArraysEquivalent treats two null arrays as equivalent, so the walk is
                        // skipped when the old array is null.
                        if (arr1 != null) {
                            for (int j = 0; j < arr1.Length; j++) {
                                object o1 = arr1[j];
                                // Safe to index: ArraysEquivalent has already ensured both arrays
                                // have the same length.
                                object o2 = arr2[j];
                                // ArraysEquivalent has already matched Type and Name for node
                                // pairs at the same position. Here a replace is therefore emitted
                                // only when the EmbeddedRef check below finds a difference.
                                if (o1 is DescriptionTreeNode && o2 is DescriptionTreeNode) {
                                    DescriptionTreeNode treeNode1 = (DescriptionTreeNode)o1;
                                    DescriptionTreeNode treeNode2 = (DescriptionTreeNode)o2;
                                    bool refTypeDifferent = false;
                                    // For EmbeddedRef nodes, any difference in property name, or
                                    // in value by reference, forces a replace instead of a
                                    // recursive diff. A second node with fewer properties than
                                    // the first is also replaced.
                                    if (treeNode1.Type == treeNode2.Type && treeNode1.Type == "EmbeddedRef") {
                                        DescriptionPropertyValue[] node1Props = treeNode1.Items().ToArray();
                                        DescriptionPropertyValue[] node2Props = treeNode2.Items().ToArray();
                                        for (int k = 0; k <= node1Props.Length - 1; k++) {
                                            DescriptionPropertyValue node1Prop = node1Props[k];
                                            if (k >= node2Props.Length) {
                                                refTypeDifferent = true;
                                                break;
                                            }
                                            DescriptionPropertyValue node2Prop = node2Props[k];
                                            // The values are compared with != on object, which is
                                            // a reference comparison. For example, properties
                                            // (Target, r1) against (Target, r2) set
                                            // refTypeDifferent. Extra properties on the second
                                            // node beyond the first node's count are not examined.
                                            if (node1Prop.PropertyName != node2Prop.PropertyName || node1Prop.Value != node2Prop.Value) {
                                                refTypeDifferent = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (treeNode1.Type == treeNode2.Type && refTypeDifferent != true) {
                                        // Matching nodes recurse, so their ids are copied and
                                        // their own changes follow in the list.
                                        DiffTreesHelper(actions, treeNode1, treeNode2, isDelta);
                                    }
                                    else {
                                        DescriptionTreeAction action = new DescriptionTreeAction();
                                        action.PropertyName = p.PropertyName;
                                        action.PropertyMetadata = p.Metadata;
                                        action.TargetNode = oldTree;
                                        action.CurrentNode = newTree;
                                        action.ActionType = DescriptionTreeActionType.ReplaceItem;
                                        // Both indexes are j because the array length is
                                        // unchanged, and ApplyDiff writes the new value at
                                        // OldIndex in the existing array.
                                        action.OldIndex = j;
                                        action.NewIndex = j;
                                        action.OldValue = treeNode1;
                                        action.NewValue = treeNode2;
                                        actions.Add(action);
                                    }
                                }
                                else if (!object.Equals(o1, o2)) {
                                    DescriptionTreeAction action = new DescriptionTreeAction();
                                    action.PropertyName = p.PropertyName;
                                    action.PropertyMetadata = p.Metadata;
                                    action.TargetNode = oldTree;
                                    action.CurrentNode = newTree;
                                    action.ActionType = DescriptionTreeActionType.ReplaceItem;
                                    action.OldIndex = j;
                                    action.NewIndex = j;
                                    action.OldValue = o1;
                                    action.NewValue = o2;
                                    actions.Add(action);
                                }
                            }
                        }
                    }
                }
                else {
                    // A missing array becomes ClearItems, which empties the array but keeps the
                    // property, unlike the ResetProperty used for scalars.
                    if (!isDelta) {
                        arrayToRemove.Add(p);
                    }
                }
            }

            for (int i = 0; i < newArrayP.Count; i++) {
                DescriptionPropertyValue p = newArrayP[i];
                // An array property that is new to this node is set whole with UpdateProperty, not
                // inserted item by item.
                if (!oldTree.Has(p.PropertyName)) {
                    arrayToAdd.Add(p);
                }
            }


            for (int i = 0; i < arrayToRemove.Count; i++) {
                DescriptionPropertyValue p = arrayToRemove[i];
                DescriptionTreeAction action = new DescriptionTreeAction();
                action.TargetNode = oldTree;
                action.CurrentNode = newTree;
                action.PropertyName = p.PropertyName;
                action.PropertyMetadata = p.Metadata;
                action.ActionType = DescriptionTreeActionType.ClearItems;
                action.OldValue = p.Value;
                actions.Add(action);

            }

            for (int i = 0; i < arrayToAdd.Count; i++) {
                DescriptionPropertyValue p = arrayToAdd[i];
                DescriptionTreeAction action = new DescriptionTreeAction();
                action.TargetNode = oldTree;
                action.CurrentNode = newTree;
                action.PropertyName = p.PropertyName;
                action.PropertyMetadata = p.Metadata;
                action.ActionType = DescriptionTreeActionType.UpdateProperty;
                action.OldValue = null;
                action.NewValue = p.Value;
                actions.Add(action);
            }

            // Arrays are reconciled last, so the property actions for this node come before the
            // collection actions.
            for (int i = 0; i < arrayToRecon.Count; i++) {
                // The old value is looked up by name on the old node. arrayToRecon holds the new
                // values.
                ReconcileArrays(actions, oldTree, newTree,
                    oldTree.Get(arrayToRecon[i].PropertyName),
                    arrayToRecon[i], isDelta
                    );
            }
        }

        /// <summary>
        /// Returns the "Type" property value, or "UNKOWN" when the node is null or has no Type.
        /// This differs from the node's Type member used elsewhere.
        /// </summary>
        private static string GetNodeType(DescriptionTreeNode node)
        {
            // Used only by keyed reconciliation, to decide whether an item with the same key must
            // be removed and added again.
            if (node == null) {
                return "UNKOWN";
            }
            if (!node.Has("Type")) {
                return "UNKOWN";
            }
            return (string)node.Get("Type").Value;
        }

        /// <summary>
        /// Uses key matching when the first item of either array has a Name or a uuid RefType.
        /// Otherwise items are matched by position.
        /// </summary>
        private static void ReconcileArrays(List<DescriptionTreeAction> actions,
            DescriptionTreeNode oldTree,
            DescriptionTreeNode newTree, DescriptionPropertyValue oldArray, DescriptionPropertyValue newArray, bool isDelta)
        {
            // hasNames selects keyed mode. It is decided from the first item of each array only,
            // and later items are not inspected.
            bool hasNames = false;
            object[] oldVals = (object[])oldArray.Value;
            object[] newVals = (object[])newArray.Value;
            if (oldVals.Length > 0) {
                if (oldVals[0] is DescriptionTreeNode) {
                    DescriptionTreeNode node = (DescriptionTreeNode)oldVals[0];
                    // The test checks that Get returns something, not that the Name value is
                    // non-null. A Name property holding null therefore still selects keyed mode,
                    // and such items receive a BADKEY key below.
                    if (node.Has("Name") && node.Get("Name")!=null ) {
                        hasNames = true;
                    }
                    // A RefType of "uuid" also selects keyed mode. Such items are keyed by their
                    // Value property below.
                    if (node.Has("RefType") && (string)node.Get("RefType").Value == "uuid") {
                        hasNames = true;
                    }
                }
            }
            // If the old array is empty, the first new item alone decides. For example, old []
            // against new [named node] runs keyed mode, and every new item is inserted.
            if (newVals.Length > 0) {
                if (newVals[0] is DescriptionTreeNode) {
                    DescriptionTreeNode node = (DescriptionTreeNode)newVals[0];
                    if (node.Has("Name") && node.Get("Name") != null)
                    {
                        hasNames = true;
                    }
                    if (node.Has("RefType") && (string)node.Get("RefType").Value == "uuid") {
                        hasNames = true;
                    }
                }

            }
            if (hasNames) {
                // The maps give lookup by key. The lists keep array order and carry the running
                // Index bookkeeping.
                Dictionary<string, TreeModeData> oldListMap = new Dictionary<string, TreeModeData>();
                List<TreeModeData> oldList = new List<TreeModeData>(); // a copy of the previous list will be updated with the changes

                Dictionary<string, TreeModeData> newListMap = new Dictionary<string, TreeModeData>();
                List<TreeModeData> newList = new List<TreeModeData>();
                // Shared by both arrays. For example, two unnamed old items take BADKEY_0 and
                // BADKEY_1, and an unnamed new item then takes BADKEY_2.
                int nameCount = 0;
                for (int i = 0; i < oldVals.Length; i++) {
                    TreeModeData data = new TreeModeData();
                    data.Node = (DescriptionTreeNode)oldVals[i];
                    data.Index = i;
                    // The key is Name, or Value for RefType nodes. Missing keys get a unique
                    // "BADKEY_n" so they never match across arrays. Duplicate keys make
                    // Dictionary.Add throw, and in keyed mode every item must be a
                    // DescriptionTreeNode.
                    data.Name = data.Node.Has("Name") ? (string)data.Node.Get("Name").Value :
                        data.Node.Has("RefType")?(string)data.Node.Get("Value").Value:null;
                    if (data.Name == null) {
                        data.Name = "BADKEY_" + nameCount.ToString();
                        nameCount++;
                    }
                    oldList.Add(data);
                    oldListMap.Add(data.Name, data);
                }
                for (int i = 0; i < newVals.Length; i++) {
                    TreeModeData data = new TreeModeData();
                    data.Node = (DescriptionTreeNode)newVals[i];
                    data.Index = i;

                    data.Name = data.Node.Has("Name") ? (string)data.Node.Get("Name").Value :
                        data.Node.Has("RefType") ? (string)data.Node.Get("Value").Value : null;
                    if (data.Name == null)
                    {
                        data.Name = "BADKEY_" + nameCount.ToString();
                        nameCount++;
                    }
                    newList.Add(data);
                    newListMap.Add(data.Name, data);
                }

                // Removal marks are decided before any action is emitted, so the later passes can
                // skip removed items when they shift indexes.
                for (int i = 0; i < oldList.Count; i++) {
                    TreeModeData data = oldList[i];
                    // An item is removed when its key is gone or its Type property changed.
                    // Matched items record their position in the new array as TargetIndex.
                    if (!newListMap.ContainsKey(data.Name) || (newListMap.ContainsKey(data.Name) && GetNodeType(data.Node) != GetNodeType(newListMap[data.Name].Node))) {
                        data.ToRemove = true;
                    }
                }

                // TargetIndex is set only on old items that survive. An old item marked ToRemove
                // keeps its default value.
                for (int i = 0; i < newList.Count; i++) {
                    TreeModeData data = newList[i];
                    if (!oldListMap.ContainsKey(data.Name) || (oldListMap.ContainsKey(data.Name) && GetNodeType(data.Node) != GetNodeType(oldListMap[data.Name].Node))) {
                        data.ToAdd = true;
                    } else {
                        oldListMap[data.Name].TargetIndex = i;
                    }
                }

                // Example: old [A,B,C] with A gone. The RemoveItem for A uses index 0, and then B
                // and C drop to 0 and 1, matching the array ApplyDiff will leave.
                for (int i = 0; i < oldList.Count; i++) {
                    TreeModeData data = oldList[i];
                    if (data.ToRemove) {
                        DescriptionTreeAction action = new DescriptionTreeAction();
                        action.PropertyName = newArray.PropertyName;
                        action.TargetNode = oldTree;
                        action.CurrentNode = newTree;
                        action.PropertyMetadata = newArray.Metadata;
                        // data.Index already includes the shifts from the removals emitted earlier
                        // in this loop.
                        action.OldIndex = data.Index;
                        action.ActionType = DescriptionTreeActionType.RemoveItem;
                        action.OldValue = data.Node;
                        actions.Add(action);
                        // Later old items shift down by one so their Index follows the array after
                        // this removal. Removals are emitted first, in old order.
                        for (int j = i + 1; j < oldList.Count; j++) {
                            oldList[j].Index--;
                        }
                    }
                }

                // Walks the new array in order. Each insert or move keeps the recorded indexes of
                // the surviving old items in step with the array as ApplyDiff will have changed
                // it.
                for (int i = 0; i < newList.Count; i++) {
                    TreeModeData data = newList[i];
                    // Example: old [A], new [X,A]. X is inserted at 0, and A's Index rises from 0
                    // to 1, which equals its TargetIndex of 1, so A is then diffed in place
                    // without a move.
                    if (data.ToAdd) {
                        DescriptionTreeAction action = new DescriptionTreeAction();
                        action.PropertyName = newArray.PropertyName;
                        action.TargetNode = oldTree;
                        action.CurrentNode = newTree;
                        action.PropertyMetadata = newArray.Metadata;
                        action.NewIndex = i;
                        action.ActionType = DescriptionTreeActionType.InsertItem;
                        // The inserted value is the new array's own item. No DiffTreesHelper call
                        // copies an old id onto it, so it keeps the id it arrived with.
                        action.NewValue = newVals[i];
                        actions.Add(action);
                        for (int j = 0; j < oldList.Count; j++) {
                            TreeModeData tempData = oldList[j];
                            if (!tempData.ToRemove) {
                                // Only surviving old items at or after the insert position move up
                                // by one.
                                if (tempData.Index >= i) {
                                    tempData.Index++;
                                }
                            }
                        }
                    } else {
                        // The old node, not the new one, is the one moved, so its id and identity
                        // are kept. DiffTreesHelper then brings its content up to date.
                        TreeModeData oldData = oldListMap[data.Name];
                        // An item already at its target position is diffed in place. Otherwise it
                        // is moved by a remove followed by an insert of the same node, and then
                        // diffed.
                        if (oldData.Index == oldData.TargetIndex) {
                            DiffTreesHelper(actions, oldData.Node, data.Node, isDelta);
                        } else {
                            DescriptionTreeAction action = new DescriptionTreeAction();
                            action.PropertyName = newArray.PropertyName;
                            action.TargetNode = oldTree;
                            action.CurrentNode = newTree;
                            action.PropertyMetadata = newArray.Metadata;
                            // Removed items are skipped when shifting, because their actions are
                            // already emitted and they are no longer in the array.
                            action.OldIndex = oldData.Index;
                            action.ActionType = DescriptionTreeActionType.RemoveItem;
                            action.OldValue = oldData.Node;
                            actions.Add(action);
                            for (int j = 0; j < oldList.Count; j++) {
                                TreeModeData tempData = oldList[j];
                                if (!tempData.ToRemove) {
                                    // The moved item is excluded from both shifts. Its Index is
                                    // set directly to TargetIndex instead.
                                    if (tempData.Node != oldData.Node) {
                                        if (tempData.Index >= oldData.Index) {
                                            tempData.Index--;
                                        }
                                    }
                                }
                            }
                            DescriptionTreeAction action2 = new DescriptionTreeAction();
                            action2.PropertyName = newArray.PropertyName;
                            action2.TargetNode = oldTree;
                            action2.CurrentNode = newTree;
                            action2.PropertyMetadata = newArray.Metadata;
                            action2.NewIndex = oldData.TargetIndex;
                            action2.ActionType = DescriptionTreeActionType.InsertItem;
                            action2.NewValue = oldData.Node;
                            actions.Add(action2);
                            oldData.Index = oldData.TargetIndex;
                            for (int j = 0; j < oldList.Count; j++) {
                                TreeModeData tempData = oldList[j];
                                if (!tempData.ToRemove) {
                                    if (tempData.Node != oldData.Node) {
                                        if (tempData.Index >= oldData.Index) {
                                            tempData.Index++;
                                        }
                                    }
                                }
                            }
                            // The moved node's own diff comes after its remove and insert, so its
                            // child actions follow the move in the list.
                            DiffTreesHelper(actions, oldData.Node, data.Node, isDelta);
                        }
                    }
                }
            } else {
                // Positional mode: extra new items are appended, surplus old items are removed,
                // and overlapping items are diffed or replaced.
                int maxLength = System.Math.Max(oldVals.Length, newVals.Length);
                // Example: old [a,b] and new [a,b,c,d] give InsertItem at 2 and then at 3. Old
                // [a,b,c,d] and new [a,b] give two RemoveItem actions, both at index 2.
                for (int i = 0; i < maxLength; i++) {
                    if (i >= oldVals.Length) {
                        DescriptionTreeAction action = new DescriptionTreeAction();
                        action.PropertyName = newArray.PropertyName;
                        action.TargetNode = oldTree;
                        action.CurrentNode = newTree;
                        action.PropertyMetadata = newArray.Metadata;
                        action.NewIndex = i;
                        action.ActionType = DescriptionTreeActionType.InsertItem;
                        action.NewValue = newVals[i];
                        actions.Add(action);
                    } else if (i >= newVals.Length) {
                        DescriptionTreeAction action = new DescriptionTreeAction();
                        action.PropertyName = newArray.PropertyName;
                        action.TargetNode = oldTree;
                        action.CurrentNode = newTree;
                        action.PropertyMetadata = newArray.Metadata;
                        // Always removes at the new length. Each earlier removal has already
                        // shortened the array, so the next surplus item has slid into that slot.
                        action.OldIndex = newVals.Length;
                        action.ActionType = DescriptionTreeActionType.RemoveItem;
                        action.OldValue = oldVals[i];
                        actions.Add(action);
                    } else {
                        // At overlapping positions, nodes of one type recurse regardless of Name,
                        // unlike keyed mode and the property check in DiffTreesHelper.
                        object oldV = oldVals[i];
                        object newV = newVals[i];
                        if (oldV is DescriptionTreeNode && newV is DescriptionTreeNode) {
                            DescriptionTreeNode oldNode = (DescriptionTreeNode)oldV;
                            DescriptionTreeNode newNode = (DescriptionTreeNode)newV;
                            if (oldNode.Type == newNode.Type) {
                                DiffTreesHelper(actions, oldNode, newNode, isDelta);
                            } else {
                                DescriptionTreeAction action = new DescriptionTreeAction();
                                action.PropertyName = newArray.PropertyName;
                                action.TargetNode = oldTree;
                                action.CurrentNode = newTree;
                                action.PropertyMetadata = newArray.Metadata;
                                action.OldIndex = i;
                                action.NewIndex = i;
                                action.ActionType = DescriptionTreeActionType.ReplaceItem;
                                action.OldValue = oldVals[i];
                                action.NewValue = newVals[i];
                                actions.Add(action);
                            }
                        } else if (!Object.Equals(oldV, newV)) {
                            DescriptionTreeAction action = new DescriptionTreeAction();
                            action.PropertyName = newArray.PropertyName;
                            action.TargetNode = oldTree;
                            action.CurrentNode = newTree;
                            action.PropertyMetadata = newArray.Metadata;
                            action.OldIndex = i;
                            action.NewIndex = i;
                            action.ActionType = DescriptionTreeActionType.ReplaceItem;
                            action.OldValue = oldVals[i];
                            action.NewValue = newVals[i];
                            actions.Add(action);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bookkeeping for keyed reconciliation. Index follows the item's current position as the
        /// emitted actions would leave it.
        /// </summary>
        internal class TreeModeData
        {
            /// <summary>
            /// The matching key: the Name, the Value for RefType items, or a BADKEY_n placeholder.
            /// </summary>
            public string Name
            {
                get;
                set;
            }
            public DescriptionTreeNode Node
            {
                get;
                set;
            }
            /// <summary>
            /// Starts as the array position and is decremented or incremented as removes and
            /// inserts are emitted, so it always matches the array as ApplyDiff would have changed
            /// it by then.
            /// </summary>
            public int Index
            {
                get;
                set;
            }
            /// <summary>
            /// Set on old items whose key is missing from the new array or whose Type property
            /// differs.
            /// </summary>
            public bool ToRemove
            {
                get;
                set;
            }
            /// <summary>
            /// The position of the matching item in the new array. It is set only for old items
            /// that survive.
            /// </summary>
            public int TargetIndex
            {
                get;
                set;
            }
            /// <summary>
            /// Set on new items that have no surviving old counterpart. These are inserted at their
            /// new position.
            /// </summary>
            public bool ToAdd
            {
                get;
                internal set;
            }
        }

        /// <summary>
        /// Equivalent means same length and, item by item, same node Type and Name for nodes, or
        /// object.Equals for other values. Property differences inside nodes are ignored here.
        /// </summary>
        private static bool ArraysEquivalent(object value1, object value2)
        {
            object[] a1 = (object[])value1;
            object[] a2 = (object[])value2;
            // Two null arrays are equivalent. A null array and a non-null one are not.
            if (a1 == null && a2 == null) {
                return true;
            }
            if (a1 != null && a2 == null) {
                return false;
            }

            if (a1 == null && a2 != null) {
                return false;
            }

            // Any change in length always sends the array to ReconcileArrays.
            if (a1.Length != a2.Length) {
                return false;
            }
            for (int i = 0; i < a1.Length; i++) {
                object v1 = a1[i];
                object v2 = a2[i];

                if (v1 is DescriptionTreeNode && !(v2 is DescriptionTreeNode)) {
                    return false;
                }
                if (!(v1 is DescriptionTreeNode) && v2 is DescriptionTreeNode) {
                    return false;
                }
                if (v1 is DescriptionTreeNode && v2 is DescriptionTreeNode) {
                    DescriptionTreeNode n1 = (DescriptionTreeNode)v1;
                    DescriptionTreeNode n2 = (DescriptionTreeNode)v2;
                    if (n1.Type != n2.Type) {
                        return false;
                    }
                    // A node without a Name matches another node without a Name, because both
                    // sides give null.
                    string nodenName1 = n1.Has("Name") ? (string)n1.Get("Name").Value : null;
                    string nodenName2 = n2.Has("Name") ? (string)n2.Get("Name").Value : null;
                    if (!Object.Equals(nodenName1, nodenName2)) {
                        return false;
                    }
                }
                else if (!Object.Equals(v1, v2)) {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Node-valued properties count as non-array here, as long as their metadata KnownType is
        /// neither Array nor Collection.
        /// </summary>
        private static List<DescriptionPropertyValue> GetNonArrayProperties(DescriptionTreeNode tree)
        {
            List<DescriptionPropertyValue> retVal = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> vals = tree.Items();
            for (int i = 0; i < vals.Count; i++) {
                DescriptionPropertyValue val = vals[i];
                // Properties without metadata are in neither list, so the diff never compares
                // them.
                if (val.Metadata != null &&
                    val.Metadata.KnownType != TypeDescriptionWellKnownType.Array &&
                    val.Metadata.KnownType != TypeDescriptionWellKnownType.Collection) {
                    retVal.Add(val);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Counterpart of GetNonArrayProperties. The two lists never overlap, and properties with
        /// null metadata appear in neither.
        /// </summary>
        private static List<DescriptionPropertyValue> GetArrayProperties(DescriptionTreeNode tree)
        {
            List<DescriptionPropertyValue> retVal = new List<DescriptionPropertyValue>();
            List<DescriptionPropertyValue> vals = tree.Items();
            for (int i = 0; i < vals.Count; i++) {
                DescriptionPropertyValue val = vals[i];
                if (val.Metadata != null) {
                    if (val.Metadata.KnownType == TypeDescriptionWellKnownType.Array ||
                    val.Metadata.KnownType == TypeDescriptionWellKnownType.Collection) {
                        retVal.Add(val);
                    }
                }
            }
            return retVal;
        }

    }
}
