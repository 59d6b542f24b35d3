/*
 * Sends XML/A discovery and statement-execution requests and turns the responses into model
 * objects. Each Discover method passes a schema rowset name and a row serializer to DiscoverAsync.
 * DiscoverAsync gets a SOAP client, wires its completion event to a handler, fills the request
 * from properties, restrictions and the optional init callback, starts the request, and returns a
 * task. The completion handlers settle that task with an error, a cancellation or a result.
 * Discovery rows are deserialized through ArraySerializer, and execution results through
 * ResultXmlTypeSerializer.
 */
using System.Threading.Tasks;
using Synetors.Olap.Xmla.Core.Serializer;
using System.Collections.Generic;
using Synetors.Olap.Core;
using Synetors.Olap.Core.Data;
using System;
using System.Xml.Linq;

namespace Synetors.Olap.Xmla.Core
{
    class XmlaDataProvider
        : IXmlaDataProvider
    {
        /// <summary>
        /// Asked for a new SOAP client on every request; the provider keeps no per-request state in
        /// fields.
        /// </summary>
        IXmlaConnection _xmlaConnection;
        /// <summary>
        /// Optional hook that runs last on every outgoing method, after the properties and
        /// restrictions have been added; when it is null, it is skipped.
        /// </summary>
        Action<IXmlaSoapMethod> _initXmlaMethod;

        public XmlaDataProvider(IXmlaConnection xmlaConnection, Action<IXmlaSoapMethod> initXmlaMethod)
        {
            _xmlaConnection = xmlaConnection;
            _initXmlaMethod = initXmlaMethod;

        }

        #region IXmlaDataProvider Members


        /// <summary>
        /// Each Discover method differs only in its rowset name and row serializer. Supporting
        /// another rowset needs a serializer for its row element and a similar call to
        /// DiscoverAsync.
        /// </summary>
        public Task<IEnumerable<Catalog>> DiscoverCatalogsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
			return DiscoverAsync(
				new DatabaseXmlTypeSerializer(),
				"DBSCHEMA_CATALOGS",
				properties,
				restrictions
			);
		}

