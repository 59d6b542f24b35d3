/*
 * Holds a chart selection as three settable values: an item of any type, a series reference string
 * and a series matcher description. Each setter stores the value before calling MarkDirty with the
 * property's C# name rather than its client name.
 */
namespace Synetors.Controls.Description
{
    using System;

using System.Runtime.CompilerServices;

    [DontHide]
	[DontObfuscate]
	public class ChartSelectionDescription : Description
    {
		private object _item;
		private string _seriesRef;
		private SeriesMatcherDescription _matcher;

		public virtual string Type
        {
            get
            {
				return "ChartSelection";
            }
        }

		[ClientName("item")]
		public object Item
		{
			get
			{
				return _item;
			}

			set
			{
				_item = value;
				MarkDirty("Item");
			}
		}

		[ClientName("seriesRef")]
		public string SeriesRef
		{
			get
			{
				return _seriesRef;
			}

			set
			{
				_seriesRef = value;
				MarkDirty("SeriesRef");
			}
		}

		[ClientName("matcher")]
		public SeriesMatcherDescription Matcher
		{
			get
			{
				return _matcher;
			}

			set
			{
				_matcher = value;
				MarkDirty("Matcher");
			}
		}

		/// <summary>
		/// The alias equals the Type string "ChartSelection".
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ChartSelection";
    }
}
