/*
 * Holds the title and legend flag of a query builder header. Each setter stores the value and then
 * calls MarkDirty with its own property name, which is the key the metadata uses for that entry.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebQueryBuilderHeaderDescription : Description
	{
		#region Properties

		#region Type
		/// <summary>
		/// Matches the key WebQueryBuilderHeaderDescriptionMetadata uses to register this class's
		/// constructor and its metadata.
		/// </summary>
		public virtual string Type { get { return "WebQueryBuilderHeader"; } }
		#endregion Type

		#region Title

		private string _title;

		/// <summary>
		/// [Type - string] 
		/// </summary>
		[ClientName("title")]
		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
				MarkDirty("Title");
			}
		}
		#endregion Title

		#region ShowLegend

		private bool _showLegend;

		/// <summary>
		/// [Type - boolean] 
		/// </summary>
		[ClientName("showLegend")]
		public bool ShowLegend
		{
			get { return _showLegend; }
			set
			{
				_showLegend = value;
				MarkDirty("ShowLegend");
			}
		}
		#endregion ShowLegend

		#endregion Properties
	}
}
