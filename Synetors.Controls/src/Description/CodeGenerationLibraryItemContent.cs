/*
 * Holds one platform's piece of a library item: its text, flags that say how the text is to be
 * treated, and optional placement configurations. FromJson and ToJson convert it to and from a
 * JSON dictionary using the keys platform, content, isJson, isJSContent, isAsync and configs.
 * ParsePlatform is shared with the configuration class, so both read platform names the same way.
 */
using System;
using System.Xaml;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Details for an item of content added to the code generation library
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class CodeGenerationLibraryItemContent
	{
		/// <summary>
		/// The platform of the content item
		/// </summary>
		public CodeGenerationLibraryItemPlatform Platform { get; set; }

		/// <summary>
		/// The content for the platform
		/// </summary>
		public string Content { get; set; }

		/// <summary>
		/// Indicates whether the content is in a JSON format
		/// </summary>
		public bool IsJson { get; set; }

		public bool IsAsync { get; set; }

		public bool IsJSContent { get; set; }

		public bool IsJSX { get; set; }

		/// <summary>
		/// The additional configuration items for how the content should be loaded.
		/// </summary>
		public CodeGenerationLibraryItemContentConfiguration[] Configs { get; set; }

		/// <summary>
		/// Absent keys leave defaults; a missing platform leaves Platform at the enum's zero value.
		/// Present values must be of the expected kind, a string for content and booleans for the
		/// flags, or the casts throw.
		/// </summary>
		internal static CodeGenerationLibraryItemContent FromJson(JsonDictionaryItem item)
		{
			var ret = new CodeGenerationLibraryItemContent();
			if (item is JsonDictionaryObject)
			{
				var obj = (JsonDictionaryObject)item;
				if (obj.ContainsKey("platform"))
				{
					var plat = (JsonDictionaryValue)obj["platform"];
					ret.Platform = ParsePlatform(plat);
				}
				if (obj.ContainsKey("content"))
				{
					var content = (JsonDictionaryValue)obj["content"];
					ret.Content = (string)content.Value;
				}
				if (obj.ContainsKey("isJson"))
				{
					var content = (JsonDictionaryValue)obj["isJson"];
					ret.IsJson = (bool)content.Value;
				}
				if (obj.ContainsKey("isJSContent"))
				{
					var content = (JsonDictionaryValue)obj["isJSContent"];
					ret.IsJSContent = (bool)content.Value;
				}
				if (obj.ContainsKey("isAsync"))
				{
					var content = (JsonDictionaryValue)obj["isAsync"];
					ret.IsAsync = (bool)content.Value;
				}
				if (obj.ContainsKey("configs"))
				{
					var configs = (JsonDictionaryArray)obj["configs"];
					// An empty configs array leaves Configs null, and null elements leave null
					// slots at the same index.
					if (configs != null && configs.Items != null && configs.Items.Length > 0)
					{
						var configObjs = new CodeGenerationLibraryItemContentConfiguration[configs.Items.Length];
						for (int i = 0; i < configs.Items.Length; i++)
						{
							var configItem = configs.Items[i];
							if (configItem != null)
							{
								var configObj = CodeGenerationLibraryItemContentConfiguration.FromJson(configItem);

								configObjs[i] = configObj;
							}
						}

						ret.Configs = configObjs;
					}
				}
			}

			return ret;
		}

		internal JsonDictionaryItem ToJson()
		{
			var ret = new JsonDictionaryObject();
			ret["platform"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.Platform.ToString() };
			ret["content"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.Content };
			ret["isJson"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.BooleanValue, Value = this.IsJson };
			ret["isJSContent"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.BooleanValue, Value = this.IsJSContent };
			ret["isAsync"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.BooleanValue, Value = this.IsAsync };
			// The configs key is omitted when there are none, so FromJson leaves Configs null when
			// reading it back.
			if (this.Configs != null && this.Configs.Length > 0)
			{
				ret["configs"] = new JsonDictionaryArray();
				var items = new JsonDictionaryItem[this.Configs.Length];
				for (int i = 0; i < this.Configs.Length; i++)
				{
					var configJson = this.Configs[i].ToJson();
					items[i] = configJson;
				}

				((JsonDictionaryArray)ret["configs"]).Items = items;
			}

			return ret;
		}

		/// <summary>
		/// Matching ignores case and, as with any Enum.TryParse, also accepts numeric strings; a
		/// null or unrecognised name gives Unknown. A Value that is not a string makes the cast
		/// throw.
		/// </summary>
		internal static CodeGenerationLibraryItemPlatform ParsePlatform(JsonDictionaryValue plat)
		{
			string platAsString = (string)plat.Value;
			var ret = CodeGenerationLibraryItemPlatform.Unknown;
			if (Enum.TryParse(platAsString, true, out ret))
			{
				return ret;
			}

			return CodeGenerationLibraryItemPlatform.Unknown;
		}
	}
}