		public Task<IEnumerable<Cube>> DiscoverCubesAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
            return DiscoverAsync(
                new CubeXmlTypeSerializer(),
                "MDSCHEMA_CUBES",
                properties,
                restrictions
            );			
		}

		public Task<IEnumerable<Dimension>> DiscoverDimensionsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
			return DiscoverAsync(
                new DimensionXmlTypeSerializer(),
				"MDSCHEMA_DIMENSIONS",
				properties,
				restrictions
			);	
		}

		public Task<IEnumerable<Hierarchy>> DiscoverHierarchiesAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
            return DiscoverAsync(
                new HierarchyXmlTypeSerializer(),
				"MDSCHEMA_HIERARCHIES",
				properties,
				restrictions
			);	
		}

		public Task<IEnumerable<Level>> DiscoverLevelsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
			return DiscoverAsync(
                new LevelXmlTypeSerializer(),
				"MDSCHEMA_LEVELS",
				properties,
				restrictions
			);	
		}

		public Task<IEnumerable<Measure>> DiscoverMeasuresAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
            return DiscoverAsync(
                new MeasureXmlTypeSerializer(),
				"MDSCHEMA_MEASURES",
				properties,
				restrictions
			);	
		}

		public Task<IEnumerable<MeasureGroup>> DiscoverMeasureGroupsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
            return DiscoverAsync(
                new MeasureGroupXmlTypeSerializer(),
				"MDSCHEMA_MEASUREGROUPS",
				properties,
				restrictions
			);	
		}

		public Task<IEnumerable<MeasureGroupDimension>> DiscoverMeasureGroupDimensionsAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
            return DiscoverAsync(
                new MeasureGroupDimensionXmlTypeSerializer(),
				"MDSCHEMA_MEASUREGROUP_DIMENSIONS",
				properties,
				restrictions
			);	
		}

		public Task<IEnumerable<Member>> DiscoverMembersAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
            return DiscoverAsync(
                new MemberXmlTypeSerializer(),
				"MDSCHEMA_MEMBERS",
				properties,
				restrictions
			);	
		}

		public Task<IEnumerable<Kpi>> DiscoverKpisAsync(IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
		{
            return DiscoverAsync(
                new KpiXmlTypeSerializer(),
				"MDSCHEMA_KPIS",
				properties,
				restrictions
			);	
		}

        /// <summary>
        /// Follows the same flow as DiscoverAsync, but builds an execute method around the
        /// statement. ResultXmlTypeSerializer reads the whole returned element as a single Result
        /// rather than row by row.
        /// </summary>
        public Task<Result> ExecuteStatementAsync(string statement, IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> parameters)
		{
            var tcs = new TaskCompletionSource<Result>();
            var client = _xmlaConnection.GetXmlaSoapWebClient<ExecuteResponseResult>();

            var serializer = new ResultXmlTypeSerializer();
            // The handler is attached before RequestAsync starts, so a completion raised before
            // this method returns still reaches the task.
            client.RequestCompleted += (s, args) => ExecuteAsyncCompleted(serializer, args, tcs);

            var method = new XmlaSoapMethodExecute(statement);

            // The caller's properties are added first, then the init hook runs.
            InitializeExecuteMethod(method, properties, parameters);

            client.RequestAsync(method);

            return tcs.Task;
		}

        #endregion

        /// <summary>
        /// T is fixed by the serializer, and requestType is the rowset name sent in the Discover
        /// request, for example "MDSCHEMA_CUBES".
        /// </summary>
        private Task<IEnumerable<T>> DiscoverAsync<T>(IXmlTypeSerializer<T> serializer, string requestType, IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
            var tcs = new TaskCompletionSource<IEnumerable<T>>();
            var client = _xmlaConnection.GetXmlaSoapWebClient<DiscoverResponseResult>();

            // The lambda captures the serializer and the task source. It is subscribed before the
            // request starts, so no completion can be missed.
            client.RequestCompleted += (s, args) => DiscoverAsyncCompleted(serializer, args, tcs);
            
            var method = new XmlaSoapMethodDiscover(requestType);			
			
            InitializeDiscoverMethod(method, properties, restrictions);

            client.RequestAsync(method);

            return tcs.Task;
        }

        /// <summary>
        /// Restrictions are added by key to the method's Restrictions, and properties are wrapped
        /// as XmlaQueryProperty entries. The init hook runs last, so it sees both.
        /// </summary>
        private void InitializeDiscoverMethod(XmlaSoapMethodDiscover method, IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> restrictions)
        {
            // A null collection is simply skipped, so callers may pass null for either one.
            if(restrictions != null)
                foreach (var kv in restrictions)                
                    method.Restrictions.Add(kv.Key, kv.Value);

            if (properties != null)
                foreach (var kv in properties)
                    method.Properties.Add(new XmlaQueryProperty(kv.Key, kv.Value));

            if (_initXmlaMethod != null)
                _initXmlaMethod(method);
        }

        private void InitializeExecuteMethod(XmlaSoapMethodExecute method, IEnumerable<KeyValueItem> properties, IEnumerable<KeyValueItem> parameters)
        {
            if (parameters != null)
                foreach (var kv in parameters)
                {
                }

            // Properties are wrapped the same way as for discovery, and the hook again runs last.
            if (properties != null)
                foreach (var kv in properties)
                    method.Properties.Add(new XmlaQueryProperty(kv.Key, kv.Value));

            if (_initXmlaMethod != null)
                _initXmlaMethod(method);
        }

        /// <summary>
        /// An error takes precedence over cancellation, and cancellation takes precedence over a
        /// result. Each branch settles the task at most once. Deserialization runs inside the event
        /// handler.
        /// </summary>
        private void DiscoverAsyncCompleted<T>(IXmlTypeSerializer<T> ser, RequestCompletedEventArgs<DiscoverResponseResult> e, TaskCompletionSource<IEnumerable<T>> tcs)
        {
            if (e.Error != null)
            {
                tcs.SetException(e.Error);
                return;
            }

            if (e.Cancelled)
            {
                tcs.SetCanceled();
                return;
            }

            // If there is no error, no cancellation and a null result, none of the branches runs
            // and the returned task never completes.
            if (e.Result != null)
            {
                IEnumerable<T> result;
                try
                {
                    var respSer = new ArraySerializer();
                    // Only the row elements in the rowset namespace directly under Return are
                    // read. Three row elements give a list of three. Elements yields only
                    // elements, so the serializers' null branch for non-element nodes is not
                    // reached here. If any row fails, the whole task faults and no partial list is
                    // returned.
                    result = respSer.Deserialize(e.Result.Return, XName.Get("row", "urn:schemas-microsoft-com:xml-analysis:rowset"), ser);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                    return;
                }
                // SetResult sits outside the try so that only deserialization failures turn into
                // SetException. Calling SetException after SetResult has succeeded would itself
                // throw.
                tcs.SetResult(result);
            }
        }

        /// <summary>
        /// Uses the same error, cancellation and result order as discovery. Here e.Result.Return
        /// goes to the serializer as one node, not as a set of rows.
        /// </summary>
        private void ExecuteAsyncCompleted<T>(IXmlTypeSerializer<T> ser, RequestCompletedEventArgs<ExecuteResponseResult> e, TaskCompletionSource<T> tcs)
        {
            if (e.Error != null)
            {
                tcs.SetException(e.Error);
                return;
            }

            if (e.Cancelled)
            {
                tcs.SetCanceled();
                return;
            }

            // As with discovery, a null result with no error and no cancellation leaves the task
            // incomplete.
            if (e.Result != null)
            {
                T result;
                try
                {
                    result = ser.Deserialize(e.Result.Return);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                    return;
                }
                tcs.SetResult(result);
            }
        }
    }
}
