/*
 * Holds one named entry of the code generation library, with content for several platforms, built
 * either from JSON by FromJson or from files on disk by AddPlatformsFromFile. File loading needs
 * Type set first, because Type decides whether a file is read as data, an event handler or a
 * template. Each path takes the platform from the file name, pulls out marker-delimited sections
 * with regexes and appends the result through AddPlatformContent. Lookups walk the content list in
 * insertion order and test each entry with ItemPlatformMatches, so broad platforms such as All or
 * Web can serve many targets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xaml;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Reflection;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// An item in the code generation library
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class CodeGenerationLibraryItem
	{
		#region Fields

		/// <summary>
		/// Keyed by platform, this holds the last content added for each platform;
		/// AddPlatformContent and FromJson keep it in step with _content.
		/// </summary>
		Dictionary<CodeGenerationLibraryItemPlatform, CodeGenerationLibraryItemContent> 
			_contentByPlatform = new Dictionary<CodeGenerationLibraryItemPlatform, CodeGenerationLibraryItemContent>();

		/// <summary>
		/// All content in insertion order, duplicates included. GetContentForPlatform returns the
		/// first match and ToJson serializes this list, so its order decides which content wins.
		/// </summary>
		List<CodeGenerationLibraryItemContent> _content = new List<CodeGenerationLibraryItemContent>();
		#endregion

		/// <summary>
		/// The name of the item
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The type of item
		/// </summary>
		public CodeGenerationLibraryItemType Type { get; set; }

		/// <summary>
		/// Gets the content for a given platform
		/// </summary>
		/// <param name="platform">The platform string to use</param>
		/// <returns>An item for the given platform or null if none is found</returns>
		public CodeGenerationLibraryItemContent GetContentForPlatformString(string platform)
		{
			// Parsing ignores case, so "react" selects React. A name that is not in
			// CodeGenerationTargetPlatforms makes Enum.Parse throw ArgumentException, and a null
			// platform throws ArgumentNullException.
			CodeGenerationTargetPlatforms targetPlatform = CodeGenerationTargetPlatforms.WPF;
			targetPlatform = (CodeGenerationTargetPlatforms)Enum.Parse(typeof(CodeGenerationTargetPlatforms), platform, true);
			return GetContentForPlatform(targetPlatform);
		}

		/// <summary>
		/// Parses the string the same way as GetContentForPlatformString, then returns the matching
		/// configuration of the matching content rather than the content itself.
		/// </summary>
		public CodeGenerationLibraryItemContentConfiguration GetConfigForPlatformString(string platform)
		{
			CodeGenerationTargetPlatforms targetPlatform = CodeGenerationTargetPlatforms.WPF;
			targetPlatform = (CodeGenerationTargetPlatforms)Enum.Parse(typeof(CodeGenerationTargetPlatforms), platform, true);
			return GetConfigForPlatform(targetPlatform);
		}

		/// <summary>
		/// Gets the content for a given platform
		/// </summary>
		/// <param name="platform">The code generation target platform</param>
		/// <returns>An item for the given platform or null if none is found</returns>
		public CodeGenerationLibraryItemContent GetContentForPlatform(CodeGenerationTargetPlatforms platform)
		{
			// The first match in insertion order wins: if All content was added before React
			// content, a React request returns the All content.
			foreach (var item in _content)
			{
				if (PlatformMatches(item, platform))
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Two-step lookup: first the earliest content matching the target, then the first of its
		/// Configs whose own Platform matches the same target. Returns null when either step finds
		/// nothing or the content has no configs.
		/// </summary>
		public CodeGenerationLibraryItemContentConfiguration GetConfigForPlatform(CodeGenerationTargetPlatforms platform)
		{
			var baseContent = GetContentForPlatform(platform);

			if (baseContent == null)
				return null;

			if (baseContent.Configs != null)
			{
				foreach (var config in baseContent.Configs)
				{
					// A configuration read without a platform key defaults to XPlat and so matches
					// any target here.
					if (ConfigPlatformMatches(config, platform))
						return config;
				}
			}

			return null;
		}

		private bool ConfigPlatformMatches(CodeGenerationLibraryItemContentConfiguration config, CodeGenerationTargetPlatforms platform)
		{
			// Configurations and content go through the same platform rules.
			return ItemPlatformMatches(config.Platform, platform);
		}

		private bool PlatformMatches(CodeGenerationLibraryItemContent content, CodeGenerationTargetPlatforms platform)
		{
			return ItemPlatformMatches(content.Platform, platform);
		}

		/// <summary>
		/// Decides whether content declared for one library platform applies to a requested target.
		/// AllWeb covers Angular, React, WebComponents and Blazor, while Web leaves out Blazor.
		/// DotNet covers WPF, WindowsForms, Blazor and GTK; Desktop and Win both cover WPF,
		/// WindowsForms and GTK. All and XPlat match every target, JQuery and Unknown match none,
		/// and any value not listed falls through to false.
		/// </summary>
		private bool ItemPlatformMatches(CodeGenerationLibraryItemPlatform targetPlatform, CodeGenerationTargetPlatforms platform)
		{
			switch (targetPlatform)
			{
				case CodeGenerationLibraryItemPlatform.All:
					return true;
				case CodeGenerationLibraryItemPlatform.AllWeb:
					return platform == CodeGenerationTargetPlatforms.Angular
						|| platform == CodeGenerationTargetPlatforms.React
						|| platform == CodeGenerationTargetPlatforms.WebComponents
						|| platform == CodeGenerationTargetPlatforms.Blazor;
				case CodeGenerationLibraryItemPlatform.Angular:
					return platform == CodeGenerationTargetPlatforms.Angular;
				case CodeGenerationLibraryItemPlatform.Desktop:
					return platform == CodeGenerationTargetPlatforms.WPF
						|| platform == CodeGenerationTargetPlatforms.WindowsForms
						|| platform == CodeGenerationTargetPlatforms.GTK;
				case CodeGenerationLibraryItemPlatform.DotNet:
					return platform == CodeGenerationTargetPlatforms.WPF
						|| platform == CodeGenerationTargetPlatforms.WindowsForms
						|| platform == CodeGenerationTargetPlatforms.Blazor
						|| platform == CodeGenerationTargetPlatforms.GTK;
				case CodeGenerationLibraryItemPlatform.JQuery:
					return false;
				case CodeGenerationLibraryItemPlatform.React:
					return platform == CodeGenerationTargetPlatforms.React;
				case CodeGenerationLibraryItemPlatform.Unknown:
					return false;
				case CodeGenerationLibraryItemPlatform.Web:
					return platform == CodeGenerationTargetPlatforms.Angular
						|| platform == CodeGenerationTargetPlatforms.React
						|| platform == CodeGenerationTargetPlatforms.WebComponents;
				case CodeGenerationLibraryItemPlatform.WebComponents:
					return platform == CodeGenerationTargetPlatforms.WebComponents;
				case CodeGenerationLibraryItemPlatform.Win:
					return platform == CodeGenerationTargetPlatforms.WPF ||
						platform == CodeGenerationTargetPlatforms.WindowsForms ||
						platform == CodeGenerationTargetPlatforms.GTK;
				case CodeGenerationLibraryItemPlatform.WindowsForms:
					return platform == CodeGenerationTargetPlatforms.WindowsForms;
				case CodeGenerationLibraryItemPlatform.WPF:
					return platform == CodeGenerationTargetPlatforms.WPF;
				case CodeGenerationLibraryItemPlatform.Blazor:
					return platform == CodeGenerationTargetPlatforms.Blazor;
				// Android content is served to the Kotlin target, just as iOS content is served to
				// the Swift target below.
				case CodeGenerationLibraryItemPlatform.Kotlin:
				case CodeGenerationLibraryItemPlatform.Android:
					return platform == CodeGenerationTargetPlatforms.Kotlin;
				case CodeGenerationLibraryItemPlatform.Swift:
				case CodeGenerationLibraryItemPlatform.iOS:
					return platform == CodeGenerationTargetPlatforms.Swift;
				case CodeGenerationLibraryItemPlatform.GTK:
					return platform == CodeGenerationTargetPlatforms.GTK;
				case CodeGenerationLibraryItemPlatform.XPlat:
					return true;
				default:
					{
						return false;
					}
			}
		}

		/// <summary>
		/// Adds content to the list of content available for platforms
		/// </summary>
		/// <param name="platform">The platform being added</param>
		/// <param name="content">The content for the platform</param>
		public void AddPlatformContent(CodeGenerationLibraryItemPlatform platform, CodeGenerationLibraryItemContent content)
		{
			// Null content is ignored, so nothing is registered; the extract methods return null
			// when the file is missing.
			if (content == null)
				return;

			_contentByPlatform[platform] = content;			
			// The platform argument overrides whatever Platform the content already carried, and
			// this is how file-extracted content gets its platform.
			content.Platform = platform;

			// A second content for the same platform is still appended here. GetContentForPlatform
			// then keeps returning the earlier one, while the dictionary holds the later one.
			_content.Add(content);
		}

		/// <summary>
		/// Wraps raw text as non-JSON content; null text gives null.
		/// </summary>
		CodeGenerationLibraryItemContent BasicContent(string content)
		{
			if (content == null)
				return null;

			return new CodeGenerationLibraryItemContent { Content = content };
		}

		/// <summary>
		/// Same as BasicContent, but flags the text as JSON.
		/// </summary>
		CodeGenerationLibraryItemContent JsonContent(string content)
		{
			if (content == null)
				return null;

			return new CodeGenerationLibraryItemContent { Content = content, IsJson = true };
		}

		/// <summary>
		/// Missing keys leave defaults: without "name" Name stays null, and without "content" the
		/// content list stays empty. The name and type entries must be JSON values with a non-null
		/// Value, or the cast or ToString throws.
		/// </summary>
		internal static CodeGenerationLibraryItem FromJson(JsonDictionaryItem item)
		{
			var ret = new CodeGenerationLibraryItem();
			if (item is JsonDictionaryObject)
			{
				var obj = (JsonDictionaryObject)item;
				if (obj.ContainsKey("name"))
				{
					ret.Name = ((JsonDictionaryValue)obj["name"]).Value.ToString();
				}
				if (obj.ContainsKey("type"))
				{
					var strType = ((JsonDictionaryValue)obj["type"]).Value.ToString();
					var type = CodeGenerationLibraryItemType.Unknown; 
					// On failure Enum.TryParse sets the out value to the enum's zero value, so an
					// unrecognised type string yields that value.
					Enum.TryParse(strType, true, out type);
					ret.Type = type;
				}
				if (obj.ContainsKey("content"))
				{
					var content = obj["content"];
					if (content is JsonDictionaryArray)
					{
						var contentArr = (JsonDictionaryArray)content;
						// A null or empty items array adds nothing. Each element goes through
						// CodeGenerationLibraryItemContent.FromJson, which keeps the platform
						// stored in the JSON.
						if (contentArr.Items != null && contentArr.Items.Length > 0)
						{
							for (int i = 0; i < contentArr.Items.Length; i++)
							{
								var dictContent = CodeGenerationLibraryItemContent.FromJson(contentArr.Items[i]);
								ret._content.Add(dictContent);
								// A later content for the same platform replaces the earlier entry,
								// as in AddPlatformContent.
								ret._contentByPlatform[dictContent.Platform] = dictContent;
							}
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// The content array is stored on the object before its Items are filled; because it is the
		/// same instance, the later assignment shows up in the result. Type is written by enum
		/// name, which FromJson parses back ignoring case.
		/// </summary>
		internal JsonDictionaryItem ToJson()
		{
			var ret = new JsonDictionaryObject();

			ret["name"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.Name };

			JsonDictionaryArray contentArray = new JsonDictionaryArray();
			ret["content"] = contentArray;

			ret["type"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.Type.ToString() };

			List<JsonDictionaryItem> contentItems = new List<JsonDictionaryItem>();
			foreach (var content in _content)
			{
				JsonDictionaryItem contentItem = content.ToJson();
				contentItems.Add(contentItem);
			}

			contentArray.Items = contentItems.ToArray();

			return ret;
		}

		/// <summary>
		/// Adds the platforms from a given file to the object (based on a template in the path with a different extension)		
		/// </summary>
		/// <param name="fullName">The full path to the file to add</param>
		public void AddPlatformsFromFile(string fullName)
		{
			// Type must be set before this call, since it alone chooses how the file is read;
			// Unknown or any unlisted type adds nothing.
			switch (this.Type)
			{
				case CodeGenerationLibraryItemType.Data:
					AddPlatformsFromFileForData(fullName);
					break;
				case CodeGenerationLibraryItemType.EventHandler:
					AddPlatformsFromFileForEventHandler(fullName);
					break;
				case CodeGenerationLibraryItemType.Template:
					AddPlatformsFromFileForTemplate(fullName);
					break;
				case CodeGenerationLibraryItemType.Unknown:
				default:
					break;
			}
		}

		void AddPlatformsFromFileForEventHandler(string fullName)
		{
			// The platform comes from the file name, so React.tsx gives React. A name that matches
			// no platform gives Unknown, which ItemPlatformMatches never matches.
			var platform = GetPlatformFromFile(fullName);
			var content = ExtractEventHandlerContent(fullName);
			AddPlatformContent(platform, content);
		}

		void AddPlatformsFromFileForTemplate(string fullName)
		{
			var platform = GetPlatformFromFile(fullName);
			var content = ExtractTemplateContent(fullName);
			AddPlatformContent(platform, content);
		}

		void AddPlatformsFromFileForData(string fullName)
		{
			// Companion configuration files such as React-config.json, in any letter case, are
			// read by LoadConfig for their data file and are not added as content themselves.
			if (fullName != null && fullName.ToLower().EndsWith("-config.json"))
				return;

			var platform = GetPlatformFromFile(fullName);
			var content = ExtractDataContent(fullName);
			AddPlatformContent(platform, content);
		}

		CodeGenerationLibraryItemContent ExtractTemplateContent(string fullName)
		{
			// A missing file yields null, which AddPlatformContent ignores.
			if (File.Exists(fullName))
			{
				var text = File.ReadAllText(fullName);
				var textToExport = text;

				// Matches a block opened by "<!-- begin template -->" or "// begin template" and
				// closed by the matching end marker. Group 4 captures the lazily matched text
				// between them, so the first end marker closes the block. For "// begin
				// template\nX\n// end template", group 4 is "\nX\n".
				Regex r = new Regex(@"(?:(<!--)|(\/\/))\s*begin template(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end template(?:(\s*-->)?)");
				var tm = r.Match(text);

				// JS
				if (fullName.EndsWith(".js"))
				{
					// JavaScript templates keep only the template block, or the whole file when
					// there is none, and return before the imports, content and style sections
					// below are extracted.
					if (!tm.Success)
					{
						textToExport = text;
					}
					else
					{
						textToExport = tm.Groups[4].Value;
					}

					var jsRet = BasicContent(textToExport);
					jsRet.IsJSContent = true;
					return jsRet;
				}

				// The remaining sections use the same marker form with their own keywords; a
				// section that is missing stays null.
				Regex ir = new Regex(@"(?:(<!--)|(\/\/))\s*begin imports(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end imports(?:(\s*-->)?)");
				var im = ir.Match(text);

				Regex cr = new Regex(@"(?:(<!--)|(\/\/))\s*begin content(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end content(?:(\s*-->)?)");
				var cm = cr.Match(text);

				Regex sr = new Regex(@"(?:(<!--)|(\/\/))\s*begin styles(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end styles(?:(\s*-->)?)");
				var sm = sr.Match(text);

				Regex smr = new Regex(@"(?:(<!--)|(\/\/))\s*begin supportingMethods(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end supportingMethods(?:(\s*-->)?)");
				var smm = smr.Match(text);

				Regex str = new Regex(@"(?:(<!--)|(\/\/))\s*begin supportingTypes(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end supportingTypes(?:(\s*-->)?)");
				var stm = str.Match(text);

				string importText = null;
				string bodyText = null;
				string styleText = null;
				string supportingMethodsText = null;
				string supportingTypesText = null;
				// Without a template block, the whole file becomes the template.
				if (!tm.Success)
				{
					textToExport = text;
				}
				else
				{
					textToExport = tm.Groups[4].Value;
				}
				if (im.Success)
				{
					importText = im.Groups[4].Value;
				}
				if (cm.Success)
				{
					bodyText = cm.Groups[4].Value;
				}
				if (sm.Success)
				{
					styleText = sm.Groups[4].Value;
				}
				if (smm.Success)
				{
					supportingMethodsText = smm.Groups[4].Value;
				}
				if (stm.Success)
				{
					supportingTypesText = stm.Groups[4].Value;
				}
				// All six keys are always written, with null values for missing sections, and the
				// object is stored as a JSON string with IsJson set. Platform is assigned later by
				// AddPlatformContent.
				var ret = new CodeGenerationLibraryItemContent { IsJson = true };
				var content = new JsonDictionaryObject();
				content["imports"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = importText };
				content["template"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = textToExport };
				content["content"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = bodyText };
				content["supportingMethods"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = supportingMethodsText };
				content["supportingTypes"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = supportingTypesText };
				content["styles"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = styleText };

				ret.Content = content.ToJson();
				return ret;
			}

			return null;
		}

		/// <summary>
		/// Chooses the content of a data file by extension and markers, in this order: .json files,
		/// then async data blocks, then plain data blocks or the whole text.
		/// </summary>
		CodeGenerationLibraryItemContent ExtractDataContent(string fullName)
		{
			if (File.Exists(fullName))
			{
				var text = File.ReadAllText(fullName);
				// The comparison is exact, so only a lower-case .json extension takes this path.
				// The parsed document is reduced by GetDataContentFromJson, and a companion config
				// is attached.
				if (Path.GetExtension(fullName) == ".json")
				{
					var jsonParser = new JsonDictionaryParser();
					var obj = jsonParser.Parse(text);

					var ret = GetDataContentFromJson(obj);
					LoadConfig(fullName, ret);

					return ret;
				}


				// Unlike the template regexes, this one has no capture group, so m.Value keeps the
				// begin and end marker comments. For "<!-- begin async data -->X<!-- end async
				// data -->", the content is that whole string.
				Regex r = new Regex(@"(?:(<!--)|(\/\/))\s*begin async data(?:(\s*-->)?)" +
							             @"[\w\W\r\n]*?" +
							             @"(?:(<!--)|(\/\/))\s*end async data(?:(\s*-->)?)");
				var m = r.Match(text);
				// Async blocks are checked before plain data blocks. JavaScript async data gets no
				// companion config, while other files load one.
				if (m.Success && fullName.EndsWith(".js"))
				{
					var frag = text;
					if (m.Success)
					{
						frag = m.Value;
					}

					var ret = BasicContent(frag);
					ret.IsJSContent = true;
					ret.IsAsync = true;
					return ret;
				}
				else if (m.Success)
				{
					var ret = BasicContent(m.Value);
					LoadConfig(fullName, ret);
					ret.IsAsync = true;
					return ret;
				}

				// Plain data block, with the same marker form and the same whole-match result as
				// the async one.
				Regex sr = new Regex(@"(?:(<!--)|(\/\/))\s*begin data(?:(\s*-->)?)" +
							             @"[\w\W\r\n]*?" +
							             @"(?:(<!--)|(\/\/))\s*end data(?:(\s*-->)?)");
				m = sr.Match(text);

				// JavaScript data uses the data block when present, otherwise the whole file, and
				// loads no config. Other files pick their text the same way but also load a
				// config.
				if (fullName.EndsWith(".js"))
				{
					var frag = text;
					if (m.Success)
					{
						frag = m.Value;
					}

					var ret = BasicContent(frag);
					ret.IsJSContent = true;
					return ret;
				}
				else if (m.Success == false)
				{
					var ret = BasicContent(text);
					LoadConfig(fullName, ret);
					return ret;
				}
				else
				{
					var ret = BasicContent(m.Value);
					LoadConfig(fullName, ret);
					return ret;
				}
			}

			return null;
		}

		/// <summary>
		/// Looks for a companion file beside the data file: Grid/React.json leads to
		/// Grid/React-CONFIG.json. A non-empty array gives one configuration per element and an
		/// object gives a single configuration; a missing file or an empty array leaves Configs
		/// untouched.
		/// </summary>
		private void LoadConfig(string fullName, CodeGenerationLibraryItemContent ret)
		{
			var configName = Path.Combine(Path.GetDirectoryName(fullName), Path.GetFileNameWithoutExtension(fullName));
			
			if (File.Exists(configName + "-CONFIG.json"))
			{
				var text = File.ReadAllText(configName + "-CONFIG.json");
				JsonDictionaryParser parser = new JsonDictionaryParser();
				var article = parser.Parse(text);

				if (article is JsonDictionaryArray)
				{
					var articles = (JsonDictionaryArray)article;
					if (articles.Items != null && articles.Items.Length > 0)
					{
						var configs = new CodeGenerationLibraryItemContentConfiguration[articles.Items.Length];
						for (int i = 0; i < articles.Items.Length; i++)
						{
							// An element that is not a JSON object produces a null entry, since
							// the configuration's FromJson returns null for it.
							var config = CodeGenerationLibraryItemContentConfiguration.FromJson(articles.Items[i]);
							configs[i] = config;
						}

						ret.Configs = configs;
						return;
					}
				}
				else
				{
					var configItem = CodeGenerationLibraryItemContentConfiguration.FromJson(article);

					ret.Configs = new CodeGenerationLibraryItemContentConfiguration[] { configItem };
				}
			}
		}

		/// <summary>
		/// Arrays are kept whole. An object with a "data" member is reduced to that member alone,
		/// so {"data":[1,2],"x":1} keeps just the array; any other object is kept whole, and any
		/// other root yields null.
		/// </summary>
		private CodeGenerationLibraryItemContent GetDataContentFromJson(JsonDictionaryItem obj)
		{
			if (obj is JsonDictionaryArray)
				return JsonContent(obj.ToJson());
			else if (obj is JsonDictionaryObject)
			{
				var jsonObj = (JsonDictionaryObject)obj;
				if (jsonObj.ContainsKey("data"))
				{
					return JsonContent(jsonObj["data"].ToJson());
				}

				return JsonContent(jsonObj.ToJson());
			}

			return null;
		}

		/// <summary>
		/// Event handler files yield JSON with imports, handler and optional styles keys; a missing
		/// file yields null.
		/// </summary>
		CodeGenerationLibraryItemContent ExtractEventHandlerContent(string fullName)
		{
			if (File.Exists(fullName))
			{
				var text = File.ReadAllText(fullName);

				// IsJSContent is set only for .js and IsJSX only for .tsx, both by case-sensitive
				// suffix.
				bool isJS = false;
				if (fullName.EndsWith(".js"))
					isJS = true;

				bool isJSX = false;
				if (fullName.EndsWith(".tsx"))
					isJSX = true;

				Regex ir = new Regex(@"(?:(<!--)|(\/\/))\s*begin imports(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end imports(?:(\s*-->)?)");
				var im = ir.Match(text);

				Regex cr = new Regex(@"(?:(<!--)|(\/\/))\s*begin eventHandler(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end eventHandler(?:(\s*-->)?)");
				var cm = cr.Match(text);

				Regex sr = new Regex(@"(?:(<!--)|(\/\/))\s*begin styles(?:(\s*-->)?)" +
							@"([\w\W\r\n]*?)" +
							@"(?:(<!--)|(\/\/))\s*end styles(?:(\s*-->)?)");
				var sm = sr.Match(text);

				// The handler falls back to the whole file text when no eventHandler block exists.
				string textToExport = text;
				string importText = null;
				string bodyText = null;
				string styleText = null;
				if (!cm.Success)
				{
					textToExport = text;
				}
				else
				{
					textToExport = cm.Groups[4].Value;
				}
				if (im.Success)
				{
					importText = im.Groups[4].Value;
				}
				if (sm.Success)
				{
					styleText = sm.Groups[4].Value;
				}
				var ret = new CodeGenerationLibraryItemContent { IsJson = true, IsJSContent = isJS, IsJSX = isJSX };
				var content = new JsonDictionaryObject();
				content["imports"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = importText };
				content["handler"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = textToExport };
				// Unlike templates, the styles key is written only when a styles block exists;
				// imports is always written, possibly as null.
				if (styleText != null)
				{
					content["styles"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = styleText };
				}

				ret.Content = content.ToJson();
				return ret;
			}

			return null;
		}

		/// <summary>
		/// Maps lower-cased enum names to their values. GetPlatformFromFile builds it on first use
		/// and caches it per item.
		/// </summary>
		Dictionary<string, CodeGenerationLibraryItemPlatform> _platformMap;

		/// <summary>
		/// Gets the <see cref="CodeGenerationLibraryItemPlatform"/> that is represented by a given filename
		/// </summary>
		/// <param name="fullName">The full path to the file to inspect</param>
		/// <returns>A platform value</returns>
		CodeGenerationLibraryItemPlatform GetPlatformFromFile(string fullName)
		{
			if (_platformMap == null)
			{
				_platformMap = new Dictionary<string, CodeGenerationLibraryItemPlatform>();

				// by default lets get all fields on the enum
				foreach (var field in typeof(CodeGenerationLibraryItemPlatform).GetFields())
				{
					// IsSpecialName filters out the enum's hidden value__ instance field, leaving
					// only the named constants.
					if (field.IsPublic && field.IsSpecialName == false)
					{
						_platformMap[field.Name.ToLower()] = (CodeGenerationLibraryItemPlatform)field.GetValue(null);
					}
				}
			}

			// The file must exist, and its name without extension is compared ignoring case, so
			// Grid/wpf.xaml yields WPF. Any other name, or a missing file, yields Unknown.
			if (File.Exists(fullName))
			{
				var fileWithoutExt = Path.GetFileNameWithoutExtension(fullName);
				
				// see if we are in the map
				if (_platformMap.ContainsKey(fileWithoutExt.ToLower()))
				{
					return _platformMap[fileWithoutExt.ToLower()];
				}				
			}

			return CodeGenerationLibraryItemPlatform.Unknown;
		}
	}
}
