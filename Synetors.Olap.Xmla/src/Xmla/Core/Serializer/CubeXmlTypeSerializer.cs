/*
 * Maps one row of a cubes discovery rowset to a Cube, reading each field from a child element in
 * the rowset namespace. XmlaDataProvider pairs this serializer with MDSCHEMA_CUBES.
 */
using Synetors.Olap.Core.Data;
using System;
using System.Xml;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core.Serializer
{
    internal class CubeXmlTypeSerializer : IXmlTypeSerializer<Cube>
    {
        public Cube Deserialize(XNode node)
        {
            // A non-element node gives null rather than an exception. ArraySerializer only passes
            // elements, so this guard matters only for other callers.
            if (node.NodeType != XmlNodeType.Element)
                return null;

            XElement ele = (XElement)node;

            string name = SerializerUtils.GetText(ele.Element(XName.Get("CUBE_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string caption = SerializerUtils.GetText(ele.Element(XName.Get("CUBE_CAPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            string description = SerializerUtils.GetText(ele.Element(XName.Get("DESCRIPTION", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            CubeType cubeType;

            string cubeTypeStr = SerializerUtils.GetText(ele.Element(XName.Get("CUBE_TYPE", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            // Only the exact, case-sensitive texts CUBE and DIMENSION are recognised. Anything
            // else, including null text, falls to Unknown, so "cube" gives Unknown.
            switch (cubeTypeStr)
            {
                case "CUBE":
                    cubeType = CubeType.Cube;
                    break;
                case "DIMENSION":
                    cubeType = CubeType.Dimension;
                    break;
                default:
                    cubeType = CubeType.Unknown;
                    break;
            }

            string catalogName = SerializerUtils.GetText(ele.Element(XName.Get("CATALOG_NAME", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            // LAST_DATA_UPDATE goes to LastProcessed and LAST_SCHEMA_UPDATE goes to LastUpdated.
            // The property names do not match the column names, so keep this pairing when editing.
            DateTime lastProcessed = SerializerUtils.GetDateTime(ele.Element(XName.Get("LAST_DATA_UPDATE", "urn:schemas-microsoft-com:xml-analysis:rowset")));
            DateTime lastUpdated = SerializerUtils.GetDateTime(ele.Element(XName.Get("LAST_SCHEMA_UPDATE", "urn:schemas-microsoft-com:xml-analysis:rowset")));

            return new Cube()
            { 
                Name = name, 
                Caption = caption, 
                Description = description,
                CubeType = cubeType,
                CatalogName = catalogName,
                LastProcessed = lastProcessed,
                LastUpdated = lastUpdated
            };
        }
    }
}
