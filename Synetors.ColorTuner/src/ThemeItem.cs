/*
 * Models a saved, color-washed theme and stores a list of such themes as XML in a per-version file
 * under the common application data folder. A ThemeItem points at a theme directory and reads up
 * to five distinct SolidColorBrush colors from its XAML files. Each color is passed through a
 * ThemeResourceWasher set to the item's wash color and mode. Setting WashColor or WashMode
 * resolves the colors again, except between BeginInit and EndInit, which loaders and Clone use so
 * the colors resolve once after all fields are set. The static methods load the file after
 * checking it against an embedded XSD, replace or remove an item by Id, and rewrite the whole
 * file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;
using Synetors.Windows.Themes;

namespace Synetors.ColorTuner
{
	/// <summary>
	/// Implements IDataErrorInfo for the Name property only, and ISupportInitialize to batch
	/// property sets so that color resolution runs once, at EndInit.
	/// </summary>
	public class ThemeItem : INotifyPropertyChanged, ICloneable, IDataErrorInfo, ISupportInitialize
	{
        /// <summary>
        /// These element-name constants also serve as property names: Name, WashColor and WashMode
        /// raise PropertyChanged with them, and the indexer switches on NameElementName.
        /// </summary>
        private const string ThemePersistenceElementName = "ThemePersistence";
        private const string SchemaVersionAttributeName = "SchemaVersion";
        private const string ThemeItemsElementName = "ThemeItems";
        private const string ThemeItemElementName = "ThemeItem";
        private const string IdElementName = "Id";
        private const string NameElementName = "Name";
        private const string ThemeElementName = "Theme";
        private const string WashColorElementName = "WashColor";
        private const string WashModeElementName = "WashMode";
        private const string ProjectTypeElementName = "ProjectType";
		private readonly ThemeResourceWasher _washer;
        /// <summary>
        /// Every element written to or read from the saved-themes file is in this namespace;
        /// ResolveSavedThemes does not find elements in any other namespace.
        /// </summary>
        private static readonly XNamespace Xmlns = "http://schemas.vendor.example/tools/colortuner";
        private const decimal CurrentSchemaVersion = 1.0M;
        private string _name;
        /// <summary>
        /// Searched in this order inside the theme directory, before falling back to every .xaml
        /// file in it.
        /// </summary>
        private readonly string[] _colorsXamlFiles = new string[] { "Colors.xaml", "Theme.Colors.xaml" };
        private ReadOnlyObservableCollection<Color> _readOnlyColors;
        private ObservableCollection<Color> _colors;
        private Color _washColor;
        private WashMode _washMode;
        private bool _isValid;
        /// <summary>
        /// The pattern is lowercased before compilation, so IsValidFolderName lowercases its input
        /// to match the lowercased reserved names in the lookahead; the character class rejects
        /// control characters and the listed punctuation.
        /// </summary>
        private readonly Regex _nameValidationRegex = new Regex(@"^(?!^(PRN|AUX|CLOCK\$|NUL|CON|COM\d|LPT\d|\..*)(\..+)?$)[^\x00-\x1f\\?*:\"";|/]+$".ToLowerInvariant());
        /// <summary>
        /// Built from the platform's invalid file-name characters and matched against the string in
        /// its original case, as a second test.
        /// </summary>
        private readonly Regex _invalidFileNameCharsRegex = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]");
        /// <summary>
        /// Static and shared by every call: ValidateXDocument sets it to true before parsing, and
        /// the validation handler clears it on any error or warning.
        /// </summary>
        private static bool _isSchemaValid;
        /// <summary>
        /// While true, ResolveThemeColors returns at once, so each property set made by loaders and
        /// Clone does not rescan the theme directory.
        /// </summary>
        private bool _isInitializing = false;
        public ThemeItem()
        {
            // Each instance gets a fresh Id; loaders overwrite it from the file, and SaveThemeItem
            // and RemoveThemeItem match stored items by it.
            this.Id = Guid.NewGuid();
            // Transparent is the unwashed default; ThemeItemControl hides base colors for a
            // read-only item that still has this color.
            this._washColor = System.Windows.Media.Colors.Transparent;
			this._washer = new ThemeResourceWasher();

        }

		public string Name
		{
			get { return this._name; }
			set
			{
				// The equality check runs before trimming, so assigning a padded copy of the
				// current name still raises PropertyChanged.
				if (_name != value)
				{
					if (value != null)
					{
						_name = value.Trim();
					}
					else
					{
						_name = null;
					}

					this.OnPropertyChanged(ThemeItem.NameElementName);
				}
			}
		}

        public string ThemePath { get; set; }

        /// <summary>
        /// Null when ColorTunerUtils resolves no themes directory for the project type and version.
        /// Otherwise ThemePath is combined under that directory, so ThemePath must be non-null at
        /// that point, because Path.Combine rejects null.
        /// </summary>
        public string ResolvedThemePath
        {
            get
            {
                var themesDir = ColorTunerUtils.ResolveThemesDir(this.ProjectType, this.Version);
                string result = null;
                if (!String.IsNullOrEmpty(themesDir))
                {
                    result = Path.Combine(themesDir, this.ThemePath);
                }

                return result;
            }
        }

        public Color WashColor
		{
			get { return this._washColor; }
            set
            {
                if (_washColor != value)
                {
                    _washColor = value;
                    OnPropertyChanged(ThemeItem.WashColorElementName);
					// Recomputes the washed colors so bound views update; the call does nothing
					// during initialization.
					ResolveThemeColors();
                }

            }
        }
		public WashMode WashMode
		{
			get { return this._washMode; }
			set
			{
				if (_washMode != value)
				{
					_washMode = value;
					OnPropertyChanged(ThemeItem.WashModeElementName);
					ResolveThemeColors();
				}
			}
		}



        /// <summary>
        /// Created lazily: the first read builds the collection through ResolveThemeColors. If an
        /// item's colors have never been resolved and it is between BeginInit and EndInit,
        /// ResolveThemeColors returns early and this getter returns null.
        /// </summary>
        public ReadOnlyObservableCollection<Color> Colors 
        {
            get
            {
                if (_readOnlyColors == null)
                {
                    ResolveThemeColors();
                }

                return _readOnlyColors;
            }
        }

        public Guid Id { get; set; }

        public bool IsReadOnly { get; set; }

        public ProjectType ProjectType { get; set; }

        /// <summary>
        /// Set by the IDataErrorInfo indexer each time it is queried.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                if (_isValid != value)
                {
                    _isValid = value;
                    OnPropertyChanged("IsValid");
                }

            }
        }

        /// <summary>
        /// internal version for internal use only.
        /// </summary>
        internal string Version { get; set;}

        /// <summary>
        /// Produces exactly five washed colors when the theme directory exists, and an empty
        /// collection when the path is unresolved or the directory is missing. Example: Colors.xaml
        /// gives three colors and Theme.Colors.xaml gives one more. Four is under five, so every
        /// .xaml file in the directory is scanned, including the two root files again, whose colors
        /// are dropped as duplicates. If only four colors exist in total, one Transparent is
        /// appended before washing.
        /// </summary>
        private void ResolveThemeColors()
		{
            if (_isInitializing)
            {
                return;
            }

            // The read-only wrapper is created once and then reused; later calls clear and refill
            // the same backing collection, so bindings receive change notifications instead of a
            // new object.
            if (_readOnlyColors == null)
            {
                _colors = new ObservableCollection<Color>();
                _readOnlyColors = new ReadOnlyObservableCollection<Color>(_colors);
            }

            // clear the existing colors
            _colors.Clear();

            if (String.IsNullOrEmpty(this.ResolvedThemePath))
            {
                return;
            }

			DirectoryInfo dirInfo = new DirectoryInfo(this.ResolvedThemePath);
			if (dirInfo.Exists)
			{
                List <Color> rawColors = new List<Color>();
                // first, let's get at the colors.xaml files in the theme root.
                foreach (var fileName in _colorsXamlFiles)
                {
                    var path = Path.Combine(dirInfo.FullName, fileName);
                    if (File.Exists(path))
                    {
                        ParseColors(path, rawColors);
                        // Five is the target count; ParseColors itself stops adding at five, so
                        // this check only ends the file loop early.
                        if (rawColors.Count >= 5)
                            break;
                    }
                }

                // if we didn't fin 5 colors, get all the xaml files in the dir.
                if (rawColors.Count < 5)
                {
                    // GetFiles guarantees no order, so which files supply the fallback colors can
                    // depend on the file system.
                    foreach (var f in dirInfo.GetFiles())
                    {
                        if (String.Compare(f.Extension, ".xaml", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            ParseColors(f.FullName, rawColors);
                        }

                        if (rawColors.Count >= 5)
                            break;
                    }
                }
    
				// wash the base colors
                _washer.WashColor = this.WashColor;
                // The shared washer is given the current wash settings on every resolution, before
                // any color is washed.
                _washer.WashMode = this.WashMode;

                // Padding keeps the collection at five entries whenever the theme directory
                // exists.
                while (rawColors.Count < 5)
                    rawColors.Add(System.Windows.Media.Colors.Transparent);

                foreach(var c in rawColors)
                    _colors.Add(_washer.ApplyColorWash(c));
			}
		}


        /// <summary>
        /// Appends distinct brush colors from one XAML file until the list holds five. A file that
        /// is not well-formed XML adds nothing; this includes any file with a DTD, because DTD
        /// processing is prohibited. Opening the file happens outside the try, so I/O errors reach
        /// the caller.
        /// </summary>
        private static void ParseColors(string filePath, IList<Color> colors)
        {
			using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{

                XDocument xDocument;

                try
				{
					var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
					using (XmlReader reader = XmlReader.Create(fs, readerSettings))
					{
						xDocument = XDocument.Load(reader);
					}
				}
				catch (XmlException) // catch malformed xml
				{
					return;
				}

				// check for existance
				if (xDocument.Root != null)
				{
					// Only direct children of the root that share the root's namespace are
					// examined, so brushes nested inside other elements are not found.
					var solidBrushElements = xDocument.Root.Elements(XName.Get("SolidColorBrush", xDocument.Root.Name.NamespaceName));
					foreach (XElement element in solidBrushElements)
					{
                        // we don't want to parse style triggers or setters.
                        var eString = element.ToString();
                        // A plain substring test: any brush whose markup contains "Resource"
                        // anywhere is skipped, for example one whose Color comes from a
                        // StaticResource or DynamicResource reference.
                        if (eString.Contains("Resource"))
                            continue;

						// parse elements to retrieve the solid color brushes.
						SolidColorBrush brush = null;
						try
						{
							// Each brush element is parsed on its own with XamlReader; markup that
							// fails with XamlParseException leaves brush null and is skipped.
							brush = XamlReader.Parse(eString) as SolidColorBrush;
						}
						catch (XamlParseException) // couldn't parse it
						{
							// move onto the next item.
						}

						if (brush != null)
						{
							// Duplicates are dropped so the five colors stay distinct; a list that
							// already held five colors on entry gains nothing.
							if (!colors.Contains(brush.Color) && colors.Count < 5)
							{
								colors.Add(brush.Color);
							}

							// if we'te found 5 colors, get out
							if (colors.Count == 5)
							{
								break;
							}
						}
					}
				}
			}
        }


        /// <summary>
        /// Returns true only when the lowercased name passes the reserved-name pattern and the
        /// original string has no character the platform disallows in file names.
        /// </summary>
        private bool IsValidFolderName(string str)
        {
			string lowerCaseStr = str.ToLowerInvariant();
			bool isValid = true;

			// check for a valid file name
			if (!this._nameValidationRegex.IsMatch(lowerCaseStr))
			{
				isValid = false;
			}

			// check for invalid characters
			if (isValid && this._invalidFileNameCharsRegex.IsMatch(str))
			{
				isValid = false;
			}

			return isValid;
        }

		/// <summary>
		/// The version string becomes one folder level of the path, so each version keeps its own
		/// saved-themes file.
		/// </summary>
		public static string ResolveSavedThemesPath(string version)
		{
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                @"Vendor\Tools\ColorTuner\" + version + @"\SavedThemes.xml");
		}

        /// <summary>
        /// Returns null when the file is missing or fails schema validation; otherwise returns only
        /// the items whose resolved theme directory exists. SaveThemeItem and RemoveThemeItem load
        /// through here and then rewrite the file, so items dropped here are also dropped from the
        /// file on the next save.
        /// </summary>
        public static ThemePersistence ResolveSavedThemes( string version)
        {
            // sequence:
            // 1. load file
            // 2. validate schema
            // 3. if invalid, return null.
            
			string savedThemeLocation = ResolveSavedThemesPath(version);
            if (!File.Exists(savedThemeLocation))
            {
                return null;
            }

			// validate 
            XDocument xDocument;
            if (ValidateXDocument(savedThemeLocation, out xDocument))
            {
                ThemePersistence result = new ThemePersistence
                {
                    ThemeItems = new List<ThemeItem>()
                };

                if (xDocument.Document != null)
                {
                    var themeRoot = xDocument.Document.Element(Xmlns + ThemeItem.ThemePersistenceElementName);

                    if (themeRoot != null)
                    {
                        // Descendants finds ThemeItem elements at any depth under the root, not
                        // only under ThemeItems.
                        var tiElts = themeRoot.Descendants(Xmlns + ThemeItem.ThemeItemElementName);

                        foreach (XElement tiElt in tiElts)
                        {
                            var ti = new ThemeItem();
                            // Defers color resolution until EndInit, so each loaded item scans its
                            // theme directory once.
                            ti.BeginInit();

                            // Version must be set before EndInit reads ResolvedThemePath, because
                            // the themes directory is resolved from it.
                            ti.Version = version;

                            var idElt = tiElt.Element(Xmlns + ThemeItem.IdElementName);
                            Guid id;
                            // A missing or unparsable Id keeps the fresh Guid from the
                            // constructor.
                            if (idElt != null && Guid.TryParse(idElt.Value, out id))
                            {
                                ti.Id = id;
                            }
                            var nameElt = tiElt.Element(Xmlns + ThemeItem.NameElementName);
                            if (nameElt != null)
                            {
                                ti.Name = nameElt.Value;
                            }
                            var themeElt = tiElt.Element(Xmlns + ThemeItem.ThemeElementName);
                            if (themeElt != null)
                            {
                                ti.ThemePath = themeElt.Value;
                            }
                            var washColorElt = tiElt.Element(Xmlns + ThemeItem.WashColorElementName);
                            if (washColorElt != null)
                            {
                                // Reads the text that SaveThemes wrote from Color.ToString, such
                                // as #FF336699.
                                object obj = ColorConverter.ConvertFromString(washColorElt.Value);
                                if (obj != null)
                                {
                                    ti.WashColor = (Color)obj;
                                }
                            }
                            var washModeElt = tiElt.Element(Xmlns + ThemeItem.WashModeElementName);
                            if (washModeElt != null)
                            {
                                // Parsed by member name, ignoring case; a value that names no
                                // member makes Enum.Parse throw, and the exception leaves
                                // ResolveSavedThemes.
                                ti.WashMode = (WashMode)Enum.Parse(typeof(WashMode), washModeElt.Value, true);
                            }
                            var projectTypeElt = tiElt.Element(Xmlns + ThemeItem.ProjectTypeElementName);
                            if (projectTypeElt != null)
                            {
                                ti.ProjectType = (ProjectType)Enum.Parse(typeof(ProjectType), projectTypeElt.Value, true);
                            }
                            // Resolves the colors once, now that ProjectType, Version and the wash
                            // settings are in place.
                            ti.EndInit();

                            // validate the theme item path exists; otherwise; ignore this theme
                            var themePath = ti.ResolvedThemePath;
                            if (!string.IsNullOrEmpty(themePath) && Directory.Exists(themePath))
                            {
                                result.ThemeItems.Add(ti);
                            }
                        }
                    }
                }

                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Loads the file through a validating reader that uses the embedded schema. Returns false
        /// when parsing throws or when any validation error or warning is reported; xDocument may
        /// still hold the loaded document in that case. A missing schema resource throws instead of
        /// returning false.
        /// </summary>
        private static bool ValidateXDocument(string path, out XDocument xDocument)
        {
            xDocument = null;

            // Set the validation settings.
            _isSchemaValid = true;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            // Warnings are reported as well, so the handler also marks the file invalid for them.
            settings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.ValidationEventHandler += SettingsValidationEventHandler;
            Stream stream = null;
			var assembly = typeof(ThemeItem).Assembly;
			// include the schema from the resources.
            try
            {
                stream = assembly.GetManifestResourceStream("Synetors.ColorTuner.Schemas.ThemePersistance1.xsd");
                if (stream != null)
                {
                    using (XmlReader schemaReader = XmlReader.Create(stream))
                    {
                        // Cleared so the finally block disposes the stream only when the schema
                        // reader was never created.
                        stream = null;
                        settings.Schemas.Add(null, schemaReader);
                    }
                }
                else
                {
                    throw new Exception(SR.GetString("SchemaNotFoundExceptionMessage"));
                }
            }

            catch
            {
                settings.ValidationEventHandler -= SettingsValidationEventHandler;
                throw;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            // Create the XmlReader object.
            try
            {
                using (XmlReader reader = XmlReader.Create(path, settings))
                {
                    // Parse the file. 
                    xDocument = XDocument.Load(reader);
                }
            }
            catch
            {
                // Malformed XML or an unreadable file ends parsing with an exception, which counts
                // as invalid instead of propagating.
                _isSchemaValid = false;
            }
            finally
            {
                settings.ValidationEventHandler -= SettingsValidationEventHandler;
            }

            // Because a handler is attached, validation problems raise events rather than
            // exceptions, so this flag is what reports schema errors.
            return _isSchemaValid;
        }

		/// <summary>
		/// Rewrites the whole saved-themes file from themePersistence. FileMode.Truncate opens only
		/// an existing file, which is why a missing file is created first. An
		/// UnauthorizedAccessException during creation or writing is swallowed.
		/// </summary>
		public static void SaveThemes(ThemePersistence themePersistence, string version)
		{
			string savedThemesPath = ResolveSavedThemesPath(version);
			if (!File.Exists(savedThemesPath))
			{
				string directoryName = Path.GetDirectoryName(savedThemesPath);
				try
				{
					if (!Directory.Exists(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}
					using (File.Create(savedThemesPath))
					{
						// no op; this line is present to eliminate compiler warning
					};
				}
				catch (UnauthorizedAccessException)
				{
					// no op
				}
			}

			// Items are placed in a ThemeItems wrapper under the ThemePersistence root, which
			// carries the current schema version as an attribute.
			XElement itemsElt = new XElement(Xmlns + ThemeItemsElementName);
			XElement elt = new XElement(Xmlns + ThemePersistenceElementName,
				new XAttribute(SchemaVersionAttributeName, CurrentSchemaVersion),
				itemsElt);

			foreach (ThemeItem item in themePersistence.ThemeItems)
			{
				// Each value is written through ToString: the Guid, the color as #AARRGGBB, and
				// both enums by member name. This matches what ResolveSavedThemes parses back.
				var newElt = new XElement(Xmlns + ThemeItemElementName,
					new XElement(Xmlns + IdElementName, item.Id),
					new XElement(Xmlns + NameElementName, item.Name),
					new XElement(Xmlns + ThemeElementName, item.ThemePath),
					new XElement(Xmlns + WashColorElementName, item.WashColor),
					new XElement(Xmlns + WashModeElementName, item.WashMode),
					new XElement(Xmlns + ProjectTypeElementName, item.ProjectType));

				itemsElt.Add(newElt);
			}


			XDocument xDocument = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
							elt);

			try
			{
				using (FileStream fs = new FileStream(savedThemesPath, FileMode.Truncate, FileAccess.Write))
				{
					xDocument.Save(fs);
				}
			}
			catch (UnauthorizedAccessException)
			{
				// no op
			}
		}

		/// <summary>
		/// Saves the theme item value.
		/// </summary>
		/// <param name="item"></param>
		public static void SaveThemeItem(ThemeItem item)
		{
			// Save the theme persistence.
			ThemePersistence themePersistence = ResolveSavedThemes(item.Version);

			// if null, create an empty one.
			if (themePersistence == null || themePersistence.ThemeItems == null)
			{
				// an existing file that could not be read is left untouched rather than overwritten.
				if (File.Exists(ResolveSavedThemesPath(item.Version)))
				{
					return;
				}

				// Reached only when no file exists yet, so saving starts a new list.
				themePersistence = new ThemePersistence
				{
					ThemeItems = new List<ThemeItem>(),
				};
			}

			// Update the item
			ThemeItem existing = null;
			// Finds the first stored item with the same Id so it is replaced instead of
			// duplicated.
			foreach (var iItem in themePersistence.ThemeItems)
			{
				if (iItem.Id == item.Id)
				{
					existing = iItem;
					break;
				}
			}

			// remove the existing before adding the new one.
			if (existing != null)
			{
				themePersistence.ThemeItems.Remove(existing);
			}

            // ensure that this item has a unique id.
            if (themePersistence.ThemeItems.Any(i => i.Id == item.Id))
            {
                // Reached only when the file held more than one item with this Id; the caller's
                // item then gets a fresh Id, so stored Ids stay unique.
                item.Id = themePersistence.GetUniqueId();
            }
			// The caller's own instance is stored, and the whole list is then written out by
			// SaveThemes.
			themePersistence.ThemeItems.Add(item);

			// Save the file.
			ThemeItem.SaveThemes(themePersistence, item.Version);

		}

		/// <summary>
		/// Removes the item.
		/// </summary>
		/// <param name="item"></param>
		public static void RemoveThemeItem(ThemeItem item)
		{
			// Save the theme persistence.
			ThemePersistence themePersistence = ResolveSavedThemes(item.Version);

			// check if there's an existing set of themes
			if (themePersistence != null && themePersistence.ThemeItems != null)
			{
				// Update the item
				ThemeItem existing = null;
				foreach (var iItem in themePersistence.ThemeItems)
				{
					if (iItem.Id == item.Id)
					{
						existing = iItem;
						break;
					}
				}

				// remove the existing item and save.
				if (existing != null)
				{
					// The file is rewritten only when an item with a matching Id was found;
					// otherwise nothing is saved.
					themePersistence.ThemeItems.Remove(existing);
					ThemeItem.SaveThemes(themePersistence, item.Version);
				}
			}
		}


        /// <summary>
        /// Any validation error or warning marks the running ValidateXDocument call as failed.
        /// </summary>
        static void SettingsValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            _isSchemaValid = false;
        }


		#region INotifyPropertyChanged Implementation

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Copies the delegate to a local so a handler removed between the null check and the call
		/// cannot cause a null invocation.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion INotifyPropertyChanged Implementation

        #region ICloneable implementation
        /// <summary>
        /// Copies the persisted fields plus Version inside BeginInit/EndInit, so the clone keeps
        /// the same Id and resolves its colors once; IsReadOnly is not copied and stays false.
        /// </summary>
        public object Clone()
		{
			var c = new ThemeItem();
			c.BeginInit();
			c.ThemePath = this.ThemePath;
            c.Id = this.Id;
            c.Name = this.Name;
            c.WashColor = this.WashColor;
            c.WashMode = this.WashMode;
            c.ProjectType = this.ProjectType;
            c.Version = this.Version;
			c.EndInit();
			return c;
		}

		#endregion  // ICloneable implementation

		#region IDataErrorInfo implementation

		public string Error
		{
			get { return string.Empty; }
		}

        /// <summary>
        /// Validates only the Name column: a blank name gives the empty-name message, and an
        /// invalid folder name gives the other message. Every query, for any column, sets IsValid
        /// from its own result, so a query for another column sets IsValid to true.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string msg = string.Empty;

                switch (columnName)
                {
                    case ThemeItem.NameElementName:
                        if (string.IsNullOrWhiteSpace(this._name))
                        {
                            msg = SR.GetString("EmptyThemeNameValidationErrorText");
                        }
                        else if (!this.IsValidFolderName(this._name))
                        {
                            msg = SR.GetString("InvalidThemeNameValidationErrorText");
                        }
                        break;

                    default:
                        break;
                }

                // update the valid state
                this.IsValid = string.IsNullOrEmpty(msg);

                return msg;
            }
        }

		#endregion // IDataErrorInfo Implementation

		#region ISupportInitialize Implementation

		public void BeginInit()
        {
            _isInitializing = true;

        }

        /// <summary>
        /// Clearing the flag first lets ResolveThemeColors run; it applies any wash settings
        /// assigned during initialization in a single pass.
        /// </summary>
        public void EndInit()
        {
            _isInitializing = false;
            this.ResolveThemeColors();
        }

		#endregion // ISupportInitialize Implementation
	}

    /// <summary>
    /// Model class for the persistance of a saved colors.xaml theme file.
    /// </summary>
	public class ThemePersistence
	{
		/// <summary>
		/// Must be non-null before GetUniqueId or SaveThemes is called, because both enumerate it.
		/// </summary>
		public List<ThemeItem> ThemeItems { get; set; }

		/// <summary>
		/// Returns a GUID that's not already in use by any one of the ThemeItems.
		/// </summary>
		/// <returns></returns>
		internal Guid GetUniqueId()
		{
			// generate a new guid
            Guid newGuid;
            // Draws new Guids until one matches no item's Id.
            do
            {
                newGuid = Guid.NewGuid();
            } while (this.ThemeItems.Any(i => i.Id == newGuid));

			return newGuid;
		}

	}

	/// <summary>
	/// Washes single colors with the WashColor and WashMode held on the washer; ResolveThemeColors
	/// sets both before washing.
	/// </summary>
	public class ThemeResourceWasher : ResourceWasher
    {
		/// <summary>
		/// Applies the Color Wash to a single Color.
		/// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
		public Color ApplyColorWash(Color color)
		{
			return ResourceWasher.PerformColorWash(color, this.WashColor, this.WashMode);
		}
    }
}
