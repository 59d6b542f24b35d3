/*
 * Resolves the tile URL template and subdomains for Bing Maps imagery. They come straight from
 * TilePath and SubDomains, or, when both are null, from an imagery metadata request sent over REST
 * with ApiKey and ImageryStyle. Property changes funnel through OnPropertyChanged, which aborts
 * any in-flight request, updates the Actual* values and calls Validate. Validate decides whether a
 * request is needed and queues it on the Dispatcher. The response arrives on a callback, is parsed
 * from JSON, and its results are posted back to the Dispatcher before ActualTilePath and
 * ActualSubDomains change. _pendingBingRequest is the shared marker that lets callbacks from
 * replaced requests be ignored.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;
using System.Runtime.Serialization.Json; // From System.Runtime.Serialization.dll
using System.Collections.Generic;
using Synetors;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A <see cref="XamGeographicMap"/> wrapper for Microsoft's Bing Maps imagery.
    /// </summary>
    [WidgetModule("GeographicMap")]    
    public class BingMapsMapImagery : GeographicMapImagery
    {
        public BingMapsMapImagery()
            : base(new BingMapsTileSource())
        {
            // The base constructor has already called CreateView and OnViewCreated, so BingView is
            // assigned by the time OnInit runs here.
            BingView.OnInit();

            // The default endpoint is the fallback that InternalRequestMapSettings uses while
            // BingImageryRestUri stays null.
            ActualBingImageryRestUri = DefaultBingUri;
        }

        protected override GeographicMapImageryView CreateView()
        {
            return new BingMapsMapImageryView(this);
        }

        protected override void OnViewCreated(GeographicMapImageryView view)
        {
            base.OnViewCreated(view);

            // The cast relies on CreateView above returning a BingMapsMapImageryView; every
            // Bing-specific view notification goes through this reference.
            BingView = (BingMapsMapImageryView)view;
        }

        internal BingMapsMapImageryView BingView { get; set; }

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// The most recently issued metadata request. Response callbacks compare their own request
        /// with it to drop failures from requests that were cancelled or replaced.
        /// </summary>
        WebRequest _pendingBingRequest;

        const string DefaultBingUri = "https://dev.virtualearth.net/REST/v1/Imagery/Metadata/";
        
        internal const string IsDeferredLoadPropertyName = "IsDeferredLoad";

        public bool IsDeferredLoad
        {
            get { return (bool)GetValue(IsDeferredLoadProperty); }
            set { SetValue(IsDeferredLoadProperty, value); }
        }

        /// <summary>
        /// Turning the flag off re-runs Validate, which sends the request that deferral held back;
        /// turning it on only stops automatic requests.
        /// </summary>
        private void OnIsDeferredLoadChanged(bool oldValue, bool newValue)
        {
            Validate();
        }

        public static readonly DependencyProperty IsDeferredLoadProperty = DependencyProperty.Register(
            "IsDeferredLoad",
            typeof(bool),
            typeof(BingMapsMapImagery),
            new PropertyMetadata(false, (o, e) =>
            {
                ((BingMapsMapImagery)o).OnIsDeferredLoadChanged((bool)e.OldValue, (bool)e.NewValue);
            }));

        internal const string TilePathPropertyName = "TilePath";

        public string TilePath
        {
            get { return (string)GetValue(TilePathProperty); }
            set { SetValue(TilePathProperty, value); }
        }

        public static readonly DependencyProperty TilePathProperty = DependencyProperty.Register(
            TilePathPropertyName,
            typeof(string),
            typeof(BingMapsMapImagery),
            new PropertyMetadata(null, OnTilePathChanged));

        private static void OnTilePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BingMapsMapImagery)d).OnPropertyChanged(TilePathPropertyName, e.OldValue, e.NewValue);
        }

        internal const string SubDomainsPropertyName = "SubDomains";

        public ObservableCollection<string> SubDomains
        {
            get { return (ObservableCollection<string>)GetValue(SubDomainsProperty); }
            set { SetValue(SubDomainsProperty, value); }
        }

        public static readonly DependencyProperty SubDomainsProperty = DependencyProperty.Register(
            SubDomainsPropertyName,
            typeof(ObservableCollection<string>),
            typeof(BingMapsMapImagery),
            new PropertyMetadata(null, OnSubDomainsChanged));

        private static void OnSubDomainsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BingMapsMapImagery)d).OnPropertyChanged(SubDomainsPropertyName, e.OldValue, e.NewValue);
        }

        internal const string ActualTilePathPropertyName = "ActualTilePath";

        string _actualTilePath;
        /// <summary>
        /// The tile path actually in use: a copy of TilePath when that is set, otherwise the
        /// ImageUrl from the metadata response, or "" when none can be obtained. Setting it goes
        /// back through OnPropertyChanged, where an empty value triggers Validate.
        /// </summary>
        public string ActualTilePath
        {
            get { return _actualTilePath; }
            internal set
            {
                string old = _actualTilePath;
                _actualTilePath = value;
                // Can't use OnPropertyUpdated on these as they are readonly.
                // We have to use OnPropertyChanged so that the WF Widget listens for and export the property change.
                OnPropertyChanged(ActualTilePathPropertyName, old, _actualTilePath);
            }
        }

        internal const string ActualSubDomainsPropertyName = "ActualSubDomains";

        ObservableCollection<string> _actualSubDomains;
        /// <summary>
        /// Either the SubDomains collection itself, or a new collection built from the response's
        /// subdomain list; null when neither is available.
        /// </summary>
        public ObservableCollection<string> ActualSubDomains
        {
            get { return this._actualSubDomains; }
            internal set
            {
                ObservableCollection<string> old = this._actualSubDomains;
                this._actualSubDomains = value;
                // Can't use OnPropertyUpdated on these as they are readonly.
                // We have to use OnPropertyChanged so that the WF Widget listens for and export the property change.
                OnPropertyChanged(ActualSubDomainsPropertyName, old, _actualSubDomains);
            }
        }

        internal const string BingImageryRestUriPropertyName = "BingImageryRestUri";

        string _bingImageryRestUri;
        /// <summary>
        /// Overrides the metadata endpoint. Once non-null it must be a well-formed absolute URI, or
        /// no request is made and the tile path is cleared.
        /// </summary>
        public string BingImageryRestUri
        {
            get { return _bingImageryRestUri; }
            set
            {
                String old = this._bingImageryRestUri;
                this._bingImageryRestUri = value;
                OnPropertyChanged(BingImageryRestUriPropertyName, old, _bingImageryRestUri);
            }
        }

        internal const string ActualBingImageryRestUriPropertyName = "ActualBingImageryRestUri";

        string _actualBingImageryRestUri;
        /// <summary>
        /// This setter raises only OnPropertyUpdated, not this class's OnPropertyChanged, so
        /// assigning it does not itself cancel or restart a request.
        /// </summary>
        public string ActualBingImageryRestUri
        {
            get { return this._actualBingImageryRestUri; }
            internal set
            {
                string old = this._actualBingImageryRestUri;
                this._actualBingImageryRestUri = value;
                OnPropertyUpdated(ActualBingImageryRestUriPropertyName, old, _actualBingImageryRestUri);
            }
        }

        internal const string CultureNamePropertyName = "CultureName";

        public string CultureName
        {
            get { return (string)GetValue(CultureNameProperty); }
            set { SetValue(CultureNameProperty, value); }
        }

        public static readonly DependencyProperty CultureNameProperty = DependencyProperty.Register(
            "CultureName",
            typeof(string), typeof(BingMapsMapImagery),
            new PropertyMetadata("en-US", OnCultureNameChanged));

        /// <summary>
        /// A culture change is passed to the view and triggers a redraw, but it does not call
        /// Validate, so no new metadata request is made.
        /// </summary>
        private static void OnCultureNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BingMapsMapImagery)d).OnPropertyChanged(CultureNamePropertyName, e.OldValue, e.NewValue);
        }

        internal const string ApiKeyPropertyName = "ApiKey";

        public string ApiKey
        {
            get { return (string)GetValue(ApiKeyProperty); }
            set { SetValue(ApiKeyProperty, value); }
        }

        public static readonly DependencyProperty ApiKeyProperty = DependencyProperty.Register(
            "ApiKey",
            typeof(string), typeof(BingMapsMapImagery), new PropertyMetadata(string.Empty, (o, e) =>
            {
                ((BingMapsMapImagery)o).OnApiKeyChanged((string)e.OldValue, (string)e.NewValue);
            }));

        private void OnApiKeyChanged(string oldValue, string newValue)
        {
            // A key shorter than 20 characters clears the tile path; a valid key fetches fresh
            // metadata unless loading is deferred.
            Validate();
        }

        internal const string ImageryStylePropertyName = "ImageryStyle";

        public BingMapsImageryStyle ImageryStyle
        {
            get { return (BingMapsImageryStyle)GetValue(ImageryStyleProperty); }
            set { SetValue(ImageryStyleProperty, value); }
        }

        public static readonly DependencyProperty ImageryStyleProperty = DependencyProperty.Register(
            ImageryStylePropertyName,
            typeof(BingMapsImageryStyle),
            typeof(BingMapsMapImagery),
            new PropertyMetadata(BingMapsImageryStyle.AerialWithLabels, (o, e) =>
            {
                ((BingMapsMapImagery)o)
                    .OnImageryStylePropertyChanged((BingMapsImageryStyle)e.OldValue,
                    (BingMapsImageryStyle)e.NewValue);
            }));

        private void OnImageryStylePropertyChanged(BingMapsImageryStyle oldValue, BingMapsImageryStyle newValue)
        {
            Validate();
        }

        /// <summary>
        /// Entry point for deferred loading: it passes calledByUser = true, so
        /// InternalRequestMapSettings skips its IsDeferredLoad check.
        /// </summary>
        public void RequestMapSettings()
        {
            RequestMapSettings(true);
        }

        private void RequestMapSettings(bool calledByUser)
        {
            if (!ShouldRestBeUsed())
            {
                return;
            }

            // if we are deferring the REST request, CultureName etc. may still be set after this has been initialized
            Dispatcher.BeginInvoke(new ThreadStart(() => {
                InternalRequestMapSettings(calledByUser);
            }));
        }

        /// <summary>
        /// REST is used only when both TilePath and SubDomains are null; setting either one alone
        /// turns it off.
        /// </summary>
        private bool ShouldRestBeUsed()
        {
            if (TilePath == null && SubDomains == null)
                return true;

            return false;
        }

        private void Validate()
        {
            // Cleared on every validation. Only InternalRequestMapSettings sets it back to true,
            // once its key check passes.
            IsInitialized = false;

            if (!ShouldRestBeUsed())
                return;

            if (!IsValidApiKey())
            {
                // We don't want to produce an invalid Tile Path so send empty string instead of null.
                UpdateActualTilePathAndSubDomain("", null);
                return;
            }

            // if we are deferring the REST request, CultureName etc. may still be set after
            // this has been initialized
            if (!IsDeferredLoad)
                RequestMapSettings(false);
        }

        private bool IsValidApiKey()
        {
            // Only the length is checked: a 19-character key is rejected, and any key of 20 or
            // more characters is accepted whatever its content.
            if (String.IsNullOrEmpty(ApiKey) || ApiKey.Length < 20)
            {
                return false;
            }

            return true;
        }

        private void CancelPendingRequest()
        {
            // The field is cleared before Abort, so the aborted request's callback no longer
            // matches _pendingBingRequest and returns without touching the tile path.
            WebRequest pending = this._pendingBingRequest;
            this._pendingBingRequest = null;
            if (pending != null)
                pending.Abort();
        }

        /// <summary>
        /// Can be called from the web response callback thread, so the property writes are posted
        /// to the Dispatcher.
        /// </summary>
        private void UpdateActualTilePathAndSubDomain(String tilePath, List<String> subDomains)
        {
            // We should always pump the properties changes to the widget.  reloading the widget on changes 
            // to ApiKey etc were not always calling UpdateActualTilePathAndSubDomain because the value hadn't changed
            // and we didn't always pass these change notifications through to the widget.
            Dispatcher.BeginInvoke(new ThreadStart(() => {
                // Setting ActualTilePath to "" leads back to Validate through OnPropertyChanged;
                // skipping equal values keeps a repeated "" from re-running it.
                if (tilePath != this.ActualTilePath)
                {
                    this.ActualTilePath = tilePath;
                }

                // A new collection is built on every call, so the reference check skips the
                // assignment only when the current and new values are both null.
                ObservableCollection<string> actualSubDomains = subDomains == null ? null : new ObservableCollection<string>(subDomains);
                if (!Object.ReferenceEquals(this.ActualSubDomains, actualSubDomains))
                {
                    this.ActualSubDomains = actualSubDomains;
                }
            }));
        } // UpdateActualTilePathAndSubDomain

        private void InternalRequestMapSettings(bool calledByUser)
        {
            // A request queued by Validate is dropped if IsDeferredLoad became true before the
            // Dispatcher ran it. A request from the public RequestMapSettings always goes ahead.
            if (!calledByUser && IsDeferredLoad)
            {
                return;
            }

            // The key is checked again because it may have changed between queueing and running.
            if (!IsValidApiKey())
            {
                IsInitialized = false;
                UpdateActualTilePathAndSubDomain("", null);
                return;
            }

            IsInitialized = true;
            string baseUrl = null;
            // An explicit BingImageryRestUri wins even when malformed: a non-null but invalid
            // value leaves baseUrl null and does not fall back to ActualBingImageryRestUri.
            if (BingImageryRestUri != null)
            {
                if (Uri.IsWellFormedUriString(BingImageryRestUri, UriKind.Absolute))
                {
                    baseUrl = BingImageryRestUri;
                }
            }
            else
            {
                // BingImageryRestUri not set, check the ActualBingImageryRestUri is valid:
                if (Uri.IsWellFormedUriString(ActualBingImageryRestUri, UriKind.Absolute))
                {
                    baseUrl = ActualBingImageryRestUri;
                }
            }

            if (baseUrl == null)
            {
                UpdateActualTilePathAndSubDomain("", null);
                return;
            }

            BingMapsImageryStyle style = this.ImageryStyle;
            // The enum value's name is appended to the endpoint path; with the default style this
            // adds "AerialWithLabels".
            baseUrl += style;

            string query = "key=" + ApiKey + "&include=ImageryProviders";

            var uri = baseUrl + "?" + query;
            // The request is stored before BeginGetResponse and also passed as the async state, so
            // the callback can tell whether it is still the current request.
            _pendingBingRequest = WebRequest.Create(uri);
            _pendingBingRequest.BeginGetResponse(new AsyncCallback(GetResponseCompleted), _pendingBingRequest);
        }

        /// <summary>
        /// Runs on the asynchronous request's callback; each exit that changes state goes through
        /// UpdateActualTilePathAndSubDomain, which marshals back to the Dispatcher.
        /// </summary>
        private void GetResponseCompleted(IAsyncResult res)
        {
            // GetResponseCompleted is called when we process the Bing uri response.
            HttpWebRequest request = (HttpWebRequest)res.AsyncState;
            // Any failure to get a response for the latest request clears the tile path and
            // subdomains instead of leaving earlier values in place.
            if (!request.HaveResponse)
            {
                // A failed request that has since been cancelled or replaced is ignored, so it
                // cannot clear the newer request's result.
                if (request != _pendingBingRequest)
                    return;
                UpdateActualTilePathAndSubDomain("", null);
                return;
            }

            WebResponse response;
            try
            {
                response = request.EndGetResponse(res);
            }
            catch (Exception)
            {
                if (request != _pendingBingRequest)
                    return;
                UpdateActualTilePathAndSubDomain("", null);
                return;
            }

            BingResponse rs;
            try
            {
                var dcs = new DataContractJsonSerializer(typeof(BingResponse));
                // The response body is read as JSON into BingResponse; any exception while parsing
                // clears the tile path.
                rs = (BingResponse)dcs.ReadObject(response.GetResponseStream());
            }
            catch (Exception)
            {
                UpdateActualTilePathAndSubDomain("", null);
                return;
            }
            // A response without at least one resource set holding at least one resource leaves
            // ActualTilePath and ActualSubDomains unchanged.
            if (rs.ResourceSets == null ||
                rs.ResourceSets.Count < 1 ||
                rs.ResourceSets[0].Resources == null ||
                rs.ResourceSets[0].Resources.Count < 1)
                return;

            // now that we have the data, we can finally start loading tiles
            String tilePath = rs.ResourceSets[0].Resources[0].ImageUrl;
            // Only the first resource of the first resource set is used: its ImageUrl becomes the
            // tile path and its subdomain list the actual subdomains.
            List<String> subDomains = rs.ResourceSets[0].Resources[0].ImageUrlSubdomains;
            UpdateActualTilePathAndSubDomain(tilePath, subDomains);
        } // GetResponseCompleted

        /// <summary>
        /// Handles in-place edits to the SubDomains collection. Validate here only resets
        /// IsInitialized, because a non-null SubDomains turns REST off. The SubDomains notification
        /// re-runs that case below, which detaches and reattaches the same handler.
        /// </summary>
        private void ActualSubDomains_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            View.NeedsRefresh();
            Validate();

            // We need this because the Designer's VS event listeners are only listening to this.
            OnPropertyChanged(SubDomainsPropertyName, ActualSubDomains, ActualSubDomains);
        }

        private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            switch (propertyName)
            {
                case TilePathPropertyName:
                    CancelPendingRequest(); // this could have been in progress
                    // A user-supplied path replaces whatever REST produced. Setting TilePath back
                    // to null makes ActualTilePath null, whose case below calls Validate and
                    // restarts REST if SubDomains is also null.
                    ActualTilePath = (string)newValue;
                    BingView.OnTilePathPropertyChanged();
                    View.NeedsRefresh();
                    break;
                case CultureNamePropertyName:
                    BingView.OnCultureNamePropertyChanged();
                    View.NeedsRefresh();
                    break;
                case ImageryStylePropertyName:
                    this.Validate();
                    break;
                case SubDomainsPropertyName:

                    CancelPendingRequest(); // this could have been in progress

                    ObservableCollection<String> old = (ObservableCollection<String>)oldValue;
                    ObservableCollection<String> subDomains = (ObservableCollection<String>)newValue;
                    // The CollectionChanged handler moves from the previous actual collection to
                    // the new one, so only the collection in use raises
                    // ActualSubDomains_CollectionChanged.
                    if (ActualSubDomains != null)
                    {
                        ActualSubDomains.CollectionChanged -= ActualSubDomains_CollectionChanged;
                    }

                    ActualSubDomains = subDomains;
                    if (ActualSubDomains != null)
                    {
                        subDomains.CollectionChanged += ActualSubDomains_CollectionChanged;
                    }

                    BingView.OnSubDomainsPropertyChanged();
                    View.NeedsRefresh();
                    break;
                // A null or empty path means no usable tiles, so Validate decides whether to fetch
                // metadata again.
                case ActualTilePathPropertyName:
                    // There are two ways for the url to be set
                    // 1) User sets the TilePath directly - coded above
                    // 2) async web response from bing - which sets ActualTilePath
                    if (string.IsNullOrEmpty((string)newValue))
                        Validate();
                    break;
                case BingImageryRestUriPropertyName:
                    // Copied first through a setter that calls only OnPropertyUpdated, so this
                    // case is not re-entered. Then the pending request is aborted, and Validate
                    // builds a request against the new endpoint.
                    ActualBingImageryRestUri = (string)newValue;
                    CancelPendingRequest();
                    Validate();
                    break;
                case ActualBingImageryRestUriPropertyName:
                    CancelPendingRequest();
                    Validate();
                    break;
            }

            // Every property, handled above or not, is forwarded to the base, which raises
            // PropertyChanged.
            OnPropertyUpdated(propertyName, oldValue, newValue);
        } // OnPropertyChanged END
    } // BingMapsMapImagery
}
