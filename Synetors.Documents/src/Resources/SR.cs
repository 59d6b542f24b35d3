using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

/// <summary>
/// Resolves the assembly's localized strings: first from resources registered through
/// TextDocument.RegisterResources (latest first), then from the embedded Synetors.Documents.strings.
/// A missing string yields an empty string.
/// </summary>
internal sealed class SR
{
	private static readonly List<KeyValuePair<string, ResourceManager>> _registered = new List<KeyValuePair<string, ResourceManager>>();
	private static ResourceManager _resources;

	private static ResourceManager Resources
	{
		get
		{
			if (null == _resources)
				_resources = new ResourceManager(AssemblyRef.BaseResourceName, typeof(SR).Assembly);

			return _resources;
		}
	}

	public static void AddResource(string name, Assembly assembly)
	{
		lock (_registered)
			_registered.Insert(0, new KeyValuePair<string, ResourceManager>(name, new ResourceManager(name, assembly)));
	}

	public static void RemoveResource(string name)
	{
		lock (_registered)
			_registered.RemoveAll(pair => pair.Key == name);
	}

	public static string GetString(string name)
	{
		return GetString(name, null);
	}

	public static string GetString(string name, params object[] args)
	{
		string res = null;

		lock (_registered)
		{
			foreach (KeyValuePair<string, ResourceManager> pair in _registered)
			{
				res = pair.Value.GetString(name, CultureInfo.CurrentUICulture);
				if (null != res)
					break;
			}
		}

		if (null == res)
			res = Resources.GetString(name, CultureInfo.CurrentUICulture) ?? string.Empty;

		// A malformed format string or an argument mismatch leaves the text unformatted.
		if (args != null && args.Length > 0 && res.Length > 2)
		{
			try
			{
				res = string.Format(null, res, args);
			}
			catch (FormatException)
			{
			}
		}

		return res;
	}
}
