/*
 * Loads preset shape geometries from a gzip-compressed XML resource embedded in the assembly and
 * caches them by element name. GetShape checks the cache, and on a miss LoadShapes decompresses
 * the whole resource into memory and parses each element under the root as one shape. ParseElement
 * is the shared walker: it visits the child elements of the current element and lets a callback
 * either consume each one or have it skipped. The list, path and point parsers nest through it to
 * fill the CT_ geometry objects, and each leaves the reader on the end tag of the non-empty
 * element it was called on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Xml;
using Synetors.Controls.Grids;
using Synetors.Documents.OfficeOpenXml.Core;

namespace Synetors.Controls.Grids
{
    internal class PredefinedShapes
    {
        /// <summary>
        /// ThreadStatic gives each thread its own instance and so its own shape cache, so the
        /// dictionary is never shared between threads; a new thread reparses the resource on its
        /// first lookup.
        /// </summary>
        [ThreadStatic]
        private static PredefinedShapes _instance;
        /// <summary>
        /// Maps a shape's element name to its parsed geometry; it is filled only by LoadShapes.
        /// </summary>
        private Dictionary<string, ShapeGeometry> _loadedShapes;

        private PredefinedShapes()
        {
            this._loadedShapes = new Dictionary<string, ShapeGeometry>();
        }

        internal static PredefinedShapes Instance
        {
            get
            {
                // The instance is created lazily on the first access from each thread.
                if (PredefinedShapes._instance == null && PredefinedShapes._instance == null)
                {
                    var preset = new PredefinedShapes();
                    _instance = preset;
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns the cached geometry for name, or null when the resource has no element by that
        /// name. On a miss the whole resource is reparsed and every shape in it is stored, so later
        /// lookups of other names hit the cache; a name the resource lacks causes a full reparse on
        /// each call.
        /// </summary>
        internal ShapeGeometry GetShape(string name)
        {
            if (!this._loadedShapes.ContainsKey(name))
            {
                // Passing null loads every shape, not just the one requested.
                LoadShapes(null);
            }

            ShapeGeometry result;
            // After a reload the name may still be absent, which is why this second lookup can
            // return null.
            if (this._loadedShapes.TryGetValue(name, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Returns the resource fully decompressed into a MemoryStream rewound to its start, or
        /// null when the assembly holds no resource by that name.
        /// </summary>
        private static Stream GetPresetShapeDefinitionStream()
        {
            MemoryStream ms = new MemoryStream();
            Assembly assembly = typeof(PredefinedShapes).Assembly;
            using (System.IO.Stream stream = assembly.GetManifestResourceStream("Synetors.Controls.Grids.ToMove.DrawingMl.presetShapeDefinitions.xml.gz"))
            {
                if (stream == null)
                {
                    return null;
                }
                try
                {
                    using (GZipStream reader = new GZipStream(stream, System.IO.Compression.CompressionMode.Decompress))
                    {
                        // Copies the data in 4096-byte chunks until Read returns 0 at the end of
                        // the compressed data.
                        byte[] buff = new byte[4096];
                        while (true)
                        {
                            int bytesRead = reader.Read(buff, 0, buff.Length);
                            if (bytesRead == 0)
                                break; //end of stream, we wrote to stream already.
                            ms.Write(buff, 0, bytesRead);
                        }
                    }
                }
                catch (Exception)
                {

                }


            }

            // Rewinds the stream so the XML reader starts at the first decompressed byte; left at
            // the end, the reader would find nothing.
            ms.Position = 0;
            return ms;

        }

        /// <summary>
        /// Parses each non-empty element directly under the root as one shape keyed by that
        /// element's name, replacing any cached entry with the same name. When names is given,
        /// elements not in it are skipped whole.
        /// </summary>
        private void LoadShapes(ICollection<string> names)
        {
            using (var stream = GetPresetShapeDefinitionStream())
            {
                XmlReader reader = XmlReader.Create(stream);
                // Positions the reader on the root element, so the first Read in the loop moves to
                // its first child instead of treating the root as a shape.
                reader.MoveToContent();
                bool skipRead = false;
                // skipRead prevents a Read after Skip, because Skip has already moved to the next
                // node; reading again would pass over the next shape.
                while (skipRead || reader.Read())
                {
                    skipRead = false;
                    if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
                    {
                        String name = reader.Name;
                        if (names != null && !names.Contains(name))
                        {
                            skipRead = true;
                            reader.Skip();
                        }
                        else
                        {
                            CT_CustomGeometry2D shape = new CT_CustomGeometry2D();
                            // The callback returns true for children it has consumed. For the rest
                            // it returns IsEmptyElement, so non-empty children it does not handle,
                            // such as ahLst and cxnLst, are skipped whole, while empty ones need
                            // no skipping.
                            this.ParseElement<CT_CustomGeometry2D>(shape, reader, (s) =>
                                {
                                    switch (reader.Name)
                                    {
                                        case "avLst":
                                            shape.AvLst = new CT_GeomGuideList();
                                            ParsePoints(reader, shape.AvLst);
                                            return true;
                                        case "gdLst":
                                            shape.GdLst = new CT_GeomGuideList();
                                            ParsePoints(reader, shape.GdLst);
                                            return true;
                                        case "pathLst":
                                            shape.PathLst = new CT_Path2DList();
                                            ParsePathList(reader, shape.PathLst);
                                            return true;
                                        case "rect":
                                            // rect has only the attributes l, t, r and b, so
                                            // nothing past its start tag is read.
                                            shape.Rect = new CT_GeomRect() { L = ST_AdjCoordinate.Parse(reader.GetAttribute("l")), T = ST_AdjCoordinate.Parse(reader.GetAttribute("t")), R = ST_AdjCoordinate.Parse(reader.GetAttribute("r")), B = ST_AdjCoordinate.Parse(reader.GetAttribute("b")) };
                                            return reader.IsEmptyElement;
                                        case "ahLst":
                                        case "cxnLst":
                                        default:
                                            return reader.IsEmptyElement;
                                    }
                                });
                            // Uses indexer assignment, so reloading a name that is already cached
                            // overwrites it instead of throwing.
                            _loadedShapes[name] = new ShapeGeometry(name, shape); 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the subtree of the element the reader is on and calls callback for each element
        /// node it meets. A false return means the callback left that element unread, so it is
        /// skipped; true means the callback has moved past the element's content itself. The walk
        /// ends on this element's end tag, which is where the reader is left; for an empty element
        /// it returns at once without reading.
        /// </summary>
        private void ParseElement<T>(T item, XmlReader reader, Func<T, bool> callback)
        {
            if (reader.IsEmptyElement)
            {
                return;
            }

            // Moves back from any attribute to the element, so Depth is the element's own depth.
            reader.MoveToElement();

            int depth = reader.Depth;
            bool skipRead = false;
            // The condition depth <= reader.Depth keeps the walk inside this element's subtree.
            while (depth <= reader.Depth && (skipRead || reader.Read()))
            {
                skipRead = false;

                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (!callback(item))
                    {
                        // Skip leaves the reader on the following node, which the next pass must
                        // examine without another Read. That node may be this element's own end
                        // tag, which the check below then catches in the same pass.
                        skipRead = true;
                        reader.Skip();
                    }
                }
                if (reader.NodeType == XmlNodeType.EndElement)
                {
                    // Only the end tag at the starting depth ends the walk; end tags of nested
                    // children are passed over.
                    if (reader.Depth == depth)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends one command per child of a path element, in document order. close and arcTo are
        /// built from the tag alone. moveTo and lnTo each take one pt child, quadBezTo takes two
        /// and cubicBezTo takes three; for example, a cubicBezTo with three pt children yields Pt1
        /// to Pt3 in that order.
        /// </summary>
        private void ParsePath(XmlReader reader, List<IPath2DCommand> commands)
        {
            this.ParseElement(commands, reader, (i) =>
                {
                    // Matches on LocalName, so a namespace prefix on the tag does not affect the
                    // match.
                    switch (reader.LocalName)
                    {
                        case ("close"):
                            i.Add(new CT_Path2DClose());
                            return true;
                        case ("arcTo"):
                            var arc = new CT_Path2DArcTo();
                            arc.WR = ST_AdjCoordinate.Parse(reader.GetAttribute("wR"));
                            arc.HR = ST_AdjCoordinate.Parse(reader.GetAttribute("hR"));
                            arc.StAng = ST_AdjAngle.Parse(reader.GetAttribute("stAng"));
                            arc.SwAng = ST_AdjAngle.Parse(reader.GetAttribute("swAng"));
                            i.Add(arc);
                            // arcTo carries only attributes, so an empty tag needs no skip.
                            return reader.IsEmptyElement;
                    }

                    List<CT_AdjPoint2D> points = new List<CT_AdjPoint2D>();
                    // The pt children are read before the command type is known, which consumes
                    // the element and leaves the reader on its end tag.
                    this.ParsePoints(reader, points);
                    switch (reader.LocalName)
                    {
                        case ("moveTo"):
                            var moveTo = new CT_Path2DMoveTo();
                            moveTo.Pt = points[0];
                            i.Add(moveTo);
                            return true;
                        case ("lnTo"):
                            var lineTo = new CT_Path2DLineTo();
                            lineTo.Pt = points[0];
                            i.Add(lineTo);
                            return true;

                        case ("quadBezTo"):
                            var quadBezTo = new CT_Path2DQuadBezierTo();
                            quadBezTo.Pt1 = points[0];
                            quadBezTo.Pt2 = points[1];
                            i.Add(quadBezTo);
                            return true;
                        case ("cubicBezTo"):
                            var cubicBezTo = new CT_Path2DCubicBezierTo();
                            cubicBezTo.Pt1 = points[0];
                            cubicBezTo.Pt2 = points[1];
                            cubicBezTo.Pt3 = points[2];
                            i.Add(cubicBezTo);
                            return true;
                        default:
                            return reader.IsEmptyElement;
                    }
                });
        }

        /// <summary>
        /// Adds a CT_Path2D for each path child. Its attributes are read first, because ParsePath
        /// moves the reader off the start tag; any other child is skipped.
        /// </summary>
        private void ParsePathList(XmlReader reader, CT_Path2DList paths)
        {
            this.ParseElement(paths, reader, (p) =>
            {
                if (reader.LocalName == "path")
                {
                    var path = new CT_Path2D();

                    // A missing extrusionOk or stroke defaults to true and a missing fill to norm;
                    // fill must match an ST_PathFillMode member name exactly, since this
                    // Enum.Parse overload is case-sensitive.
                    path.ExtrusionOk = ReadAttribute(reader, "extrusionOk", true);
                    path.Fill = (ST_PathFillMode)Enum.Parse(typeof(ST_PathFillMode), reader.GetAttribute("fill") ?? "norm");
                    path.Stroke = ReadAttribute(reader, "stroke", true);

                    var w = reader.GetAttribute("w");
                    // w and h are left unset when absent or empty.
                    if (!string.IsNullOrEmpty(w))
                    {
                        path.W = new ST_PositiveCoordinate(XmlConvert.ToInt32(w));
                    }

                    var h = reader.GetAttribute("h");
                    if (!string.IsNullOrEmpty(h))
                    {
                        path.H = new ST_PositiveCoordinate(XmlConvert.ToInt32(h));
                    }

                    this.ParsePath(reader, path.Commands);

                    p.Path.Add(path);
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Collects x and y from each pt child, in order; other non-empty children are skipped.
        /// </summary>
        private void ParsePoints(XmlReader reader, List<CT_AdjPoint2D> points)
        {
            this.ParseElement(points, reader, (i) =>
                {
                    if (reader.LocalName == "pt")
                    {
                        var point = new CT_AdjPoint2D();
                        point.X = ST_AdjCoordinate.Parse(reader.GetAttribute("x"));
                        point.Y = ST_AdjCoordinate.Parse(reader.GetAttribute("y"));
                        i.Add(point);
                        return true;
                    }
                    return reader.IsEmptyElement;
                });
        }

        /// <summary>
        /// Fills guides.Gd with the name and fmla strings of each gd child; the formulas are stored
        /// as text, not evaluated.
        /// </summary>
        private void ParsePoints(XmlReader reader, CT_GeomGuideList guides)
        {
            this.ParseElement(guides, reader, (g) =>
                {
                    if (reader.LocalName == "gd")
                    {
                        var guide = new CT_GeomGuide();
                        guide.Name = reader.GetAttribute("name");
                        guide.Fmla = reader.GetAttribute("fmla");
                        g.Gd.Add(guide);
                        return true;
                    }
                    return reader.IsEmptyElement;
                });
        }

        /// <summary>
        /// Returns defaultValue only when the attribute is absent; a present value must be an
        /// xs:boolean such as true, false, 1 or 0, or XmlConvert throws.
        /// </summary>
        private static bool ReadAttribute(XmlReader reader, string name, bool defaultValue)
        {
            var value = reader.GetAttribute(name);

            if (value == null)
            {
                return defaultValue;
            }

            return XmlConvert.ToBoolean(value);
        }

        /// <summary>
        /// Works like the boolean overload, but for xs:long values.
        /// </summary>
        private static Int64 ReadAttribute(XmlReader reader, string name, Int64 defaultValue)
        {
            var value = reader.GetAttribute(name);

            if (value == null)
            {
                return defaultValue;
            }

            return XmlConvert.ToInt64(value);
        }
    }
}
