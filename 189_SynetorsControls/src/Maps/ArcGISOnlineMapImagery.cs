using System;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using System.Windows.Controls;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Fields of the JSON reply from the token generation end point; the member names must match
    /// the JSON keys exactly.
    /// </summary>
    [DataContract]
    public class TokenResponseModel
    {
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "expires")]
        public long Expires { get; set; }

        [DataMember(Name = "ssl")]
        public bool Ssl { get; set; }
    }

    /// <summary>
    /// Only the name and tile info of the map server reply are read; other keys in the JSON are
    /// ignored.
    /// </summary>
    [DataContract]
    public class MapServerResponseModel
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "tileInfo")]
        public TileInfoResponseModel TileInfo { get; set; }
    }

    [DataContract]
    public class TileInfoResponseModel
    {
        /// <summary>
        /// The number of entries in this list becomes the tile source's LevelOfDetail.
        /// </summary>
        [DataMember(Name = "lods")]
        public List<LevelOfDetailResponseModel> LevelOfDetails { get; set; }
    }

    [DataContract]
    public class LevelOfDetailResponseModel
    {
        [DataMember(Name = "level")]
        public int Level { get; set; }

        [DataMember(Name = "resolution")]
        public float Resolution { get; set; }

        [DataMember(Name = "scale")]
        public float Scale { get; set; }
    }

    /// <summary>
    /// Map imagery that loads its tiles from an ArcGIS Online map server.
    /// For map servers that are not public, a user token is acquired from the token generation end point.
    /// </summary>
    public class ArcGISOnlineMapImagery : GeographicMapImagery
    {
        #region Fields

        #region Private Fields

        private const string GenerateTokenExtUri = "generateToken";

        /// <summary>
        /// Form-encoded body. The caller escapes the user name, password and referer; expiration is
        /// in minutes and f=pjson asks for a JSON reply.
        /// </summary>
        private const string GenerateTokenRequestBody = "username={0}&password={1}&client=referer&referer={2}&expiration={3}&f=pjson";

        #endregion //Private Fields

        #endregion //Fields

        #region Constructor

        public ArcGISOnlineMapImagery()
            : base(new ArcGISOnlineTileSource())
        {
            // These defaults let a token request go ahead once a user name and password are set:
            // referer localhost, the public sharing end point and 60 minutes.
            this._refererUri = "localhost";
            this._tokenGenerationEndPoint = "https://www.arcgis.com/sharing/";
            this._defaultTokenTimeout = 60;
            // A null token means no token yet. RequestMapServerConfiguration then skips non-public
            // maps until one arrives.
            UserToken = null;
        }

        #endregion //Constructor

        #region Property Names

        /// <summary>
        /// The name of the <see cref="ArcGISOnlineMapImagery.MapServerUri"/> property.
        /// </summary>
        internal const string MapServerUriPropertyName = "MapServerUri";

        /// <summary>
        /// The name of the <see cref="ArcGISOnlineMapImagery.UserName"/> property.
        /// </summary>
        internal const string UserNamePropertyName = "UserName";

        /// <summary>
        /// The name of the <see cref="ArcGISOnlineMapImagery.Password"/> property.
        /// </summary>
        internal const string PasswordPropertyName = "Password";

        /// <summary>
        /// The name of the <see cref="ArcGISOnlineMapImagery.UserToken"/> property.
        /// </summary>
        internal const string UserTokenPropertyName = "UserToken";

        /// <summary>
        /// The name of the <see cref="ArcGISOnlineMapImagery.IsMapPublic"/> property.
        /// </summary>
        internal const string IsMapPublicPropertyName = "IsMapPublic";

        #endregion //Property Names

        #region Properties


        #region Public Properties

        #region MapServerUri
        /// <summary>
        /// Identifies the <see cref="MapServerUri"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MapServerUriProperty = DependencyProperty.Register("MapServerUri", typeof(string), typeof(ArcGISOnlineMapImagery), new PropertyMetadata(null, new PropertyChangedCallback(MapServerUriChanged)));

        /// <summary>
        /// Gets or sets the URI of the map server that provides the tiles.
        /// </summary>
        public string MapServerUri
        {
            get
            {
                return (string)GetValue(MapServerUriProperty);
            }
            set
            {
                SetValue(MapServerUriProperty, value);
            }
        }

        /// <summary>
        /// Called when the value of the <see cref="ArcGISOnlineMapImagery.MapServerUri"/> property changes.
        /// </summary>
        /// <param name="d">The object for which the property value has changed.</param>
        /// <param name="e">Contains additional information about the event such as the old value and the new value.</param>
        private static void MapServerUriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ArcGISOnlineMapImagery)d).OnPropertyChanged(MapServerUriPropertyName, e.OldValue, e.NewValue);
        }

        #endregion //MapServerUri

        #region UserName

        /// <summary>
        /// User name for eventually getting access token.
        /// </summary>
        public static readonly DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(ArcGISOnlineMapImagery), new PropertyMetadata(null, new PropertyChangedCallback(OnUserNameChanged)));

        /// <summary>
        /// User name. Changing UserName will cause a token regeneration.
        /// If your layers are public they will still load without a username
        /// and password. If the username or password are wrong you will not see
        /// any map layers. If the username and password are correct you will receive
        /// access to the secure, non-public maps.
        /// </summary>
        public string UserName
        {
            get
            {
                return (string)this.GetValue(UserNameProperty);
            }
            set
            {
                this.SetValue(UserNameProperty, value);
            }
        }

        private static void OnUserNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ArcGISOnlineMapImagery)d).OnPropertyChanged(UserNamePropertyName, e.OldValue, e.NewValue);
        }

        #endregion //UserName

        #region Password

        /// <summary>
        /// Password for eventually getting access token.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(ArcGISOnlineMapImagery), new PropertyMetadata(null, new PropertyChangedCallback(OnPasswordChanged)));

        /// <summary>
        /// User password. Changing <see cref="ArcGISOnlineMapImagery.Password"/> will cause a token regeneration.
        /// </summary>
        public string Password
        {
            get
            {
                return (string)this.GetValue(PasswordProperty);
            }
            set
            {
                this.SetValue(PasswordProperty, value);
            }
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ArcGISOnlineMapImagery)d).OnPropertyChanged(PasswordPropertyName, e.OldValue, e.NewValue);
        }

        #endregion //Password

        #region UserToken

        /// <summary>
        /// Current user token store. It will be generated if it is not already set,
        /// if the <see cref="UserNameProperty"/>, the <see cref="PasswordProperty"/>
        /// or the <see cref="GeographicMapImagery.TileSourceProperty"/> property is changed.
        /// </summary>
        public static readonly DependencyProperty UserTokenProperty = DependencyProperty.Register("UserToken", typeof(string), typeof(ArcGISOnlineMapImagery), new PropertyMetadata(null, new PropertyChangedCallback(OnUserTokenChanged)));

        /// <summary>
        /// Current user token store. It will be generated if it is not already set,
        /// if the <see cref="UserName"/>, the <see cref="Password"/>
        /// or the <see cref="GeographicMapImagery.TileSource"/> property is changed.
        /// </summary>
        public string UserToken
        {
            get
            {
                return (string)this.GetValue(UserTokenProperty);
            }
            set
            {
                this.SetValue(UserTokenProperty, value);
            }
        }

        private static void OnUserTokenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ArcGISOnlineMapImagery)d).OnPropertyChanged(UserTokenPropertyName, e.OldValue, e.NewValue);
        }

        #endregion //UserToken

        #region IsMapPublic

        /// <summary>
        /// This DependencyProperty determines whether layer mapping should happen with or without a token.
        /// In the case that the MapServer layer is not public you want to set this to false to 
        /// force the layers to wait to start loading until a token is generated.
        /// </summary>
        public static readonly DependencyProperty IsMapPublicProperty = DependencyProperty.Register("IsMapPublic", typeof(bool), typeof(ArcGISOnlineMapImagery), new PropertyMetadata(true, new PropertyChangedCallback(IsMapPublicChanged)));

        /// <summary>
        /// This flag determines whether layer mapping should happen with or without a token. In
        /// the case that the MapServer layer is not public you want to set this to false to force
        /// the layers to wait to start loading until a token is generated.
        /// </summary>
        public bool IsMapPublic
        {
            get
            {
                return (bool)this.GetValue(IsMapPublicProperty);
            }
            set
            {
                this.SetValue(IsMapPublicProperty, value);
            }
        }

        private static void IsMapPublicChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ArcGISOnlineMapImagery)d).OnPropertyChanged(IsMapPublicPropertyName, e.OldValue, e.NewValue);
        }

        #endregion //IsMapPublic

        #region Token Settings

        private int _defaultTokenTimeout;
        /// <summary>
        /// Minutes that the newly generated token will expire in.
        /// This will never be smaller than 1.
        /// </summary>
        public int DefaultTokenTimeout
        {
            get
            {
                return _defaultTokenTimeout;
            }
            set
            {
                _defaultTokenTimeout = value;
                // Setting this requests a new token at once, even when UserName or Password is
                // empty.
                this.AcquireNewTokenInternal(true);
            }
        }

        private string _tokenGenerationEndPoint;
        /// <summary>
        /// Gets or sets the base URI of the service that generates user tokens.
        /// </summary>
        public string TokenGenerationEndPoint
        {
            get
            {
                return _tokenGenerationEndPoint;
            }
            set
            {
                _tokenGenerationEndPoint = value;
                this.AcquireNewTokenInternal(true);
            }
        }

        private string _refererUri;
        /// <summary>
        /// Gets or sets the referer sent when a user token is generated.
        /// </summary>
        public string RefererUri
        {
            get
            {
                return _refererUri;
            }
            set
            {
                _refererUri = value;
                this.AcquireNewTokenInternal(true);
            }
        }

        /// <summary>
        /// Requests a new user token.
        /// </summary>
        public void AcquireNewToken()
        {
            this.AcquireNewTokenInternal(true);
        }

        #endregion //Token Settings

        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        private void ExecuteOnDispatcher(Action method)
        {
            this.Dispatcher.BeginInvoke((ThreadStart)(() =>
            {
                method();
            }));
        }

        private void AcquireNewTokenInternal(bool forceTokenRetrieve)
        {
            // With no token and no forced retrieval, no token is requested; only the server
            // configuration is fetched, which succeeds only for public maps.
            if (string.IsNullOrEmpty(this.UserToken) && forceTokenRetrieve == false)
            {
                // configuration is requested without credentials to determine if there is a configuration that we should listen to.
                this.RequestMapServerConfiguration();
                return;
            }

            string currentRequestReference = this.TokenGenerationEndPoint;
            if (string.IsNullOrEmpty(currentRequestReference))
            {
                // An empty token, as opposed to null, marks the failure. The UserToken callback
                // still fires, so the tile source gets the empty token.
                this.UserToken = "";
                return;
            }

            if (currentRequestReference.Substring(currentRequestReference.Length - 1, 1) != "/")
            {
                currentRequestReference = currentRequestReference + @"/";
            }

            if (string.IsNullOrEmpty(this.RefererUri))
            {
                this.UserToken = "";
                return;
            }

            int defaultTokenTimeout = this.DefaultTokenTimeout;
            // The expiration sent is at least one minute, whatever DefaultTokenTimeout holds.
            if (defaultTokenTimeout < 1)
            {
                defaultTokenTimeout = 1;
            }

            currentRequestReference = currentRequestReference + GenerateTokenExtUri;
            // A null user name or password is sent as an empty field rather than the text "null".
            string requestBody = string.Format(GenerateTokenRequestBody, new object[]{Uri.EscapeDataString(this.UserName ?? ""), Uri.EscapeDataString(this.Password ?? ""), Uri.EscapeDataString(this.RefererUri), defaultTokenTimeout });

            // The URI is checked only after the body is built. A malformed end point clears the
            // token instead of letting WebRequest.Create throw.
            if (Uri.IsWellFormedUriString(currentRequestReference, UriKind.Absolute) == false)
            {
                this.UserToken = "";
                return;
            }

            WebRequest client = WebRequest.Create(currentRequestReference);
            client.Method = "POST";
            client.ContentType = "application/x-www-form-urlencoded";
            byte[] body = Encoding.UTF8.GetBytes(requestBody);

            // Both the request and the response are asynchronous, so every callback below runs off
            // the UI thread.
            client.BeginGetRequestStream(ar =>
            {
                try
                {
                    using (System.IO.Stream requestStream = client.EndGetRequestStream(ar))
                    {
                        requestStream.Write(body, 0, body.Length);
                    }
                }
                catch (Exception)
                {
                    // If writing the body fails, the request is dropped silently and UserToken
                    // keeps its previous value.
                    return;
                }

                client.BeginGetResponse(new AsyncCallback(this.GetResponseCompleted<TokenResponseModel>), client);
            }, null);
        }

        private void RequestMapServerConfiguration()
        {
            if (string.IsNullOrEmpty(this.MapServerUri))
            {
                return;
            }

            string currentHostingUrl = this.MapServerUri;
            // Removes one trailing slash, so query parameters follow the path directly, e.g.
            // ".../MapServer?f=json".
            if (currentHostingUrl.Substring(currentHostingUrl.Length - 1, 1) == "/")
            {
                currentHostingUrl = currentHostingUrl.Remove(currentHostingUrl.Length - 1, 1);
            }

            if (this.IsMapPublic == false)
            {
                // A private map cannot be queried without a token. Fetching waits until the
                // UserToken change triggers this method again.
                if (string.IsNullOrEmpty(this.UserToken))
                {
                    return;
                }

                // The token is placed into the query string without escaping.
                currentHostingUrl = string.Format("{0}?f=json&token={1}", currentHostingUrl, this.UserToken);
            }
            else
            {
                currentHostingUrl = string.Format("{0}?f=json", currentHostingUrl);
            }

            if (Uri.IsWellFormedUriString(currentHostingUrl, UriKind.Absolute) == false)
            {
                return;
            }

            WebRequest client = WebRequest.Create(currentHostingUrl);

            client.BeginGetResponse(new AsyncCallback(this.GetResponseCompleted<MapServerResponseModel>), client);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Any change to dependency properties or the tile source has
        /// to go through ExecuteOnDispatcher.
        /// </summary>
        private void GetResponseCompleted<T>(IAsyncResult res) where T : class
        {
            WebRequest client = (WebRequest)(res.AsyncState);

            WebResponse response;
            try
            {
                response = client.EndGetResponse(res);
            }
            catch (Exception)
            {
                // Network and HTTP errors end here silently, so a wrong password simply leaves the
                // token or the levels unchanged.
                return;
            }

            T serviceResponse;
            try
            {
                // open a reader
                using (System.IO.Stream messageStream = response.GetResponseStream())
                {
                    // Deserialize the JSON data into the response model
                    DataContractJsonSerializer deserializer =
                        new DataContractJsonSerializer(typeof(T));

                    serviceResponse = (T)deserializer.ReadObject(messageStream);
                }
            }
            catch (Exception)
            {
                // A body that cannot be read as T is ignored.
                return;
            }
            finally
            {
                response.Close();
            }

            if (serviceResponse == null)
            {
                return;
            }

            // The branch is chosen by the type name of T, so renaming either response model class
            // would silently skip its handling.
            string responseTCsharpName = typeof(T).Name;
            switch (responseTCsharpName)
            {
                #region GenerateToken
                case "TokenResponseModel":
                    TokenResponseModel tok = serviceResponse as TokenResponseModel;
                    if (tok != null)
					{
						// A reply without a token field sets an empty token, which clears any
						// earlier one.
						string token = "";
						if (tok.Token != null)
						{
							token = tok.Token;
						}
						this.ExecuteOnDispatcher(() =>
						{
							this.UserToken = token;
						});
					}
					break;
#endregion GenerateToken
                case "MapServerResponseModel":
                    // get the level of detail
                    MapServerResponseModel config = serviceResponse as MapServerResponseModel;
                    if (config != null && config.TileInfo != null)
                    {
                        // Throws when the reply has tileInfo but no lods array, because
                        // LevelOfDetails is then null.
                        int levels = config.TileInfo.LevelOfDetails.Count;
                        this.ExecuteOnDispatcher(() =>
                        {
                            ((this.TileSource as ArcGISOnlineTileSource)).LevelOfDetail = levels;
                        });
                    }
                    break;
                default:
                    break;
            }

            return;
        }

        private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            var arcGISTileSource = this.TileSource as ArcGISOnlineTileSource;
            switch (propertyName)
            {
                case MapServerUriPropertyName:
                    if (arcGISTileSource != null)
                    {
                        arcGISTileSource.MapServerUri = newValue as string;
                    }

                    this.RequestMapServerConfiguration();
                    break;
                case UserNamePropertyName:
                case PasswordPropertyName:
                    // A token is requested only when both credentials are present. The early
                    // return also skips OnPropertyUpdated for this change.
                    if (String.IsNullOrEmpty(this.UserName) || String.IsNullOrEmpty(this.Password))
                    {
                        return;
                    }

                    this.AcquireNewTokenInternal(true);
                    break;
                case UserTokenPropertyName:
                    // Setting UserToken from the response callback already runs on the dispatcher;
                    // this extra hop also covers direct sets from other code.
                    this.ExecuteOnDispatcher(() =>
                    {
                        arcGISTileSource.UserToken = this.UserToken;
                    });

                    // A new token, even an empty one, triggers a fresh configuration request so
                    // that private maps can load.
                    this.RequestMapServerConfiguration();
                    break;
                case IsMapPublicPropertyName:
                    arcGISTileSource.IsMapPublic = this.IsMapPublic;
                    break;
                default:
                    break;
            }

            // Every property change reaches the base notification except the early return for
            // incomplete credentials.
            this.OnPropertyUpdated(propertyName, oldValue, newValue);
        }

        #endregion //Methods
    }
}
