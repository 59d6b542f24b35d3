namespace Synetors.Controls.Editors
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Synetors.Controls.Editors.Primitives;
    using Synetors.Documents;
    using System.Text;
    using System.Windows.Markup;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;

    #region AppearanceMap

    /// <summary>
    /// Abstract base type for <see cref="ClassificationAppearanceMap"/>.
    /// </summary>
    public abstract class AppearanceMap<T> where T : class
    {
        #region Member Variables

        private XamSyntaxEditor _syntaxEditor;
        private Dictionary<T, TextDocumentAppearance> _map;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when mappings have changed.
        /// </summary>
        public event EventHandler<EventArgs> MappingsChanged;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="AppearanceMap&lt;T&gt;"/>.
        /// </summary>
        public AppearanceMap()
        {
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Fallback map for keys this map lacks. Only one level is consulted, because GetAppearance
        /// reads DefaultMap.Map directly and never looks at the DefaultMap's own DefaultMap.
        /// </summary>
        internal AppearanceMap<T> DefaultMap { get; set; }
        internal XamSyntaxEditor SyntaxEditor { get { return _syntaxEditor; } set { _syntaxEditor = value; } }
        
        #endregion Properties

        #region Protected Properties

        /// <summary>
        /// Gets the collection of key-value pairs ('key' to <see cref="TextDocumentAppearance"/> values)
        /// for this map.
        /// </summary>
        protected Dictionary<T, TextDocumentAppearance> Map
        {
            get
            {
                if (_map == null)
                {
                    _map = new Dictionary<T, TextDocumentAppearance>(15);
                }

                return _map;
            }
        }
        #endregion //Protected Properties

        #region Public Methods

        /// <summary>
        /// Adds an entry to the map for the associated key and <see cref="TextDocumentAppearance"/> object.
        /// </summary>
        /// <param name="key">The key identifying this map entry.</param>
        /// <param name="appearance">The <see cref="TextDocumentAppearance"/> object representing the appearance for the specified key.</param>
        public void AddMapEntry(
            T key,
            TextDocumentAppearance appearance,
            bool replaceIfAlreadyExists = false)
        {
            CoreUtilities.ValidateNotNull(key, "key");
            CoreUtilities.ValidateNotNull(appearance, "appearance");

            // A duplicate key without replaceIfAlreadyExists is ignored silently, and no
            // MappingsChanged is raised.
            bool get_contains = this.Map.ContainsKey(key);
            if (true == get_contains)
            {
                if (replaceIfAlreadyExists)
                {
                    this.Map[key] = appearance;
                    this.OnMappingsChanged(EventArgs.Empty);
                }
            }
            else
            {
                this.Map.Add(key, appearance);
                this.OnMappingsChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the <see cref="TextDocumentAppearance"/> for the specified key.
        /// </summary>
        /// <param name="key">The map key.</param>
        /// <returns>The <see cref="TextDocumentAppearance"/> for the specified key.</returns>
        public TextDocumentAppearance GetAppearance(T key)
        {
            CoreUtilities.ValidateNotNull(key, "key");

            // Lookup order: this map first, then DefaultMap, and null if neither holds the key.
            if (true == this.Map.ContainsKey(key))
            {
                return this.Map[key];
            }
            else if (this.DefaultMap != null && this.DefaultMap.Map.ContainsKey(key))
            {
                return this.DefaultMap.Map[key];
            }

            return null;
        }

        /// <summary>
        /// Removes the map entry associated with the specified key.
        /// </summary>
        /// <param name="key">The key corresponding to the map entry to be removed.</param>
        public void RemoveMapEntry(T key)
        {
            CoreUtilities.ValidateNotNull(key, "key");

            // Removing a key that is absent does nothing and raises no event.
            if (true == this.Map.ContainsKey(key))
            {
                this.Map.Remove(key);
                this.OnMappingsChanged(EventArgs.Empty);
            }
        }

        #endregion //Public Methods

        #region Protected Methods

        /// <summary>
        /// When overridden in a derived class, raises the <see cref="MappingsChanged"/> event.
        /// </summary>
        /// <param name="args">The event args.</param>
        protected virtual void OnMappingsChanged(EventArgs args)
        {
            if (this.MappingsChanged != null)
            {
                this.MappingsChanged(this, args);
            }
        }

        /// <summary>
        /// Clears the current map entries.
        /// </summary>
        protected void RemoveAll()
        {
            // This raises MappingsChanged through OnMappingsChanged, so overrides of
            // OnMappingsChanged run here.
            this.Map.Clear();

            this.OnMappingsChanged(EventArgs.Empty);
        }
        #endregion //Protected Methods

        #region Internal Methods

        /// <summary>
        /// Pushes the editor's ambient values into every appearance held in this map. Appearances
        /// in DefaultMap are not touched here.
        /// </summary>
        internal void OnAmbientPropertyChanged(AmbientPropertyManager ambientPropertyManager)
        {
            foreach (TextDocumentAppearance appearance in this.Map.Values)
            {
                appearance.OnAmbientPropertyChanged(ambientPropertyManager);
            }
        }

        #endregion //Internal Methods
    }

    #endregion // AppearanceMap

    #region ClassificationAppearanceMap

    /// <summary>
    /// Class representing a mapping between <see cref="ClassificationType"/> keys and <see cref="TextDocumentAppearance"/> objects
    /// representing the appearance of specific items.
    /// </summary>
    [ContentProperty("MapInitializationEntries")]
    public class ClassificationAppearanceMap
        : AppearanceMap<ClassificationType>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="ClassificationAppearanceMap"/>.
        /// </summary>
        public ClassificationAppearanceMap()
        {
        }
        #endregion //Constructors

        #region Base Class Overrides

        #region OnMappingsChanged

        /// <summary>
        /// When overridden in a derived class, raises the <see cref="AppearanceMap&lt;T&gt;.MappingsChanged"/> event.
        /// </summary>
        /// <param name="args">The event args object.</param>
        protected override void OnMappingsChanged(EventArgs args)
        {
            base.OnMappingsChanged(args);

            // Any change to the map invalidates the string-key lookup; it is rebuilt lazily on the
            // next GetClassificationType.
            _keyToClassificationTypeMap = null;
        } 
        #endregion //OnMappingsChanged

        #endregion //Base Class Overrides

        #region Member Variables

        private Dictionary<string, ClassificationType> _keyToClassificationTypeMap = null;
        private MapInitializationEntries _mapInitializationEntries = null;

        #endregion //Member Variables

        #region Methods

        #region Internal Methods

        #region GetClassificationType
        internal ClassificationType GetClassificationType(string key)
        {
            this.VerifyNameToClassificationTypeMap();

            ClassificationType type;
            // An unknown key leaves type at its default, so null is returned.
            _keyToClassificationTypeMap.TryGetValue(key, out type);
            return type;
        }
        #endregion //GetClassificationType

        #endregion //Internal Methods

        #region Private Methods

        #region _mapEntries_ClearingItems
        /// <summary>
        /// Called from ClearItems before the base clear runs, so the map is emptied at that point.
        /// The Reset that follows calls RemoveAll again on an already empty map.
        /// </summary>
        private void _mapEntries_ClearingItems()
        {
            this.RemoveAll();
        }
        #endregion

        #region _mapEntries_CollectionChanged
        private void _mapEntries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first item of each change is applied to the map.
                    if (e.NewItems.Count > 0)
                    {
                        ClassificationAppearanceMapInitializationEntry entry = e.NewItems[0] as ClassificationAppearanceMapInitializationEntry;
                        ClassificationType type = ClassificationType.FromClassification(entry.Classification);

                        if (type != null)
                        {
                            // replaceIfAlreadyExists is true, so a later entry for the same
                            // classification overrides an earlier one.
                            this.AddMapEntry(type, entry.Appearance, true);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems.Count > 0)
                    {
                        ClassificationAppearanceMapInitializationEntry entry = e.OldItems[0] as ClassificationAppearanceMapInitializationEntry;
                        ClassificationType type = ClassificationType.FromClassification(entry.Classification);

                        if (type != null)
                        {
                            this.RemoveMapEntry(type);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    if (e.OldItems.Count > 0)
                    {
                        ClassificationAppearanceMapInitializationEntry oldEntry = e.OldItems[0] as ClassificationAppearanceMapInitializationEntry;
                        ClassificationType oldType = ClassificationType.FromClassification(oldEntry.Classification);

                        if (oldType != null)
                        {
                            // A replace is handled as removing the old type followed by adding the
                            // new one.
                            this.RemoveMapEntry(oldType);
                        }
                    }

                    if (e.NewItems.Count > 0)
                    {
                        ClassificationAppearanceMapInitializationEntry newEntry = e.NewItems[0] as ClassificationAppearanceMapInitializationEntry;
                        ClassificationType newType = ClassificationType.FromClassification(newEntry.Classification);

                        if (newType != null)
                        {
                            this.AddMapEntry(newType, newEntry.Appearance, true);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.RemoveAll();
                    break;
            }
        }
        #endregion //_mapEntries_CollectionChanged

        #region VerifyNameToClassificationTypeMap
        private void VerifyNameToClassificationTypeMap()
        {
            if (_keyToClassificationTypeMap != null)
            {
                return;
            }

            _keyToClassificationTypeMap = new Dictionary<string, ClassificationType>(
                this.Map.Count);

            foreach (ClassificationType type in this.Map.Keys)
            {
                // The indexer is used so that two types with the same Key keep the last one
                // instead of throwing.
                _keyToClassificationTypeMap[type.Key] = type;
            }
        }
        #endregion //VerifyNameToClassificationTypeMap

        #endregion // Private Methods

        #endregion //Methods 


        #region MapInitializationEntries
        /// <summary>
        /// Gets the collection of entries used to populate the map. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public MapInitializationEntries MapInitializationEntries
        {
            get
            {
                if (_mapInitializationEntries == null)
                {
                    // Created lazily. Both the clearing callback and the CollectionChanged handler
                    // feed changes into this map.
                    _mapInitializationEntries = new MapInitializationEntries(this._mapEntries_ClearingItems);
                    _mapInitializationEntries.CollectionChanged += new NotifyCollectionChangedEventHandler(this._mapEntries_CollectionChanged);
                }

                return _mapInitializationEntries;
            }
        }
        #endregion //MapInitializationEntries
    }
    #endregion // ClassificationAppearanceMap

    #region ClassificationAppearanceMapInitializationEntry
    /// <summary>
    /// Represents a class used to initialize a <see cref="ClassificationAppearanceMap"/>.
    /// </summary>
    public class ClassificationAppearanceMapInitializationEntry
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="ClassificationAppearanceMapInitializationEntry"/>.
        /// </summary>
        public ClassificationAppearanceMapInitializationEntry()
        {
        }
        #endregion // Constructors

        #region Properties

        #region Appearance

        /// <summary>
        /// Gets or sets the appearance for the token specified by the <see cref="Classification"/> property.
        /// </summary>
        public TextDocumentAppearance Appearance { get; set; }
        #endregion // Appearance

        #region Classification

        /// <summary>
        /// Gets or sets the classification string for the token type.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Note, this property is a string setter. As such, when used with Xaml it can only be used to set a direct string 
        /// (for example: <![CDATA[<igXSE:ClassificationAppearanceMapInitializationEntry Classification="Text.Basic" Appearance="..." />]]>),
        /// nested elements are not valid to set this property.
        /// </para>
        /// </remarks>
        public Classification Classification { get; set; }
        #endregion //Classification
        #endregion // Properties        
    } 
    #endregion // ClassificationAppearanceMapInitializationEntry

    #region MapInitializationEntries
    /// <summary>
    /// Represents a collection used to contain items used to initialize a <see cref="ClassificationAppearanceMap"/>.
    /// </summary>
    public class MapInitializationEntries : ObservableCollection<ClassificationAppearanceMapInitializationEntry>
    {
        private Action _clearingItemsAction;

        internal MapInitializationEntries(Action clearingItemsAction)
        {
            _clearingItemsAction = clearingItemsAction;
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // The callback runs before base.ClearItems raises its Reset notification.
            if (_clearingItemsAction != null)
            {
                _clearingItemsAction();
            }

            base.ClearItems();
        }
    }
    #endregion // MapInitializationEntries

    #region TextDocumentAppearance

    /// <summary>
    /// Represents the appearance of text in a <see cref="XamSyntaxEditor"/>.
    /// </summary>
    public class TextDocumentAppearance
    {
        #region Member Variables

        /// <summary>
        /// NaN marks the font size as not set, just as null does for the nullable bools and the
        /// reference fields. The *Ambient fields supply the value when nothing is set.
        /// </summary>
        private double _fontSize = double.NaN;
        private bool? _fontBold = null;
        private bool _fontBoldAmbient = false;
        private bool? _fontItalic = null;
        private bool _fontItalicAmbient = false;
        private FontFamily _fontFamily = null;
        private FontFamily _fontFamilyAmbient = null;
        private double _fontSizeAmbient = 0;
        private Brush _foreground;
        private Brush _foregroundAmbient;
        private Brush _background;
        private Brush _backgroundAmbient;
        private MeasureHelper _measureHelper = null;

        #endregion //Member Variables

        #region Static Variables

        /// <summary>
        /// Each thread gets its own cache. It is held weakly, so the garbage collector may discard
        /// it, and it is rebuilt on demand.
        /// </summary>
        [ThreadStatic]
        private static WeakReference s_measureHelpersCache;

        #endregion //Static Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="TextDocumentAppearance"/>.
        /// </summary>
        public TextDocumentAppearance()
        {
            this._foregroundAmbient = Brushes.Transparent;
            this._backgroundAmbient = Brushes.Transparent;

            // These ambient defaults apply until OnAmbientPropertyChanged supplies the editor's
            // values.
            this._fontFamilyAmbient = new FontFamily("Consolas");
            this._fontSizeAmbient = 12;

            this.TextFormattingMode = TextFormattingMode.Display;
        }

        #endregion //Constructors

        #region Properties

        #region Background

        /// <summary>
        /// Gets or sets the <see cref="Brush"/> used to format the background of text.
        /// </summary>
        public Brush Background
        {
            get
            {
                if (null == this._background)
                {
                    return this._backgroundAmbient;
                }

                return this._background;
            }
            set { this._background = value; }
        }

        #endregion //Background

        #region FontBold

        /// <summary>
        /// Gets or sets the value that specifies if the font should use the 'bold' style.
        /// </summary>
        public bool FontBold
        {
            get
            {
                if (false == this._fontBold.HasValue)
                {
                    return this._fontBoldAmbient;
                }

                return this._fontBold.Value;
            }
            set
            {
                this._fontBold = value;
                // Font setters drop the cached helper so that Typeface and measurements follow the
                // new value. The brush setters do not affect measurement and leave it alone.
                this._measureHelper = null;
            }
        }
        #endregion //FontBold

        #region FontItalic

        /// <summary>
        /// Gets or sets the value that specifies if the font should use the 'italic' style.
        /// </summary>
        public bool FontItalic
        {
            get
            {
                if (false == this._fontItalic.HasValue)
                {
                    return this._fontItalicAmbient;
                }

                return this._fontItalic.Value;
            }
            set
            {
                this._fontItalic = value;
                this._measureHelper = null;
            }
        }
        #endregion //FontItalic

        #region FontFamily

        /// <summary>
        /// Gets or sets the font family for text.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                if (null == this._fontFamily)
                {
                    return this._fontFamilyAmbient;
                }

                return this._fontFamily;
            }
            set
            {
                this._fontFamily = value;                        
                this._measureHelper = null;
            }
        }
        #endregion //FontFamily

        #region FontSize

        /// <summary>
        /// Gets or sets the font size for text.
        /// </summary>
        public double FontSize
        {
            get
            {
                // An explicitly set size wins; otherwise the ambient size is used.
                if (false == double.IsNaN(this._fontSize))
                {
                    return this._fontSize;
                }

                return this._fontSizeAmbient;
            }
            set
            {
                this._fontSize = value;
                this._measureHelper = null;
            }
        }
        #endregion //FontSize

        #region FontStyle

        /// <summary>
        /// Gets a value that specifies if the font should use the 'italic' style.
        /// </summary>
        public FontStyle FontStyle
        {
            get { return FontStyleFromIsItalic(this.FontItalic); }
        }

        #endregion //FontStyle

        #region FontWeight

        /// <summary>
        /// Gets a value that specifies if the font should be bolded.
        /// </summary>
        public FontWeight FontWeight
        {
            get { return FontWeightFromIsBold(this.FontBold); }
        }

        #endregion //FontWeight

        #region Foreground

        /// <summary>
        /// Gets or sets the <see cref="Brush"/> used to format the foreground of text.
        /// </summary>
        public Brush Foreground
        {
            get
            {
                if (null == this._foreground)
                {
                    return this._foregroundAmbient;
                }

                return this._foreground; 
            }
            set { this._foreground = value; }
        }
        #endregion //Foreground

        #region TextFormattingMode

        /// <summary>
        /// Gets or sets the <see cref="TextFormattingMode"/> to used when rendering text.
        /// </summary>
        public TextFormattingMode TextFormattingMode
        {
            get;
            set;
        }

        #endregion //TextFormattingMode

        #region Typeface

        /// <summary>
        /// Gets a <see cref="Typeface"/> object that represents the appearance of this instance.
        /// </summary>
        public Typeface Typeface { get { return this.MeasureHelper.Typeface; } }

        #endregion //Typeface

        #endregion //Properties

        #region Internal Properties

        internal Size FixedCharacterSize
        {
            get { return this.MeasureHelper.FixedCharacterSize; }
        }

        /// <summary>
        /// These report whether a value was set explicitly, as opposed to coming from an ambient
        /// fallback.
        /// </summary>
        internal bool IsBackgroundSet
        {
            get { return (null != this._background); }
        }

        internal bool IsFontBoldSet
        {
            get { return this._fontBold.HasValue; }
        }

        internal bool IsFontFontFamilySet
        {
            get { return (null != this._fontFamily); }
        }

        internal bool IsFontFixedSize
        {
            get { return this.MeasureHelper.IsFontFixedSize; }
        }

        internal bool IsFontItalicSet
        {
            get { return this._fontItalic.HasValue; }
        }

        internal bool IsFontSizeSet
        {
            get { return (double.IsNaN(this._fontSize) == false); }
        }

        internal bool IsForegroundSet
        {
            get { return (null != this._foreground); }
        }

        #endregion //Internal Properties

        #region Private Properties

        #region MeasureHelpersCache

        internal static Dictionary<string, MeasureHelper> MeasureHelpersCache
        {
            get
            {
                // A new empty dictionary replaces one that was never created or has been
                // collected.
                if (null == s_measureHelpersCache || s_measureHelpersCache.IsAlive == false)
                {
                    s_measureHelpersCache = new WeakReference(new Dictionary<string, MeasureHelper>(5));
                }

                return CoreUtilities.GetWeakReferenceTargetSafe(s_measureHelpersCache) as Dictionary<string, MeasureHelper>;
            }
        }

        #endregion //MeasureHelpersCache

        #region MeasureHelper

        private MeasureHelper MeasureHelper
        {
            get
            {
                if (null == this._measureHelper)
                {
                    // Create key to in MeasureHelper cache
                    StringBuilder cacheKeyBuilder = new StringBuilder(20);
                    // The key joins family, size, bold and italic. For example, Consolas at size
                    // 12, bold and not italic gives "Consolas1210". TextFormattingMode is not part
                    // of the key, so appearances that differ only in that mode share one helper.
                    cacheKeyBuilder.Append(this.FontFamily);
                    cacheKeyBuilder.Append(this.FontSize.ToString());
                    cacheKeyBuilder.Append(this.FontBold ? "1" : "0");
                    cacheKeyBuilder.Append(this.FontItalic ? "1" : "0");
                    string cacheKey = cacheKeyBuilder.ToString();

                    if (TextDocumentAppearance.MeasureHelpersCache.ContainsKey(cacheKey))
                    {
                        this._measureHelper = TextDocumentAppearance.MeasureHelpersCache[cacheKey];
                    }
                    else
                    {
                        // The helper is built from the resolved values, ambient fallbacks
                        // included, and is stored under the key for other appearances with the
                        // same font settings.
                        MeasureHelper newMeasureHelper = new MeasureHelper(this.FontBold, this.FontItalic, this.FontFamily, this.FontSize, this.TextFormattingMode);
                        TextDocumentAppearance.MeasureHelpersCache.Add(cacheKey, newMeasureHelper);
                        this._measureHelper = newMeasureHelper;
                    }
                }

                return this._measureHelper;
            }
        }

        #endregion //MeasureHelper

        #endregion //Private Properties

        #region Methods

        #region Internal Methods

        #region CloneFrom

        /// <summary>
        /// Constructs and initializes a new instance of <see cref="TextDocumentAppearance"/> that has all of the values of this instance.
        /// </summary>
        /// <param name="fromAppearance">The instance of <see cref="TextDocumentAppearance"/> to be cloned.</param>
        /// <returns>An instance of <see cref="TextDocumentAppearance"/> created as a clone of this instance.</returns>
        internal static TextDocumentAppearance CloneFrom(TextDocumentAppearance fromAppearance)
        {
            TextDocumentAppearance appearance = new TextDocumentAppearance();
            SetPropertiesHelper(appearance, fromAppearance);
            return appearance;
        }

        #endregion //CloneFrom

        #region GetCharacterPairKerningAdjustment

        internal double GetCharacterPairKerningAdjustment(char char1, char char2)
        {
            return this.MeasureHelper.GetCharacterPairKerningAdjustment(char1, char2);
        }

        #endregion //GetCharacterPairKerningAdjustment

        #region GetStringSize

        internal Size GetStringSize(string text)
        {
            return this.GetStringSize(text, true);
        }

        internal Size GetStringSize(string text, bool useCachedFixedCharacterSizeIfFontIsFixed)
        {
            return this.MeasureHelper.GetStringSize(text, useCachedFixedCharacterSizeIfFontIsFixed);
        }

        #endregion //GetStringSize

        #region IsBoldFromFontWeight
        internal static bool IsBoldFromFontWeight(FontWeight fontWeight)
        {
            // Only an exact Bold counts as bold; SemiBold, ExtraBold and the like map to false.
            return (fontWeight == FontWeights.Bold);
        }
        #endregion //IsBoldFromFontWeight

        #region IsItalicFromFontStyle

        internal static bool IsItalicFromFontStyle(FontStyle fontStyle)
        {
            // Only Italic counts, so Oblique maps to false.
            return (fontStyle == FontStyles.Italic);
        }
        #endregion //IsItalicFromFontStyle

        #region IsSameAs

        internal bool IsSameAs(TextDocumentAppearance appearance)
        {
            // Compares resolved values, including ambient fallbacks, and compares brushes and font
            // families by reference.
            return appearance.Background == this.Background
                && appearance.FontBold == this.FontBold
                && appearance.FontItalic == this.FontItalic
                && appearance.FontFamily == this.FontFamily
                && appearance.FontSize == this.FontSize
                && appearance.FontStyle == this.FontStyle
                && appearance.FontWeight == this.FontWeight
                && appearance.Foreground == this.Foreground;
        }

        #endregion //IsSameAs

        #region FontWeightFromIsBold

        internal static FontWeight FontWeightFromIsBold(bool isBold)
        {
            if (true == isBold)
            {
                return FontWeights.Bold;
            }
            else
            {
                return FontWeights.Normal;
            }
        }
        #endregion //FontWeightFromIsBold

        #region FontStyleFromIsItalic

        internal static FontStyle FontStyleFromIsItalic(bool isItalic)
        {
            if (isItalic == true)
            {
                return FontStyles.Italic;
            }
            else
            {
                return FontStyles.Normal;
            }
        }
        #endregion //FontStyleFromIsItalic

        #region MergeAppearance

        /// <summary>
        /// Returns an instance of <see cref="TextDocumentAppearance"/> that is equivalent to the current instance 
        /// with any properties set in the 'appearanceToMerge' parameter overriding those of the 
        /// current instance.
        /// </summary>
        /// <param name="appearanceToMerge">
        /// The <see cref="TextDocumentAppearance"/> instance with properties that will override 
        /// those of the current object.
        /// </param>
        /// <returns>A new instance of <see cref="TextDocumentAppearance"/>.</returns>
        internal TextDocumentAppearance MergeAppearance(TextDocumentAppearance appearanceToMerge)
        {
            if (null == appearanceToMerge)
            {
                // With nothing to merge, this same instance is returned, not a copy.
                return this;
            }

            // The clone receives only the explicitly set values of this instance. Its ambient
            // values are the constructor defaults, not this instance's ambient values.
            TextDocumentAppearance appearance = TextDocumentAppearance.CloneFrom(this);
            TextDocumentAppearance.SetPropertiesHelper(appearance, appearanceToMerge);

            return appearance;
        }
        #endregion //MergeAppearance

        #region OnAmbientPropertyChanged

        internal void OnAmbientPropertyChanged(AmbientPropertyManager ambientPropertyManager)
        {
            this._fontFamilyAmbient = ambientPropertyManager.FontFamily;
            this._fontSizeAmbient = ambientPropertyManager.FontSize;
            this._fontItalicAmbient = IsItalicFromFontStyle(ambientPropertyManager.FontStyle);
            this._fontBoldAmbient = IsBoldFromFontWeight(ambientPropertyManager.FontWeight);
            this._foregroundAmbient = ambientPropertyManager.Foreground;
            this._backgroundAmbient = ambientPropertyManager.Background;
            this.TextFormattingMode = ambientPropertyManager.TextFormattingMode;

            // clear out any cached MeasureHelper so a new one gets created using any up-to-date ambient property values
            this._measureHelper = null;
        }

        #endregion //OnAmbientPropertyChanged

        #endregion //Internal Methods

        #region Private Methods

        #region SetPropertiesHelper

        private static void SetPropertiesHelper(TextDocumentAppearance targetAppearance, TextDocumentAppearance sourceAppearance)
        {
            // Only explicitly set properties are copied, so unset values in the source never
            // overwrite the target. TextFormattingMode is never copied.
            if (sourceAppearance.IsFontBoldSet)
                targetAppearance.FontBold = sourceAppearance.FontBold;

            if (sourceAppearance.IsFontItalicSet)
                targetAppearance.FontItalic = sourceAppearance.FontItalic;

            if (sourceAppearance.IsFontFontFamilySet)
                targetAppearance.FontFamily = sourceAppearance.FontFamily;

            if (sourceAppearance.IsFontSizeSet)
                targetAppearance.FontSize = sourceAppearance.FontSize;

            if (sourceAppearance.IsForegroundSet)
                targetAppearance.Foreground = sourceAppearance.Foreground;

            if (sourceAppearance.IsBackgroundSet)
                targetAppearance.Background = sourceAppearance.Background;
        }

        #endregion //SetPropertiesHelper

        #endregion //Private Methods

        #endregion //Methods
    }
    #endregion // TextDocumentAppearance
}
