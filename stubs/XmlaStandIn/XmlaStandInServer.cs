// A stand-in for an analysis server (XMLA over HTTP), written from the XMLA client's callers. It
// listens on 127.0.0.1 on a free port, answers Discover requests with the schema rowsets of a
// StandInCube and Execute requests with an mddataset computed from the cube's facts for the MDX
// the client sends (member sets, CrossJoin, NON EMPTY, FROM, WHERE). Anything else gets a SOAP fault.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace XmlaStandIn
{
    /// <summary>
    /// Serves XMLA over HTTP on a loopback port, found by briefly opening a TcpListener on port 0.
    /// A background thread handles one request at a time: it passes the first element of the SOAP
    /// Body to Answer and wraps the result, or a fault carrying the exception message, in an
    /// envelope. Discover rows come from Rows, filtered by the restriction list. Execute records
    /// the statement in Statements, parses it with Mdx, and sums the cube's facts for each cell.
    /// </summary>
    public class XmlaStandInServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Xmla = "urn:schemas-microsoft-com:xml-analysis";
        private static readonly XNamespace Rowset = "urn:schemas-microsoft-com:xml-analysis:rowset";
        private static readonly XNamespace MdDataSet = "urn:schemas-microsoft-com:xml-analysis:mddataset";

        private readonly HttpListener _listener = new HttpListener();
        private readonly StandInCube _cube;
        private readonly Thread _thread;

        public XmlaStandInServer(StandInCube cube)
        {
            _cube = cube;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/xmla/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public string Url { get; private set; }

        /// <summary>The MDX statements received, in order.</summary>
        public List<string> Statements { get; } = new List<string>();

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                XElement body;
                try
                {
                    body = Answer(XDocument.Parse(request).Root.Element(Soap + "Body").Elements().First());
                }
                catch (Exception ex)
                {
                    body = new XElement(Soap + "Fault", new XElement("faultcode", "XMLAnalysisError"), new XElement("faultstring", ex.Message));
                }
                byte[] bytes = Encoding.UTF8.GetBytes(new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body", body))).ToString());
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private XElement Answer(XElement method)
        {
            if (method.Name == Xmla + "Discover")
            {
                string requestType = method.Element(Xmla + "RequestType").Value;
                var restrictions = method.Descendants(Xmla + "RestrictionList").Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
                var rows = Rows(requestType).Where(r => restrictions.All(x => !r.ContainsKey(x.Key) || r[x.Key] == x.Value));
                return new XElement(Xmla + "DiscoverResponse", new XElement(Xmla + "return",
                    new XElement(Rowset + "root", rows.Select(r => new XElement(Rowset + "row", r.Select(c => new XElement(Rowset + c.Key, c.Value)))))));
            }
            if (method.Name == Xmla + "Execute")
            {
                string statement = method.Descendants(Xmla + "Statement").First().Value;
                lock (Statements)
                {
                    Statements.Add(statement);
                }
                return new XElement(Xmla + "ExecuteResponse", new XElement(Xmla + "return", Execute(statement)));
            }
            throw new NotSupportedException("Unknown method " + method.Name.LocalName);
        }

        #region Schema rowsets

        private IEnumerable<Dictionary<string, string>> Rows(string requestType)
        {
            string cube = _cube.Name, catalog = _cube.Catalog;
            switch (requestType)
            {
                case "DBSCHEMA_CATALOGS":
                    yield return Row("CATALOG_NAME", catalog, "DESCRIPTION", "");
                    break;
                case "MDSCHEMA_CUBES":
                    // The schema and data update times are fixed values, whereas a real server
                    // reports when the cube actually changed.
                    yield return Row("CATALOG_NAME", catalog, "CUBE_NAME", cube, "CUBE_TYPE", "CUBE", "CUBE_CAPTION", cube, "DESCRIPTION", "",
                        "LAST_SCHEMA_UPDATE", "2024-01-01T00:00:00", "LAST_DATA_UPDATE", "2024-01-01T00:00:00");
                    break;
                case "MDSCHEMA_DIMENSIONS":
                    yield return Row("CATALOG_NAME", catalog, "CUBE_NAME", cube, "DIMENSION_NAME", "Measures", "DIMENSION_UNIQUE_NAME", "[Measures]",
                        "DIMENSION_CAPTION", "Measures", "DESCRIPTION", "", "DIMENSION_TYPE", "2");
                    foreach (string d in _cube.Dimensions.Keys)
                    {
                        yield return Row("CATALOG_NAME", catalog, "CUBE_NAME", cube, "DIMENSION_NAME", d, "DIMENSION_UNIQUE_NAME", "[" + d + "]",
                            "DIMENSION_CAPTION", d, "DESCRIPTION", "", "DIMENSION_TYPE", "3");
                    }
                    break;
                case "MDSCHEMA_HIERARCHIES":
                    foreach (string d in _cube.Dimensions.Keys)
                    {
                        yield return Row("CATALOG_NAME", catalog, "CUBE_NAME", cube, "DIMENSION_UNIQUE_NAME", "[" + d + "]", "HIERARCHY_NAME", d,
                            "HIERARCHY_UNIQUE_NAME", Hierarchy(d), "HIERARCHY_CAPTION", d, "DESCRIPTION", "", "DEFAULT_MEMBER", AllMember(d),
                            "ALL_MEMBER", AllMember(d), "HIERARCHY_DISPLAY_FOLDER", "", "HIERARCHY_ORIGIN", "1");
                    }
                    break;
                case "MDSCHEMA_LEVELS":
                    foreach (string d in _cube.Dimensions.Keys)
                    {
                        yield return Level(d, "(All)", 0, 1);
                        yield return Level(d, d, 1, _cube.Dimensions[d].Count);
                    }
                    break;
                case "MDSCHEMA_MEASURES":
                    foreach (string m in _cube.Measures)
                    {
                        yield return Row("CATALOG_NAME", catalog, "CUBE_NAME", cube, "MEASURE_NAME", m, "MEASURE_UNIQUE_NAME", "[Measures].[" + m + "]",
                            "MEASURE_CAPTION", m, "DESCRIPTION", "", "DEFAULT_FORMAT_STRING", "", "MEASUREGROUP_NAME", cube,
                            "MEASURE_AGGREGATOR", "1", "MEASURE_DISPLAY_FOLDER", "");
                    }
                    break;
                case "MDSCHEMA_MEASUREGROUPS":
                    yield return Row("CATALOG_NAME", catalog, "CUBE_NAME", cube, "MEASUREGROUP_NAME", cube, "MEASUREGROUP_CAPTION", cube, "DESCRIPTION", "");
                    break;
                case "MDSCHEMA_MEASUREGROUP_DIMENSIONS":
                    foreach (string d in _cube.Dimensions.Keys)
                    {
                        yield return Row("CATALOG_NAME", catalog, "CUBE_NAME", cube, "MEASUREGROUP_NAME", cube, "DIMENSION_UNIQUE_NAME", "[" + d + "]",
                            "MEASUREGROUP_CARDINALITY", "MANY", "DIMENSION_CARDINALITY", "ONE");
                    }
                    break;
                case "MDSCHEMA_MEMBERS":
                    foreach (string d in _cube.Dimensions.Keys)
                    {
                        yield return Member(d, null);
                        foreach (string key in _cube.Dimensions[d])
                        {
                            yield return Member(d, key);
                        }
                    }
                    break;
            }
        }

        private Dictionary<string, string> Level(string d, string name, int number, int cardinality)
        {
            return Row("CATALOG_NAME", _cube.Catalog, "CUBE_NAME", _cube.Name, "DIMENSION_UNIQUE_NAME", "[" + d + "]", "HIERARCHY_UNIQUE_NAME", Hierarchy(d),
                "LEVEL_NAME", name, "LEVEL_UNIQUE_NAME", Hierarchy(d) + ".[" + name + "]", "LEVEL_CAPTION", name, "DESCRIPTION", "",
                "LEVEL_NUMBER", number.ToString(CultureInfo.InvariantCulture), "LEVEL_CARDINALITY", cardinality.ToString(CultureInfo.InvariantCulture),
                "LEVEL_ORIGIN", "0", "LEVEL_ORDERING_PROPERTY", name);
        }

        private Dictionary<string, string> Member(string d, string key)
        {
            var m = new Mdx.Member(d, key, null);
            return Row("CATALOG_NAME", _cube.Catalog, "CUBE_NAME", _cube.Name, "DIMENSION_UNIQUE_NAME", "[" + d + "]", "HIERARCHY_UNIQUE_NAME", Hierarchy(d),
                "LEVEL_UNIQUE_NAME", m.LevelName, "LEVEL_NUMBER", m.LevelNumber.ToString(CultureInfo.InvariantCulture), "MEMBER_NAME", m.Caption,
                "MEMBER_UNIQUE_NAME", m.UniqueName, "MEMBER_TYPE", key == null ? "2" : "1", "MEMBER_CAPTION", m.Caption, "DESCRIPTION", "",
                "CHILDREN_CARDINALITY", (key == null ? _cube.Dimensions[d].Count : 0).ToString(CultureInfo.InvariantCulture),
                "PARENT_LEVEL", "0", "PARENT_UNIQUE_NAME", key == null ? "" : AllMember(d));
        }

        private static string Hierarchy(string d)
        {
            return "[" + d + "].[" + d + "]";
        }

        private static string AllMember(string d)
        {
            return Hierarchy(d) + ".[All]";
        }

        private static Dictionary<string, string> Row(params string[] pairs)
        {
            var row = new Dictionary<string, string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                row[pairs[i]] = pairs[i + 1];
            }
            return row;
        }

        #endregion

        #region Execute

        private XElement Execute(string statement)
        {
            var query = new Mdx(_cube).Parse(statement);
            if (query.Cube != _cube.Name)
            {
                throw new InvalidOperationException("The cube '" + query.Cube + "' does not exist.");
            }
            var columns = query.Axes.Count > 0 ? query.Axes[0] : new Mdx.AxisSet();
            var rows = query.Axes.Count > 1 ? query.Axes[1] : new Mdx.AxisSet { Tuples = { new List<Mdx.Member>() } };
            if (columns.Tuples.Count == 0 && query.Axes.Count == 0)
            {
                columns.Tuples.Add(new List<Mdx.Member>());
            }
            Func<List<Mdx.Member>, List<Mdx.Member>, double?> cell = (c, r) => Value(query.Slicer.Concat(c).Concat(r));
            if (columns.NonEmpty)
            {
                columns.Tuples = columns.Tuples.Where(c => rows.Tuples.Any(r => cell(c, r) != null)).ToList();
            }
            if (rows.NonEmpty)
            {
                rows.Tuples = rows.Tuples.Where(r => columns.Tuples.Any(c => cell(c, r) != null)).ToList();
            }

            var axes = new XElement(MdDataSet + "Axes");
            for (int i = 0; i < query.Axes.Count; i++)
            {
                axes.Add(AxisElement("Axis" + i, i == 0 ? columns.Tuples : rows.Tuples));
            }
            axes.Add(AxisElement("SlicerAxis", new List<List<Mdx.Member>> { query.Slicer }));
            var cellData = new XElement(MdDataSet + "CellData");
            for (int r = 0; r < rows.Tuples.Count; r++)
            {
                for (int c = 0; c < columns.Tuples.Count; c++)
                {
                    double? value = cell(columns.Tuples[c], rows.Tuples[r]);
                    if (value != null)
                    {
                        string text = value.Value.ToString(CultureInfo.InvariantCulture);
                        cellData.Add(new XElement(MdDataSet + "Cell", new XAttribute("CellOrdinal", c + r * columns.Tuples.Count),
                            new XElement(MdDataSet + "Value", text), new XElement(MdDataSet + "FmtValue", text)));
                    }
                }
            }
            // OlapInfo is written empty, whereas a real mddataset response describes the cube, the
            // axes and the cell properties there.
            return new XElement(MdDataSet + "root", new XElement(MdDataSet + "OlapInfo"), axes, cellData);
        }

        private double? Value(IEnumerable<Mdx.Member> coordinate)
        {
            var members = coordinate.ToList();
            var measure = members.LastOrDefault(m => m.Measure != null);
            var dimensions = members.Where(m => m.Measure == null && m.Key != null).ToDictionary(m => m.Dimension, m => m.Key);
            return _cube.Aggregate(measure != null ? measure.Measure : _cube.Measures[0], dimensions);
        }

        /// <summary>
        /// Each member gets the same fixed set of properties, whatever the query's DIMENSION
        /// PROPERTIES asked for.
        /// </summary>
        private XElement AxisElement(string name, List<List<Mdx.Member>> tuples)
        {
            return new XElement(MdDataSet + "Axis", new XAttribute("name", name), new XElement(MdDataSet + "Tuples",
                tuples.Select(t => new XElement(MdDataSet + "Tuple", t.Select(m => new XElement(MdDataSet + "Member",
                    new XAttribute("Hierarchy", m.Hierarchy),
                    new XElement(MdDataSet + "UName", m.UniqueName),
                    new XElement(MdDataSet + "Caption", m.Caption),
                    new XElement(MdDataSet + "LName", m.LevelName),
                    new XElement(MdDataSet + "LNum", m.LevelNumber),
                    new XElement(MdDataSet + "DisplayInfo", m.Measure == null && m.Key == null ? _cube.Dimensions[m.Dimension].Count : 0),
                    new XElement(MdDataSet + "PARENT_UNIQUE_NAME", m.Measure == null && m.Key != null ? AllMember(m.Dimension) : ""),
                    new XElement(MdDataSet + "CHILDREN_CARDINALITY", m.Measure == null && m.Key == null ? _cube.Dimensions[m.Dimension].Count : 0)))))));
        }

        #endregion
    }
}
