/*
 * Keeps the bookkeeping for components placed in one container: maps between numeric ids and
 * component objects, optional names, the set of parent ids of each component, and the child ids
 * under each parent. AddComponent registers a component and publishes its name through the
 * provideRefValue callback. RemoveComponent asks the renderer to destroy children that belong only
 * to the removed id, then drops the component from every map and withdraws its name through
 * removeRefValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Synetors.Controls.Description
{
    internal class ContainerState
    {
        public Panel Container { get; set; }

        Dictionary<long, object> _components = new Dictionary<long, object>();
        Dictionary<object, long> _ids = new Dictionary<object, long>();
        Dictionary<long, string> _componentNames = new Dictionary<long, string>();
        /// <summary>
        /// This is a set because the same id can be added under several parents; a child survives
        /// its parent's removal while it has another parent.
        /// </summary>
        Dictionary<long, HashSet<long>> _parentIds = new Dictionary<long, HashSet<long>>();
        Dictionary<long, List<long>> _children = new Dictionary<long, List<long>>();

        public void AddComponent(object container, long id, object component, DescriptionTreeNode fromNode, Action<object, string, object, bool> provideRefValue, long parentId)
        {
            if (fromNode.Has("Name"))
            {
                this._componentNames[id] = (string)fromNode.Get("Name").Value;
                provideRefValue(container, this._componentNames[id], component, false);
            }
            this._components[id] = component;
            this._ids[component] = id;
            if (this._parentIds.ContainsKey(id) == false)
            {
                this._parentIds[id] = new HashSet<long>();
            }
            this._parentIds[id].Add(parentId);
            // A negative parentId, such as -1, marks a top-level component: it still goes into the
            // parent set but gets no child entry.
            if (parentId >= 0)
            {
                if (this._children.ContainsKey(parentId) == false)
                {
                    this._children[parentId] = new List<long>();
                }
                this._children[parentId].Add(id);
            }
        }

        public bool HasComponent(long id)
        {
            return this._components.ContainsKey(id);
        }

        public bool HasComponentObject(object component)
        {
            return this._ids.ContainsKey(component);
        }


        public object GetComponent(long id)
        {
            return this._components[id];
        }
        public void RemoveComponent(ComponentRenderer renderer, Panel container, long id, Action<object, string, bool> removeRefValue)
        {

            if (this._children.ContainsKey(id))
            {
                var list = this._children[id];
                for (int j = 0; j < list.Count; j++)
                {
                    var cid = list[j];
                    // Example: child 7 with parents {3} is destroyed when 3 is removed, while with
                    // parents {3, 5} it is kept. Children with no recorded parents are destroyed
                    // too.
                    if (this._parentIds.ContainsKey(cid) == false || this._parentIds[cid].Count < 1 ||
                        (this._parentIds[cid].Count == 1 && this._parentIds[cid].Contains(id))
                        )
                    {
                        if (this._components.ContainsKey(cid))
                        {
                            renderer.DestroyObject(container, this._components[cid], this);
                        }
                    }
                }

                this._children.Remove(id);
            }

            // Throws KeyNotFoundException when id was never added, so only registered ids may be
            // removed.
            var componentInstance = this._components[id];
            this._ids.Remove(componentInstance);
            this._components.Remove(id);

            if (this._parentIds.ContainsKey(id))
            {
                this._parentIds.Remove(id);
            }
            if (this._componentNames.ContainsKey(id))
            {
                string name = this._componentNames[id];
                this._componentNames.Remove(id);
                removeRefValue(container, name, false);
            }
        }

        /// <summary>
        /// Returns -1 for an object that was never added or has already been removed.
        /// </summary>
        internal long GetComponentId(object current)
        {
            if (this._ids.ContainsKey(current))
            {
                return this._ids[current];
            }
            else
                return -1;
        }
        
    }
}
