/*
 * Holds the settable state of a Bing Maps imagery description, extending
 * GeographicMapImageryDescription. Type is overridden to "BingMapsMapImagery", the name under
 * which BingMapsMapImageryDescriptionMetadata registers both the factory for this class and its
 * property table. Each setter stores the value and calls MarkDirty with the property name, the
 * same key the metadata table uses.
 */
using System;

using Synetors.Collections;

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	[DontHide]
	[DontObfuscate]
	public class BingMapsMapImageryDescription : GeographicMapImageryDescription
	{
		public override string Type { get { return "BingMapsMapImagery"; } }
        
        /// <summary>
        /// Tile path, sub-domains and REST URI each have a separate Actual property. The two
        /// properties of a pair are set independently, and nothing here derives one from the other.
        /// </summary>
        bool _isInitialized = false;
        bool _isDeferredLoad = false;
        string _tilePath = null;
        string _actualTilePath = null;
        string[] _subDomains = null;
        string[] _actualSubDomains = null;
        string _bingImageryRestUri = null;
        string _actualBingImageryRestUri = null;
        string _cultureName = null;
        string _apiKey = null;
        string _imageryStyle = null;
        
		[ClientName("isInitialized")]
		public bool IsInitialized 
		{
			get { return _isInitialized; }
			set 
			{
				_isInitialized = value;
				MarkDirty("IsInitialized");
			}
		}
        
		[ClientName("isDeferredLoad")]
		public bool IsDeferredLoad 
		{
			get { return _isDeferredLoad; }
			set 
			{
				_isDeferredLoad = value;
				MarkDirty("IsDeferredLoad");
			}
		}
        
		[ClientName("tilePath")]
		public string TilePath 
		{
			get { return _tilePath; }
			set 
			{
				_tilePath = value;
				MarkDirty("TilePath");
			}
		}
        
		[ClientName("actualTilePath")]
		public string ActualTilePath 
		{
			get { return _actualTilePath; }
			set 
			{
				_actualTilePath = value;
				MarkDirty("ActualTilePath");
			}
		}
        
		/// <summary>
		/// Declared as a string array, while the metadata table types both sub-domain properties as
		/// a Collection of String; the array reference is stored as given.
		/// </summary>
		[ClientName("subDomains")]
		public string[] SubDomains 
		{
			get { return _subDomains; }
			set 
			{
				_subDomains = value;
				MarkDirty("SubDomains");
			}
		}
        
		[ClientName("actualSubDomains")]
		public string[] ActualSubDomains 
		{
			get { return _actualSubDomains; }
			set 
			{
				_actualSubDomains = value;
				MarkDirty("ActualSubDomains");
			}
		}
        
		[ClientName("bingImageryRestUri")]
		public string BingImageryRestUri 
		{
			get { return _bingImageryRestUri; }
			set 
			{
				_bingImageryRestUri = value;
				MarkDirty("BingImageryRestUri");
			}
		}
        
		[ClientName("actualBingImageryRestUri")]
		public string ActualBingImageryRestUri 
		{
			get { return _actualBingImageryRestUri; }
			set 
			{
				_actualBingImageryRestUri = value;
				MarkDirty("ActualBingImageryRestUri");
			}
		}
        
		[ClientName("cultureName")]
		public string CultureName 
		{
			get { return _cultureName; }
			set 
			{
				_cultureName = value;
				MarkDirty("CultureName");
			}
		}
        
		[ClientName("apiKey")]
		public string ApiKey 
		{
			get { return _apiKey; }
			set 
			{
				_apiKey = value;
				MarkDirty("ApiKey");
			}
		}
        
		/// <summary>
		/// Any string is accepted here, while the metadata table lists the allowed names, from
		/// Aerial to CanvasGray.
		/// </summary>
		[ClientName("imageryStyle")]
		public string ImageryStyle 
		{
			get { return _imageryStyle; }
			set 
			{
				_imageryStyle = value;
				MarkDirty("ImageryStyle");
			}
		}

	}
}
