/*
 * Describes where a piece of content goes for a platform, read from and written to a small JSON
 * object with platform and location keys. Missing keys fall back to XPlat, which
 * ItemPlatformMatches accepts for every target, and to the Code location.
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
	public class CodeGenerationLibraryItemContentConfiguration
	{
		/// <summary>
		/// The platform of the content item
		/// </summary>
		public CodeGenerationLibraryItemPlatform Platform { get; set; }

		/// <summary>
		/// The location the item should be placed in the code
		/// </summary>
		public CodeGenerationLibraryItemContentLocation Location { get; set; }

		/// <summary>
		/// Returns null for anything that is not a JSON object, so callers that build arrays from
		/// it can end up with null entries.
		/// </summary>
		internal static CodeGenerationLibraryItemContentConfiguration FromJson(JsonDictionaryItem item)
		{
			var obj = item as JsonDictionaryObject;
			if (obj == null)
				return null;

			var ret = new CodeGenerationLibraryItemContentConfiguration();
			ret.Platform = CodeGenerationLibraryItemPlatform.XPlat;
			if (obj.ContainsKey("platform"))
			{
				var plat = (JsonDictionaryValue)obj["platform"];
				ret.Platform = CodeGenerationLibraryItemContent.ParsePlatform(plat);
			}

			ret.Location = CodeGenerationLibraryItemContentLocation.Code;
			if (obj.ContainsKey("location"))
			{
				var plat = (JsonDictionaryValue)obj["location"];
				ret.Location = ParseLocation(plat);
			}

			return ret;
		}

		/// <summary>
		/// Follows the same rules as ParsePlatform: case is ignored, numeric strings are accepted,
		/// and a null or unknown name gives Code.
		/// </summary>
		internal static CodeGenerationLibraryItemContentLocation ParseLocation(JsonDictionaryValue plat)
		{
			string platAsString = (string)plat.Value;
			var ret = CodeGenerationLibraryItemContentLocation.Code;
			if (Enum.TryParse(platAsString, true, out ret))
			{
				return ret;
			}

			return CodeGenerationLibraryItemContentLocation.Code;
		}

		/// <summary>
		/// Both values are written by enum name, so FromJson reads them back unchanged.
		/// </summary>
		internal JsonDictionaryItem ToJson()
		{
			var ret = new JsonDictionaryObject();
			ret["platform"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.Platform.ToString() };
			ret["location"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.Location.ToString() };
			return ret;
		}
	}
}
