using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Linq;
using System.Text;
using Synetors.Documents;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Maps an object to a text appearance.
	/// </summary>
	/// <typeparam name="T">The type of object used as a key.</typeparam>
	public abstract class AppearanceMap<T> where T : class
	{
		#region Member Variables
		private XamSyntaxEditor _syntaxEditor;
		private Dictionary<T, TextDocumentAppearance> _map;
		#endregion Member Variables

		#region Constructor
		/// <summary>
		/// Class constructor.
		/// </summary>
		public AppearanceMap()
		{
		}
		#endregion Constructor

		#region Properties

		#region Public Properties

		#region DefaultMap
		/// <summary>
		/// Fallback map consulted by GetAppearance when a key is not in this map.
		/// </summary>
		internal AppearanceMap<T> DefaultMap
		{
			get;
			set;
		}
		#endregion //DefaultMap

		#region SyntaxEditor
		internal XamSyntaxEditor SyntaxEditor
		{
			get
			{
				return this._syntaxEditor;
			}
			set
			{
				this._syntaxEditor = value;
			}
		}
		#endregion //SyntaxEditor

		#endregion Public Properties

		#region Protected Properties

		#region Map
		/// <summary>
		/// Gets a dictionary of key/value pairs that describe the mappings between a language element and the <see cref="TextDocumentAppearance"/> associated with it.
		/// </summary>
		/// <seealso cref="MappingsChanged"/>
		protected Dictionary<T, TextDocumentAppearance> Map
		{
			get
			{
				if (this._map == null)
				{
					this._map = new Dictionary<T, TextDocumentAppearance>(15);
				}

				return this._map;
			}
		}
		#endregion //Map

		#endregion Protected Properties

		#endregion Properties

		#region Methods

		#region Public Methods

		#region AddMapEntry
		/// <summary>
		/// Adds a key with a specified <see cref="TextDocumentAppearance"/>.
		/// </summary>
		/// <param name="key">A language-specific element, such as a <see cref="ClassificationType"/>.</param>
		/// <param name="appearance">The <see cref="TextDocumentAppearance"/> to associate with the specified key.</param>
		/// <param name="replaceIfAlreadyExists">When true, replaces an existing entry that utilizes the key.</param>
		/// <seealso cref="GetAppearance"/>
		/// <seealso cref="RemoveMapEntry"/>
		/// <seealso cref="MappingsChanged"/>
		public void AddMapEntry(T key, TextDocumentAppearance appearance, bool replaceIfAlreadyExists = false)
		{
			CoreUtilities.ValidateNotNull(key, "key");
			CoreUtilities.ValidateNotNull(appearance, "appearance");

			// An existing key is changed only when replace is requested. No event is raised when
			// nothing changes.
			var containsKey = this.Map.ContainsKey(key);

			if (containsKey)
			{
				if (replaceIfAlreadyExists == true)
				{
					this.Map[key] = appearance;
					this.OnMappingsChanged(EventArgs.Empty);
				}

				return;
			}

			this.Map.Add(key, appearance);

			this.OnMappingsChanged(EventArgs.Empty);
		}
		#endregion //AddMapEntry

		#region GetAppearance

		/// <summary>
		/// Retrieves the <see cref="TextDocumentAppearance"/> for a given key.
		/// </summary>
		/// <param name="key">The object key that identifies unique language elements.</param>
		/// <returns>A <see cref="TextDocumentAppearance"/> instance.</returns>
		/// <seealso cref="AddMapEntry"/>
		/// <seealso cref="RemoveMapEntry"/>
		public TextDocumentAppearance GetAppearance(T key)
		{
			CoreUtilities.ValidateNotNull(key, "key");

			// This map's own entry wins over DefaultMap. Returns null when neither map has the
			// key.
			if (this.Map.ContainsKey(key) == true)
				return this.Map[key];

			if (this.DefaultMap != null && this.DefaultMap.Map.ContainsKey(key) == true)
				return this.DefaultMap.Map[key];

			return null;
		}
		#endregion

		#region RemoveMapEntry
		/// <summary>
		/// Removes the map entry for a given key.
		/// </summary>
		/// <param name="key">An object key identifying a unique language element.</param>
		/// <seealso cref="AddMapEntry"/>
		/// <seealso cref="GetAppearance"/>
		public void RemoveMapEntry(T key)
		{
			CoreUtilities.ValidateNotNull(key, "key");

			if (this.Map.ContainsKey(key) == true)
			{
				Map.Remove(key);

				this.OnMappingsChanged(EventArgs.Empty);
			}
		}
		#endregion //RemoveMapEntry

		#region OnMappingsChanged
		/// <summary>
		/// Raises the MappingsChanged event.
		/// </summary>
		protected virtual void OnMappingsChanged(EventArgs args)
		{
			if (this.MappingsChanged != null)
				this.MappingsChanged(this, args);
		}
		#endregion //OnMappingsChanged

		#region OnAmbientPropertyChanged
		/// <summary>
		/// Updates only this map's own appearances; DefaultMap entries are left as they are.
		/// </summary>
		internal void OnAmbientPropertyChanged(AmbientPropertyManager ambientPropertyManager)
		{
			foreach(var textDocumentAppearance in this.Map.Values)
				textDocumentAppearance.OnAmbientPropertyChanged(ambientPropertyManager);
		}
		#endregion //OnAmbientPropertyChanged

		#endregion Public Methods

		#endregion Methods

		#region Events

		#region Public Events

		#region MappingsChanged
		/// <summary>
		/// Occurs when the mapping list has changed.
		/// </summary>
		/// <seealso cref="AddMapEntry"/>
		/// <seealso cref="RemoveMapEntry"/>
		public event EventHandler<EventArgs> MappingsChanged;
		#endregion //MappingsChanged

		#endregion //Public Events

		#endregion //Events
	}

	/// <summary>
	/// Maps a <see cref="ClassificationType"/> to a <see cref="TextDocumentAppearance"/>.
	/// </summary>
	public class ClassificationAppearanceMap : AppearanceMap<ClassificationType>
	{
		#region Constructor
		/// <summary>
		/// Class constructor.
		/// </summary>
		public ClassificationAppearanceMap()
		{
		}
		#endregion Constructor
	}

	/// <summary>
	/// Describes the appearance of a portion of text within a <see cref="XamSyntaxEditor"/>.
	/// </summary>
	/// <seealso cref="ClassificationAppearanceMap"/>
	public class TextDocumentAppearance
	{
		#region Member Variables

		/// <summary>
		/// NaN means "not set", so FontSize falls back to the ambient value. Nullable bools and
		/// null references do the same for the other properties.
		/// </summary>
		private double _fontSize = double.NaN;
		private bool? _fontBold;
		private bool _fontBoldAmbient;
		private bool? _fontItalic;
		private bool _fontItalicAmbient;
		private FontFamily _fontFamily;
		private FontFamily _fontFamilyAmbient;
		private double _fontSizeAmbient;
		private Brush _foreground;
		private Brush _foregroundAmbient;
		private Brush _background;
		private Brush _backgroundAmbient;
		private MeasureHelper _measureHelper;

		/// <summary>
		/// Per-thread cache. FormattedText and TextBlock measuring belong to the thread that
		/// creates them, so helpers are not shared across threads.
		/// </summary>
		[ThreadStatic]
		private static WeakReference s_measureHelpersCache;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Class constructor.
		/// </summary>
		public TextDocumentAppearance()
		{
			this._foregroundAmbient = System.Windows.Media.Brushes.Transparent;
			this._backgroundAmbient = System.Windows.Media.Brushes.Transparent;
			// These defaults apply until OnAmbientPropertyChanged supplies the host's values.
			this._fontFamilyAmbient = new FontFamily("Consolas");
			this._fontSizeAmbient = 12d;
		}

		#endregion Constructor

		#region Properties

		#region Public Properties

		#region Background

		/// <summary>
		/// Gets / sets the text background brush.
		/// </summary>
		public Brush Background
		{
			get
			{
				if (this._background == null)
					return this._backgroundAmbient;

				return this._background;
			}

			set
			{
				this._background = value;
			}
		}
		#endregion //Background

		#region FontBold
		/// <summary>
		/// Gets / sets the Bold state of the text.
		/// </summary>
		public bool FontBold
		{
			get
			{
				if (this._fontBold == null)
					return this._fontBoldAmbient;

				return this._fontBold.Value;
			}

			set
			{
				this._fontBold = value;
				// Font setters drop the cached MeasureHelper so the next measurement picks the
				// helper for the new font. Brush setters leave it alone because colours do not
				// affect size.
				this._measureHelper = null;
			}
		}
		#endregion //FontBold

		#region FontItalic
		/// <summary>
		/// Gets / sets the Italic state of the text.
		/// </summary>
		public bool FontItalic
		{
			get
			{
				if (this._fontItalic == null)
					return this._fontItalicAmbient;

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
		/// Gets / sets the text font family.
		/// </summary>
		public FontFamily FontFamily
		{
			get
			{
				if (this._fontFamily == null)
					return this._fontFamilyAmbient;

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
		/// Get / sets the text font size.
		/// </summary>
		public double FontSize
		{
			get
			{
				if (double.IsNaN(this._fontSize))
					return this._fontSizeAmbient;

				return this._fontSize;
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
		/// Gets the resolved <see cref="FontStyle"/> for use in <see cref="FormattedText"/>.
		/// </summary>
		public FontStyle FontStyle
		{
			get
			{
				return TextDocumentAppearance.FontStyleFromIsItalic(this.FontItalic);
			}
		}
		#endregion //FontStyle

		#region FontWeight
		/// <summary>
		/// Gets the resolved <see cref="FontWeight"/> for use in <see cref="FormattedText"/>.
		/// </summary>
		public FontWeight FontWeight
		{
			get
			{
				return TextDocumentAppearance.FontWeightFromIsBold(this.FontBold);
			}
		}
		#endregion //FontWeight

		#region Foreground
		/// <summary>
		/// Gets / sets the text foreground brush.
		/// </summary>
		public Brush Foreground
		{
			get
			{
				if (this._foreground == null)
					return this._foregroundAmbient;

				return this._foreground;

			}

			set
			{
				this._foreground = value;
			}
		}
		#endregion //Foreground

		#region Typeface

		/// <summary>
		/// Gets the related <see cref="Typeface"/> for a given appearance.
		/// </summary>
		public Typeface Typeface
		{
			get
			{
				return this.MeasureHelper.Typeface;
			}
		}

		#endregion //Typeface

		#endregion Public Properties

		#region Internal Properties

		#region FixedCharacterSize
		internal Size FixedCharacterSize
		{
			get
			{
				return this.MeasureHelper.FixedCharacterSize;
			}
		}
		#endregion // FixedCharacterSize

		#region IsBackgroundSet
		internal bool IsBackgroundSet
		{
			get
			{
				return this._background != null;
			}
		}
		#endregion //IsBackgroundSet

		#region IsFontBoldSet
		internal bool IsFontBoldSet
		{
			get
			{
				return this._fontBold != null;
			}
		}
		#endregion //IsFontBoldSet

		#region IsFontFontFamilySet
		internal bool IsFontFontFamilySet
		{
			get
			{
				return this._fontFamily != null;
			}
		}
		#endregion //IsFontFontFamilySet

		#region IsFontFixedSize
		internal bool IsFontFixedSize
		{
			get
			{
				return this.MeasureHelper.IsFontFixedSize;
			}
		}
		#endregion // IsFontFixedSize

		#region IsFontItalicSet
		internal bool IsFontItalicSet
		{
			get
			{
				return this._fontItalic != null;
			}
		}
		#endregion //IsFontItalicSet

		#region IsFontSizeSet
		internal bool IsFontSizeSet
		{
			get
			{
				return !double.IsNaN(this._fontSize);
			}
		}
		#endregion //IsFontSizeSet

		#region IsForegroundSet
		internal bool IsForegroundSet
		{
			get
			{
				return this._foreground != null;
			}
		}
		#endregion //IsForegroundSet


		#region MeasureHelpersCache
		/// <summary>
		/// Held by a WeakReference, so the garbage collector may discard the whole cache. It is
		/// then recreated empty.
		/// </summary>
		internal static Dictionary<string, MeasureHelper> MeasureHelpersCache
		{
			get
			{
				Dictionary<string, MeasureHelper> cache = null;
				if (s_measureHelpersCache != null)
					cache = Synetors.CoreUtilities.GetWeakReferenceTargetSafe(s_measureHelpersCache) as Dictionary<string, MeasureHelper>;

				// The target is read once into a local, so the returned dictionary stays
				// referenced while callers use it.
				if (cache == null)
				{
					cache = new Dictionary<string, MeasureHelper>(5);
					s_measureHelpersCache = new WeakReference(cache);
				}

				return cache;
			}
		}
		#endregion // MeasureHelpersCache

		#endregion Internal Properties

		#region Private Properties

		#region MeasureHelper
		MeasureHelper MeasureHelper
		{
			get
			{
				if (this._measureHelper == null)
				{
					// The key is family, size and the bold and italic flags. For example, Consolas
					// at size 12, bold, not italic gives "Consolas1210". Appearances with equal
					// fonts share one helper.
					StringBuilder sb = new StringBuilder(20);
					sb.Append(this.FontFamily);
					sb.Append(this.FontSize.ToString());
					sb.Append(this.FontBold	? "1" : "0");
					sb.Append(this.FontItalic ? "1" : "0");

					string key = sb.ToString();
					Dictionary<string, MeasureHelper> cache = MeasureHelpersCache;

					if (cache.ContainsKey(key))
					{
						this._measureHelper = cache[key];
					}
					else
					{
						MeasureHelper mh = new MeasureHelper(this.FontBold, this.FontItalic, 
							this.FontFamily, this.FontSize);

						cache.Add(key, mh);

						this._measureHelper = mh;
					}

				}

				return this._measureHelper;
			}
		}
		#endregion // MeasureHelper

		#endregion Private Properties

		#endregion Properties

		#region Methods

		#region Public Methods

		#region CloneFrom
		/// <summary>
		/// Clones an existing <see cref="TextDocumentAppearance"/> to a new instance.
		/// </summary>
		/// <param name="fromAppearance">The appearance whose explicitly set values are copied.</param>
		/// <returns>A new <see cref="TextDocumentAppearance"/> instance.</returns>
		internal static TextDocumentAppearance CloneFrom(TextDocumentAppearance fromAppearance)
		{
			TextDocumentAppearance ta = new TextDocumentAppearance();

			TextDocumentAppearance.SetPropertiesHelper(ta, fromAppearance);

			return ta;
		}
		#endregion //CloneFrom

		#region GetStringSize

		internal Size GetStringSize(string text)
		{
			return GetStringSize(text, true);
		}

		internal Size GetStringSize(string text, bool useCachedFixedCharacterSizeIfFontIsFixed)
		{
			return this.MeasureHelper.GetStringSize(text, useCachedFixedCharacterSizeIfFontIsFixed);
		}

		#endregion // GetStringSize

		#region GetCharacterPairKerningAdjustment
		internal double GetCharacterPairKerningAdjustment(char char1, char char2)
		{
			return this.MeasureHelper.GetCharacterPairKerningAdjustment(
				char1, 
				char2);

		}
		#endregion // GetCharacterPairKerningAdjustment

		#region IsBoldFromFontWeight
		internal static bool IsBoldFromFontWeight(FontWeight fontWeight)
		{
			return fontWeight == FontWeights.Bold;
		}
		#endregion //IsBoldFromFontWeight

		#region IsItalicFromFontStyle
		internal static bool IsItalicFromFontStyle(FontStyle fontStyle)
		{
			return fontStyle == FontStyles.Italic;
		}
		#endregion //IsItalicFromFontStyle

		#region IsSameAs
		internal bool IsSameAs(TextDocumentAppearance appearance)
		{
			// Brushes and FontFamily are compared by reference, so equal-looking brushes from
			// different instances count as different.
			return  this.Background == appearance.Background &&
					this.FontBold == appearance.FontBold &&
					this.FontItalic == appearance.FontItalic &&
					this.FontFamily == appearance.FontFamily &&
					this.FontSize == appearance.FontSize &&
					this.FontStyle == appearance.FontStyle &&
					this.FontWeight == appearance.FontWeight &&
					this.Foreground == appearance.Foreground;
		}
		#endregion //IsSameAs

		#region FontWeightFromIsBold
		internal static FontWeight FontWeightFromIsBold(bool isBold)
		{
			return (isBold) ? FontWeights.Bold : FontWeights.Normal;
		}
		#endregion //FontWeightFromIsBold

		#region FontStyleFromIsItalic
		internal static FontStyle FontStyleFromIsItalic(bool isItalic)
		{
			return (isItalic) ? FontStyles.Italic : FontStyles.Normal;
		}
		#endregion //FontStyleFromIsItalic

		#region MergeAppearance
		internal TextDocumentAppearance MergeAppearance(TextDocumentAppearance appearanceToMerge)
		{
			// A null argument returns this very instance, not a copy.
			if (appearanceToMerge == null)
				return this;

			// Starts from this appearance's explicitly set values, then lets the explicitly set
			// values of appearanceToMerge override them. Ambient values are not copied.
			TextDocumentAppearance mergedTextDocumentAppearance = TextDocumentAppearance.CloneFrom(this);

			TextDocumentAppearance.SetPropertiesHelper(mergedTextDocumentAppearance, appearanceToMerge);

			return mergedTextDocumentAppearance;
		}
		#endregion //MergeAppearance

		#region OnAmbientPropertyChanged
		internal void OnAmbientPropertyChanged(AmbientPropertyManager ambientPropertyManager)
		{
			this._fontFamilyAmbient = ambientPropertyManager.FontFamily;
			this._fontSizeAmbient = ambientPropertyManager.FontSize;
			this._fontItalicAmbient = TextDocumentAppearance.IsItalicFromFontStyle(ambientPropertyManager.FontStyle);
			this._fontBoldAmbient = TextDocumentAppearance.IsBoldFromFontWeight(ambientPropertyManager.FontWeight);
			this._foregroundAmbient = ambientPropertyManager.Foreground;
			this._backgroundAmbient = ambientPropertyManager.Background;
			// Ambient font values can change the resolved font, so the cached helper is discarded.
			this._measureHelper = null;
		}
		#endregion //OnAmbientPropertyChanged

		#endregion Public Methods

		#region Private Methods

		#region SetPropertiesHelper
		private static void SetPropertiesHelper(TextDocumentAppearance targetAppearance, TextDocumentAppearance sourceAppearance)
		{
			if (sourceAppearance.IsFontBoldSet == true)
				targetAppearance.FontBold = sourceAppearance.FontBold;

			if (sourceAppearance.IsFontItalicSet == true)
				targetAppearance.FontItalic = sourceAppearance.FontItalic;

			if (sourceAppearance.IsFontFontFamilySet == true)
				targetAppearance.FontFamily = sourceAppearance.FontFamily;

			if (sourceAppearance.IsFontSizeSet == true)
				targetAppearance.FontSize = sourceAppearance.FontSize;

			if (sourceAppearance.IsForegroundSet == true)
				targetAppearance.Foreground = sourceAppearance.Foreground;

			if (sourceAppearance.IsBackgroundSet == true)
				targetAppearance.Background = sourceAppearance.Background;
		}
		#endregion //SetPropertiesHelper

		#endregion Private Methods

		#endregion //Methods

	}

	internal class MeasureHelper
	{
		#region Member Variables
		private bool _fontBold;
		private bool _fontItalic;
		private FontFamily _fontFamily;
		private double _fontSize;
		private bool _isFontFixedSize;
		private Size _fixedCharacterSize;
		private TextBlock _measuringTextBlock;
		/// <summary>
		/// Caches the printable ASCII range: 127 - 32 + 1 = 96 slots, which matches CACHE_SIZE.
		/// </summary>
		private readonly char LOWCHAR = ' ';
		private readonly char HIGHCHAR = (char)127;
		private readonly int CACHE_SIZE = 96;
		private double[] _cachedWidths;
		private double _cachedHeight;
		private Dictionary<Tuple<char,char>,float> _characterPairKerningAdjustments;
		private HashSet<Tuple<char, char>> _characterPairsWithNoKerningAdjustments;
		private Typeface _typeface;
		#endregion //Member Variables

		#region Constructor
		internal MeasureHelper(bool fontBold, bool fontItalic, FontFamily fontFamily, double fontSize)
		{
			this._fontBold = fontBold;
			this._fontItalic = fontItalic;
			this._fontFamily = fontFamily;
			this._fontSize = fontSize;

			this.UpdateFixedWidthInfo();
		}
		#endregion // Constructor

		#region Properties
		internal Size FixedCharacterSize
		{
			get
			{
				return this._fixedCharacterSize;
			}
		}

		internal bool IsFontFixedSize
		{
			get
			{
				return this._isFontFixedSize;
			}
		}

		internal Typeface Typeface
		{
			get
			{
				if (this._typeface == null)
					this._typeface = new System.Windows.Media.Typeface(
						this._fontFamily,
						TextDocumentAppearance.FontStyleFromIsItalic(this._fontItalic),
						TextDocumentAppearance.FontWeightFromIsBold(this._fontBold),
						FontStretches.Normal);

				return this._typeface;
			}
		}

		#region CachedWidths

		private double[] CachedWidths
		{
			get
			{
				if (this._cachedWidths == null)
				{
					this._cachedWidths = new double[CACHE_SIZE];

					// cache each of the 96 ASCII characters
					Size sz = Size.Empty;
					int i = 0;
					string s = null;

					// Each character is measured as a run of 30 and divided by 30. This spreads
					// out per-string rounding and side bearings; a run 240 wide gives 8 per
					// character.
					for (int j = LOWCHAR; j <= HIGHCHAR; j++)
					{
						s = string.Empty;
						s = s.PadRight(30, (char)j);
						sz = this.MeasureText(s);

						this._cachedWidths[i] = sz.Width / (double)30;

						// Every iteration overwrites this value, so the height kept is the one
						// measured for the last character.
						this._cachedHeight = sz.Height;

						i++;
					}
				}
									
				return this._cachedWidths;
			}
		}

		#endregion // CachedWidths

		#region CharacterPairKerningAdjustments

		private Dictionary<Tuple<char, char>, float> CharacterPairKerningAdjustments
		{
			get
			{
				if (this._characterPairKerningAdjustments == null)
					this._characterPairKerningAdjustments = new Dictionary<Tuple<char, char>, float>(100);

				return this._characterPairKerningAdjustments;
			}
		}

		#endregion // CharacterPairKerningAdjustments

		#region CharacterPairsWithNoKerningAdjustments

		private HashSet<Tuple<char, char>> CharacterPairsWithNoKerningAdjustments
		{
			get
			{
				if (this._characterPairsWithNoKerningAdjustments == null)
					this._characterPairsWithNoKerningAdjustments = new HashSet<Tuple<char, char>>();

				return this._characterPairsWithNoKerningAdjustments;
			}
		}

		#endregion // CharacterPairsWithNoKerningAdjustments

		#region MeasuringTextBlock

		private TextBlock MeasuringTextBlock
		{
			get
			{
				if ( this._measuringTextBlock == null)
				{
					this._measuringTextBlock = new TextBlock();
					this._measuringTextBlock.FontFamily = this._fontFamily;
					this._measuringTextBlock.FontSize = this._fontSize;
					this._measuringTextBlock.FontWeight = TextDocumentAppearance.FontWeightFromIsBold(this._fontBold);
					this._measuringTextBlock.FontStyle = TextDocumentAppearance.FontStyleFromIsItalic(this._fontItalic);
				}

				return this._measuringTextBlock;
			}
		}
		#endregion

		#endregion // Properties

		#region Methods
		internal double GetCharacterPairKerningAdjustment(char char1, char char2)
		{
			// if the font is fixed then the characters don't need adjustment
			if (this.IsFontFixedSize == true)
				return 0d;

			// new up our type safe key
			Tuple<char, char> cpk = new Tuple<char, char>(char1, char2);

			// Checks the larger set first, so the common answer is found with one lookup.
			if (this.CharacterPairsWithNoKerningAdjustments.Count > this.CharacterPairKerningAdjustments.Count)
			{
				// Since we have more character pair keys in our no-kerning-adjustment set
				// we'll check that side first
				if (this.CharacterPairsWithNoKerningAdjustments.Contains(cpk))
					return 0d;
				else if (this.CharacterPairKerningAdjustments.Keys.Contains(cpk))
					return Convert.ToDouble(this.CharacterPairKerningAdjustments[cpk]);
			}
			else
			{
				// Since we have more character pair keys in our kerning-adjustment set
				// we'll check that side first
				if (this.CharacterPairKerningAdjustments.Keys.Contains(cpk))
					return Convert.ToDouble(this.CharacterPairKerningAdjustments[cpk]);
				else if (this.CharacterPairsWithNoKerningAdjustments.Contains(cpk))
					return 0d;
			}

			double widthOfChar1Char2TogetherInPixels;
			double widthOfChar1InPixels;
			double widthOfChar2InPixels;
			double kerningAdjustment;

			widthOfChar1Char2TogetherInPixels =
				this.GetStringSize(string.Concat(char1, char2)).Width;

			widthOfChar1InPixels =
				this.GetStringSize(char1.ToString()).Width;

			widthOfChar2InPixels =
				this.GetStringSize(char2.ToString()).Width;

			// Kerning equals the sum of the separate widths minus the width measured together. For
			// example, 7 + 6 - 12 gives 1. Only positive values are cached as adjustments, and
			// anything 0 or below is recorded as "none" and returned as 0.
			kerningAdjustment = (widthOfChar1InPixels + widthOfChar2InPixels) -
				widthOfChar1Char2TogetherInPixels;

			// if there is a kerning adjustment, we want to cache it.  Otherwise, we want to cache a set 
			// containing character pairs with no kerning adjustment
			if (kerningAdjustment > 0)
			{
				this.CharacterPairKerningAdjustments.Add(cpk, (float)kerningAdjustment);

				return kerningAdjustment;
			}
			else
			{
				this.CharacterPairsWithNoKerningAdjustments.Add(cpk);
			}

			return 0d;
		}

		internal Size GetStringSize(string text)
		{
			return GetStringSize(text, true);
		}

		internal Size GetStringSize(string text, bool useCachedFixedCharacterSizeIfFontIsFixed)
		{
			if (string.IsNullOrEmpty(text) == true)
				return new Size();

			// don't trust the isfixedsize info of a font if the string contains non-ascii characters
			bool isFontFixedSizeAndStingDoesNotContainUnicodeChars = this.IsFontFixedSize;

			// Characters above 0xFF anywhere other than the trimmed ends rule out the fixed-width
			// shortcut.
			if (isFontFixedSizeAndStingDoesNotContainUnicodeChars == true)
				isFontFixedSizeAndStingDoesNotContainUnicodeChars = !ContainsUnicodeCharacters(text);

			if (isFontFixedSizeAndStingDoesNotContainUnicodeChars == true)
			{
				if (useCachedFixedCharacterSizeIfFontIsFixed)
				{
					// if the font is fixed width, we can get the result by multiplying the string length
					// with the known fixed size
					return new Size(text.Length * this.FixedCharacterSize.Width, this.FixedCharacterSize.Height);
				}

			}

			// Single printable ASCII characters are answered from the per-character cache instead
			// of a new measurement.
			if (isFontFixedSizeAndStingDoesNotContainUnicodeChars == false && text.Length == 1)
			{
				char c = text[0];

				// compare to our constants instead of using the MathUtility method
				// for the fastest performance
				if (c >= LOWCHAR && c <= HIGHCHAR)
				{
					return new Size(this.CachedWidths[this.CacheIndexFromChar(c)], this._cachedHeight);
				}
			}

			return this.MeasureText(text);
		}

		private int CacheIndexFromChar(char c)
		{
			return c - this.LOWCHAR;
		}

		private static bool ContainsUnicodeCharacters(string text)
		{
			// Only leading and trailing whitespace is trimmed; interior characters are all
			// checked.
			var trimmedText = text.Trim();

			for (int i = 0; i < trimmedText.Length; i++)
			{
				// The assumption we're making is that the font is fixed character
				// width, so if we find a character larger than a single byte, than
				// we need to perform a more specific text measure
				if (trimmedText[i] > 0xff)
					return true;
			}

			return false;
		}

		private FormattedText GetFormattedTextHelper(string text)
		{
			var formattedText = new FormattedText(text,
				System.Globalization.CultureInfo.CurrentUICulture,
				FlowDirection.LeftToRight,
				this.Typeface,
				this._fontSize,
				// the result of FormattedText should be the same for any brush, but the 
				// third overload of the constructor forces us to pass one so it is a static
				// instance of a trivial brush, something we can reuse.
				s_dummyBrush);

			// apparently the 'typeface' of the font doesn't include if the character is 
			// italicized or bold, so we need to set these values explicitly.
			if (this._fontItalic)
			   formattedText.SetFontStyle(System.Windows.FontStyles.Italic);

			if (this._fontBold)
				formattedText.SetFontWeight(System.Windows.FontWeights.Bold);

			return formattedText;
		}

		private Size MeasureText(string text)
		{
			var formattedText = this.GetFormattedTextHelper(text);

			// Uses the taller of the ink extent and the line height, so glyphs that extend beyond
			// the line box are not clipped. Trailing spaces count toward the width.
			return new Size(formattedText.WidthIncludingTrailingWhitespace,
				Math.Max(formattedText.Extent, formattedText.Height));
		}

		private void UpdateFixedWidthInfo()
		{
			var wSize = this.MeasureText("W");
			var periodSize = this.MeasureText(".");

			// A font counts as fixed-width when "W" and "." measure exactly the same width.
			this._isFontFixedSize = wSize.Width == periodSize.Width;

			// The size is left as zero when the font is not fixed-width, so FixedCharacterSize is
			// meaningful only when IsFontFixedSize is true.
			this._fixedCharacterSize = (_isFontFixedSize) ? wSize : new Size();
		}
		#endregion // Methods

		#region Static Vars

		/// <summary>
		/// A ThreadStatic field initializer runs only on the first thread that touches the class.
		/// Other threads see null here.
		/// </summary>
		[ThreadStatic]
		private static SolidColorBrush s_dummyBrush = System.Windows.Media.Brushes.Black;

		#endregion // Static Vars
	}
}
