/*
 * Holds the settings of an ArcGISOnlineMapImagery description in eight plain fields. Each property
 * setter stores the new value and then reports the change by calling MarkDirty with the C#
 * property name. The ClientName attribute supplies a camel-case name beside it. Type overrides the
 * base and returns "ArcGISOnlineMapImagery", the same key its metadata class registers under.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
/// <exclude />
[DontHide()]
[DontObfuscate()]
public class ArcGISOnlineMapImageryDescription: GeographicMapImageryDescription
{
/// <summary>
/// Backing fields start as null, false and 0. The setters accept any value, including null strings
/// and negative numbers, without checks.
/// </summary>
private string _mapServerUri;
private string _userName;
private string _password;
private string _userToken;
private bool _isMapPublic;
private int _defaultTokenTimeout;
private string _tokenGenerationEndPoint;
private string _refererUri;
	/// <exclude />
	public override string Type
	{
		get
		{
			return "ArcGISOnlineMapImagery";
		}
	}
	/// <exclude />
	public ArcGISOnlineMapImageryDescription()
	{
	}
	/// <exclude />
	[ClientName("mapServerUri")]
	public string MapServerUri
	{
		get
		{
			return this._mapServerUri;
		}
		set
		{
			this._mapServerUri = value;
			// MarkDirty runs after the store on every set, even when the value is unchanged. It
			// receives "MapServerUri" rather than the client name "mapServerUri", and every other
			// setter here follows the same order.
			this.MarkDirty("MapServerUri");
		}
	}
	/// <exclude />
	[ClientName("userName")]
	public string UserName
	{
		get
		{
			return this._userName;
		}
		set
		{
			this._userName = value;
			this.MarkDirty("UserName");
		}
	}
	/// <exclude />
	[ClientName("password")]
	public string Password
	{
		get
		{
			return this._password;
		}
		set
		{
			this._password = value;
			this.MarkDirty("Password");
		}
	}
	/// <exclude />
	[ClientName("userToken")]
	public string UserToken
	{
		get
		{
			return this._userToken;
		}
		set
		{
			this._userToken = value;
			this.MarkDirty("UserToken");
		}
	}
	/// <exclude />
	[ClientName("isMapPublic")]
	public bool IsMapPublic
	{
		get
		{
			return this._isMapPublic;
		}
		set
		{
			this._isMapPublic = value;
			this.MarkDirty("IsMapPublic");
		}
	}
	/// <exclude />
	[ClientName("defaultTokenTimeout")]
	public int DefaultTokenTimeout
	{
		get
		{
			return this._defaultTokenTimeout;
		}
		set
		{
			this._defaultTokenTimeout = value;
			this.MarkDirty("DefaultTokenTimeout");
		}
	}
	/// <exclude />
	[ClientName("tokenGenerationEndPoint")]
	public string TokenGenerationEndPoint
	{
		get
		{
			return this._tokenGenerationEndPoint;
		}
		set
		{
			this._tokenGenerationEndPoint = value;
			this.MarkDirty("TokenGenerationEndPoint");
		}
	}
	/// <exclude />
	[ClientName("refererUri")]
	public string RefererUri
	{
		get
		{
			return this._refererUri;
		}
		set
		{
			this._refererUri = value;
			this.MarkDirty("RefererUri");
		}
	}
}
}
