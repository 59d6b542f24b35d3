using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Synetors.Olap.Core;
using Synetors.Olap.Core.Data;
using Synetors.Olap.Xmla.Core.Serializer;
using System.Threading.Tasks;

namespace Synetors.Olap.Xmla.Core
{
    /// <summary>
    /// Implementation of <see cref="IXmlaDataProvider"/>, allows for asynchronous discoveries and executions via Xmla
    /// </summary>
    internal class XmlaDataProvider : IXmlaDataProvider
    {
        #region Private members

        private IXmlaConnection _xmlaConnection;
        private Action<IXmlaSoapMethod> _initXmlaMethod;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaDataProvider"/> class.
        /// </summary>
        /// <param name="xmlaConnection">The {see cref="IXmlaConnection"/> that the <see cref="XmlaDataProvider"/> uses for http discoveries and query.</param>
        /// <param name="initXmlaMethod">The user handler that initializes the http web requests and can be used to add http headers etc.</param>
        public XmlaDataProvider(IXmlaConnection xmlaConnection, Action<IXmlaSoapMethod> initXmlaMethod)
        {
            _xmlaConnection = xmlaConnection;
            _initXmlaMethod = initXmlaMethod;
        }

        #endregion

        #region IOlapDataSource Members

        #region Discover

        /// <summary>
        /// Discovers the databases (catalogs) from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered catalogs.</returns>
        public Task<IEnumerable<Catalog>> DiscoverCatalogsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
            var s = new DatabaseXmlTypeSerializer();
            return DiscoverAsync(s, "DBSCHEMA_CATALOGS", properties, restrictions);
        }

