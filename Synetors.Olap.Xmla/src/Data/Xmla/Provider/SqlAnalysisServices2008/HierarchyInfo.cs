/*
 * Describes one hierarchy on an axis in result metadata: its name and the typed properties its
 * members carry. The constants name the usual member properties, matching those on Member.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class HierarchyInfo
    {
        public const string PropertyNameUniqueName = "UName";
        public const string PropertyNameCaption = "Caption";
        public const string PropertyNameLName = "LName";
        public const string PropertyNameLNumber = "LNum";
        public const string PropertyNameDisplayInfo = "DisplayInfo";

        public HierarchyInfo(string name, IEnumerable<XmlaPropertyType> properties)
        {
            Name = name;
            Properties = properties;
        }

        /// <summary>
        /// Unlike the other metadata classes, Name has a public setter and can change after
        /// construction.
        /// </summary>
        public string Name { get; set; }
        public IEnumerable<XmlaPropertyType> Properties { get; private set; }
    }
}
