	/*
	 * Fills a combo editor with the choices for FontWeight, FontStyle, FontStretch or FontFamily
	 * properties. CreateItemsSource picks the list by the edited property's type and stores it in
	 * a per-thread dictionary, so later editors for that type on the same thread get the same list
	 * instance instead of a rebuilt one. Font families come from the system font set, sorted by
	 * Source. The other three lists are fixed sets of predefined WPF values. Any other type yields
	 * null.
	 */
	using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;

namespace Synetors.Controls.Editors.Primitives
{
	internal class PropertyGridFontInfoEditor : PropertyGridComboEditorBase
	{
		#region Member variables

		// Cache the "enum values" so we don't have to re-populate them all the time.
		[ThreadStatic]
		private static Dictionary<Type, List<object>> s_enumValuesCache;

		#endregion // Member variables

		#region Base class overrides

		#region CreateItemsSource

		protected override List<object> CreateItemsSource()
		{
			List<object> itemsList;
			Type typeOfObject = this.PropertyItemToEdit.PropertyType;
			if (EnumValuesCache.TryGetValue(typeOfObject, out itemsList))
			{
				return itemsList;
			}

			itemsList = new List<object>();

			if (typeOfObject == typeof(FontWeight))
			{
				itemsList = this.GetFontWeights();
			}
			else if (typeOfObject == typeof(FontStyle))
			{
				itemsList = this.GetFontStyles();
			}
			else if (typeOfObject == typeof(FontStretch))
			{
				itemsList = this.GetFontStretches();
			}
			else if (typeOfObject == typeof(FontFamily))
			{
				itemsList = this.GetFontFamilies();
			}
			else
			{
				// Not cached, so an unsupported type is checked again on every call.
				return null;
			}

			// Add is reached only after TryGetValue missed on this thread's dictionary, so the key
			// is new.
			EnumValuesCache.Add(typeOfObject, itemsList);
			return itemsList;
		}

		#endregion //CreateItemsSource

		#endregion //Base class overrides

		#region Properties

		/// <summary>
		/// Created lazily in the getter because a ThreadStatic field starts null on every thread,
		/// whereas a field initializer would run only once.
		/// </summary>
		private static Dictionary<Type, List<object>> EnumValuesCache
		{
			get 
			{
				if ( null == s_enumValuesCache )
				{
					s_enumValuesCache = new Dictionary<Type, List<object>>(10);
				}
				return s_enumValuesCache; 
			}
		}

		#endregion //Properties

		#region Methods

		#region GetFontFamilies

		private List<object> GetFontFamilies()
		{
			// Sorting acts on this new list, not on the system font collection.
			var items = new List<object>(Fonts.SystemFontFamilies.Cast<object>().ToList<object>());

			// Do a simple sort on the font.source property
			items.Sort(new FontFamilyComparer());

			return items;
		}

		#endregion //GetFontFamilies

		#region GetFontStretches

		private List<object> GetFontStretches()
		{
			return new List<object>()
			{
				FontStretches.Condensed,
				FontStretches.Expanded,
				FontStretches.ExtraCondensed,
				FontStretches.ExtraExpanded,
				FontStretches.Normal,
				FontStretches.SemiCondensed,
				FontStretches.SemiExpanded,
				FontStretches.UltraCondensed,
				FontStretches.UltraExpanded,
			};
		}

		#endregion //GetFontStretches

		#region GetFontStyles

		private List<object> GetFontStyles()
		{
			return new List<object>()
			{
				FontStyles.Italic,
				FontStyles.Normal,
			};
		}

		#endregion //GetFontStyles

		#region GetFontWeights

		private List<object> GetFontWeights()
		{
			return new List<object>()
			{
				FontWeights.Black,
				FontWeights.Bold,
				FontWeights.ExtraBlack,
				FontWeights.ExtraBold,
				FontWeights.ExtraLight,
				FontWeights.Light,
				FontWeights.Medium,
				FontWeights.Normal,
				FontWeights.SemiBold,
				FontWeights.Thin,
			};
		}
		#endregion //GetFontWeights

		#endregion //Methods

		#region FontFamilyComparer Class

		private class FontFamilyComparer : IComparer<object>
		{
			#region IComparer<object> Members

			/// <summary>
			/// Orders families by Source using culture-sensitive string comparison, so "Arial"
			/// sorts before "Calibri". Anything that is not a FontFamily compares as equal.
			/// </summary>
			public int Compare(object x, object y)
			{
				FontFamily leftFF = x as FontFamily;
				FontFamily rightFF = y as FontFamily;

				if (leftFF != null && rightFF != null)
				{
					return leftFF.Source.CompareTo(rightFF.Source);
				}

				return 0;
			}

			#endregion
		}

		#endregion
	}
}
