/*
 * Turns one Member element of a multidimensional result into an AxisMember. Fixed children in the
 * mddataset namespace fill the typed fields, and the Hierarchy attribute gives the hierarchy name.
 * Every other child element is kept in Properties under its local name.
 */
using Synetors.Olap.Core.Data;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class AxisMemberXmlTypeSerializer : IXmlTypeSerializer<AxisMember>
    {
        public AxisMember Deserialize(XNode node)
        {
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            string uName = SerializerUtils.GetText(ele.Element(XName.Get("UName", "urn:schemas-microsoft-com:xml-analysis:mddataset")));
            string lName = SerializerUtils.GetText(ele.Element(XName.Get("LName", "urn:schemas-microsoft-com:xml-analysis:mddataset")));
            string caption = SerializerUtils.GetText(ele.Element(XName.Get("Caption", "urn:schemas-microsoft-com:xml-analysis:mddataset")));
            // LevelNumber needs LNum text, because int.Parse throws on null or non-numeric text.
            // DisplayInfo is optional: null or empty text gives 0, and other text is parsed as a
            // signed int before the cast to uint.
            string lNum = SerializerUtils.GetText(ele.Element(XName.Get("LNum", "urn:schemas-microsoft-com:xml-analysis:mddataset")));
            string displayInfoStr = SerializerUtils.GetText(ele.Element(XName.Get("DisplayInfo", "urn:schemas-microsoft-com:xml-analysis:mddataset")));
            // If the Hierarchy attribute is absent, Attribute returns null and reading Value
            // throws NullReferenceException.
            string hierarchy = ele.Attribute(XName.Get("Hierarchy")).Value;

            AxisMember axisMember = new AxisMember()
            {
                HierarchyUniqueName = hierarchy,
                LevelUniqueName = lName,
                LevelNumber = int.Parse(lNum),
                UniqueName = uName,
                Caption = caption,
                DisplayInfo = (uint)(string.IsNullOrEmpty(displayInfoStr) ? 0 : int.Parse(displayInfoStr))
            };

            foreach (XElement child in ele.Elements())
            {
                // The five names already read above are skipped by local name. Any other child is
                // kept, so a child MyProp with text 10 becomes the property MyProp = 10.
                switch (child.Name.LocalName)
                {
                    case "UName":
                    case "LName":
                    case "Caption":
                    case "LNum":
                    case "DisplayInfo":
                        break;
                    default:
                        axisMember.Properties.Add(child.Name.LocalName, child.Value);
                        break;
                }
            }

            return axisMember;
        }
    }
}
