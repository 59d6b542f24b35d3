/*
 * Holds one member of a tuple as read from a multidimensional result: the hierarchy it belongs to
 * and one name/text property per child element. The constants name the Member element, its
 * Hierarchy attribute and property names a caller can look up among Properties.
 */
using System.Collections.Generic;

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    public class Member
    {
        public const string PropertyNameUniqueName = "UName";
        public const string PropertyNameCaption = "Caption";
        public const string PropertyNameLName = "LName";
        public const string PropertyNameLNumber = "LNum";
        public const string PropertyNameDisplayInfo = "DisplayInfo";
        public const string PropertyNameParentUniqueName = "PARENT_UNIQUE_NAME";
        public const string PropertyNameAncestorNames = "ANCESTOR_NAMES";
        public const string PropertyNameChildrenCardinality = "CHILDREN_CARDINALITY";
        public const string TagName = "Member";
        public const string HierarchyAttributeName = "Hierarchy";

        public Member(string hierarchy, IEnumerable<XmlaProperty> properties)
        {
            Hierarchy = hierarchy;
            Properties = properties;
        }

        /// <summary>
        /// Null when the Member element has no Hierarchy attribute, since Deserializer reads it
        /// with a string cast.
        /// </summary>
        public string Hierarchy { get; private set; }

        public IEnumerable<XmlaProperty> Properties { get; private set; }
    }
}
