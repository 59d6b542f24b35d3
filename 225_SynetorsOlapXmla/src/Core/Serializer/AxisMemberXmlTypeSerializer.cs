/*
 * Turns one member element of a multidimensional result into an AxisMember. Five known child
 * elements and the Hierarchy attribute fill fixed fields, and every other child element is copied
 * into Properties, keyed by its local name. A static name table is filled by the first constructor
 * call and read by Deserialize, so an instance must be constructed before Deserialize can find its
 * names.
 */
using Synetors.Olap.Core.Data;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    class AxisMemberXmlTypeSerializer
        : IXmlTypeSerializer<AxisMember>
    {
        /// <summary>
        /// Shared by all instances and keyed by the strings "0" to "4"; each key must match a
        /// lookup in Deserialize.
        /// </summary>
        static Dictionary<string, XName> XNamesCache;

        public AxisMemberXmlTypeSerializer()
        {
            if (XNamesCache == null)
            {
                XNamesCache = new Dictionary<string, XName>();
                XNamesCache["0"] = XName.Get("UName", "urn:schemas-microsoft-com:xml-analysis:mddataset");

                XNamesCache["1"] = XName.Get("LName", "urn:schemas-microsoft-com:xml-analysis:mddataset");

                XNamesCache["2"] = XName.Get("Caption", "urn:schemas-microsoft-com:xml-analysis:mddataset");

                XNamesCache["3"] = XName.Get("LNum", "urn:schemas-microsoft-com:xml-analysis:mddataset");

                XNamesCache["4"] = XName.Get("DisplayInfo", "urn:schemas-microsoft-com:xml-analysis:mddataset");
            }
        }

        public AxisMember Deserialize(System.Xml.Linq.XNode node)
        {
            // Text, comment and other non-element nodes give null instead of an exception.
            if (node.NodeType != System.Xml.XmlNodeType.Element)
                return null;

            var element = (XElement)node;
            var uniqueName = element.Element(XNamesCache["0"]).GetText();
            var levelUniqueName = element.Element(XNamesCache["1"]).GetText();
            var caption = element.Element(XNamesCache["2"]).GetText();
            var levelNumStr = element.Element(XNamesCache["3"]).GetText();
            var displayInfo = element.Element(XNamesCache["4"]).GetText();

            // Reading Value throws if the element has no Hierarchy attribute, so that attribute is
            // required.
            var hierarchyUniqueName = element.Attribute(XName.Get("Hierarchy", "")).Value;

            // LNum must hold a valid integer, or int.Parse throws. An empty or null DisplayInfo
            // becomes 0. Any other DisplayInfo value is parsed as an int and then cast to uint, so
            // "3" gives 3 and "-1" gives 4294967295.
            var axisMember = new AxisMember 
            {
                HierarchyUniqueName = hierarchyUniqueName,
                LevelUniqueName = levelUniqueName,
                LevelNumber = int.Parse(levelNumStr),
                UniqueName = uniqueName,
                Caption = caption,
                DisplayInfo = (uint)(string.IsNullOrEmpty(displayInfo) == true ? 0 : int.Parse(displayInfo)),
            };

            // The filter compares local names only, so a Caption child in any namespace is skipped
            // as well. Any other child, for example MEMBER_VALUE, becomes
            // Properties["MEMBER_VALUE"] with that child's text as the value.
            foreach (var childElement in element.Elements())
                if (childElement.Name.LocalName != "UName" && childElement.Name.LocalName != "LName" &&
                    childElement.Name.LocalName != "Caption" && childElement.Name.LocalName != "LNum" &&
                    childElement.Name.LocalName != "DisplayInfo")
                    axisMember.Properties.Add(childElement.Name.LocalName, childElement.Value);            

            return axisMember;
        }
    }
}