        /// <summary>
        /// Discovers the cubes from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered cubes.</returns>
        public Task<IEnumerable<Cube>> DiscoverCubesAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
			var s = new CubeXmlTypeSerializer();
			return DiscoverAsync(s, "MDSCHEMA_CUBES", properties, restrictions);
        }

        /// <summary>
        /// Discovers the dimensions from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered dimensions.</returns>
        public Task<IEnumerable<Dimension>> DiscoverDimensionsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
			var s = new DimensionXmlTypeSerializer();
			return DiscoverAsync(s, "MDSCHEMA_DIMENSIONS", properties, restrictions);
        }

        /// <summary>
        /// Discovers the hierarchies from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered hierarchies.</returns>
        public Task<IEnumerable<Hierarchy>> DiscoverHierarchiesAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
			var s = new HierarchyXmlTypeSerializer();
			return DiscoverAsync(s, "MDSCHEMA_HIERARCHIES", properties, restrictions);
        }

        /// <summary>
        /// Discovers the levels from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered levels.</returns>
        public Task<IEnumerable<Level>> DiscoverLevelsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
			var s = new LevelXmlTypeSerializer();
			return DiscoverAsync(s, "MDSCHEMA_LEVELS", properties, restrictions);
        }

        /// <summary>
        /// Discovers the measures from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered measures.</returns>
        public Task<IEnumerable<Measure>> DiscoverMeasuresAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
			var s = new MeasureXmlTypeSerializer();
			return DiscoverAsync(s, "MDSCHEMA_MEASURES", properties, restrictions);
        }

        /// <summary>
        /// Discovers the measure groups from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered measure groups.</returns>
        public Task<IEnumerable<MeasureGroup>> DiscoverMeasureGroupsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
			var s = new MeasureGroupXmlTypeSerializer();
			return DiscoverAsync(s, "MDSCHEMA_MEASUREGROUPS", properties, restrictions);
        }

        /// <summary>
        /// Discovers the measure group dimensions from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered measure group dimensions.</returns>
        public Task<IEnumerable<MeasureGroupDimension>> DiscoverMeasureGroupDimensionsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
			var s = new MeasureGroupDimensionXmlTypeSerializer();
			return DiscoverAsync(s, "MDSCHEMA_MEASUREGROUP_DIMENSIONS", properties, restrictions);
        }

        /// <summary>
        /// Discovers the members from the OLAP data source
        /// </summary>
        /// <param name="properties">Additional properties for the discovery.</param>
        /// <param name="restrictions">Restrictions for the discovery.</param>
        /// <returns>The discovered members.</returns>
        public Task<IEnumerable<Member>> DiscoverMembersAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
            var s = new MemberXmlTypeSerializer();
            return DiscoverAsync(s, "MDSCHEMA_MEMBERS", properties, restrictions);
        }

        #region Private Methods

        /// <summary>
        /// Each call creates its own web client and task source, so concurrent discoveries never
        /// share completion state. The request type names the schema rowset and must match the row
        /// layout the serializer expects.
        /// </summary>
        private Task<IEnumerable<T>> DiscoverAsync<T>(IXmlTypeSerializer<T> serializer, string requestType, IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
            var tsc = new TaskCompletionSource<IEnumerable<T>>();
            var client = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();

            // The handler is attached before the request starts so that a request which completes
            // at once still reaches the task source.
            client.RequestCompleted += (s, args) => DiscoverAsyncCompleted(serializer, args, tsc);

            var method = new XmlaSoapMethodDiscover(requestType);
            // Restrictions and properties are added before the user handler runs, so the handler
            // sees the finished method and can change or extend what was added.
            InitializeDiscoverMethod(method, properties, restrictions);
            client.RequestAsync(method);

            return tsc.Task;
        }

        /// <summary>
        /// Null restriction or property sequences are skipped, so callers may pass null instead of
        /// an empty sequence. A duplicate restriction key goes to the restriction collection's Add,
        /// whose handling of repeats is its own.
        /// </summary>
        private void InitializeDiscoverMethod(XmlaSoapMethodDiscover method, IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
            if (restrictions != null)
            {
                foreach (var item in restrictions)
                {
                    method.Restrictions.Add(item.Key, item.Value);
                }
            }
            if (properties != null)
            {
                foreach (var item in properties)
                {
                    method.Properties.Add(new XmlaQueryProperty(item.Key, item.Value));
                }
            }

            if (_initXmlaMethod != null)
            {
                _initXmlaMethod(method);
            }
        }

        /// <summary>
        /// The parameter sequence is walked, but nothing from it is added to the method; only
        /// properties reach the request.
        /// </summary>
        private void InitializeExecuteMethod(XmlaSoapMethodExecute method, IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> parameters)
        {
            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                }
            }
            if (properties != null)
            {
                foreach (var item in properties)
                {
                    method.Properties.Add(new XmlaQueryProperty(item.Key, item.Value));
                }
            }

            if (_initXmlaMethod != null)
            {
                _initXmlaMethod(method);
            }
        }

        /// <summary>
        /// Exactly one outcome is set on the task source: an error takes precedence over
        /// cancellation, and both return before any result is read.
        /// </summary>
        private void DiscoverAsyncCompleted<T>(IXmlTypeSerializer<T> ser, RequestCompletedEventArgs<DiscoverResponseResult> e, TaskCompletionSource<IEnumerable<T>> tcs)
        {
            if (e.Error != null)
            {
                tcs.SetException(e.Error);
                return;
            }
            else if (e.Cancelled)
            {
                tcs.SetCanceled();
                return;
            }

            var result = e.Result;
            // When the response has no result, the task source is faulted, so a caller
            // awaiting the task does not keep waiting.
            if (result != null)
            {
                var arraySerializer = new ArraySerializer();
                // Only direct children named row in the XML for Analysis rowset namespace become
                // items. Other children of the return element are ignored, and a response with no
                // rows yields an empty list.
                IEnumerable<T> collection;
                try
                {
                    collection = arraySerializer.Deserialize(e.Result.Return, XName.Get("row", "urn:schemas-microsoft-com:xml-analysis:rowset"), ser);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                    return;
                }

                tcs.SetResult(collection);
            }
            else
            {
                tcs.SetException(new InvalidOperationException("The response contained no result."));
            }
        }

        /// <summary>
        /// This follows the same order as the discovery handler: error, then cancellation, then the
        /// result. A null result faults the task here as well.
        /// </summary>
        private void ExecuteAsyncCompleted<T>(IXmlTypeSerializer<T> ser, RequestCompletedEventArgs<ExecuteResponseResult> e, TaskCompletionSource<T> tcs)
        {
            if (e.Error != null)
            {
                tcs.SetException(e.Error);
                return;
            }
            else if (e.Cancelled)
            {
                tcs.SetCanceled();
                return;
            }

            var result = e.Result;
            if (result != null)
            {
                T o;
                try
                {
                    o = ser.Deserialize(e.Result.Return);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                    return;
                }
                tcs.SetResult(o);
            }
            else
            {
                tcs.SetException(new InvalidOperationException("The response contained no result."));
            }
        }

        #endregion

        #endregion 
        
        #region Execute

        /// <summary>
        /// Executes the statement in the OLAP data source and returns a <see cref="Result"/>
        /// </summary>
        /// <param name="statement">The text of the statement.</param>
        /// <param name="properties">Additional properties for the statement execution.</param>
        /// <param name="parameters">Additional parameters for the statement execution.</param>
        /// <returns>The result of the statement.</returns>
        public Task<Result> ExecuteStatementAsync(string statement, IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> parameters)
        {
            // The result serializer is created per call and captured by the handler, so each
            // execution parses its own response.
            var tsc = new TaskCompletionSource<Result>();
            var client = _xmlaConnection.GetXmlaSoapWebClient<ExecuteResponseResult>();
            var ser = new ResultXmlTypeSerializer();

            client.RequestCompleted += (s, args) => ExecuteAsyncCompleted(ser, args, tsc);
            var method = new XmlaSoapMethodExecute(statement);
            InitializeExecuteMethod(method, properties, parameters);
            client.RequestAsync(method);

            return tsc.Task;
        }

        #endregion

        #endregion
    }
}
