/*
 * Describes one hierarchy: its name and display name, the source property it is built from, the
 * property type it applies to, and whether it is enabled (true by default). It also holds an
 * ordered, mutable list of level descriptors that the AddLevel extensions append to.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Olap.FlatData
{
    public class HierarchyDescriptor
    {
        private readonly List<HierarchyLevelDescriptor> _levelDescriptors;

        public HierarchyDescriptor()
        {
            _levelDescriptors = new List<HierarchyLevelDescriptor>();
            IsEnabled = true;
        }

        public HierarchyDescriptor(string hierarchyName)
            : this()
        {
            HierarchyName = hierarchyName;
        }

        /// <summary>
        /// Exposes the list itself, so callers can add, remove or reorder levels directly.
        /// </summary>
        public List<HierarchyLevelDescriptor> LevelDescriptors
        {
            get
            {
                return _levelDescriptors;
            }
        }

        public string SourcePropertyName { get; set; }

        public Type AppliesToPropertiesOfType { get; set; }

        public string HierarchyName { get; set; }

        public string HierarchyDisplayName { get; set; }

        public bool IsEnabled { get; set; }
    }
}
