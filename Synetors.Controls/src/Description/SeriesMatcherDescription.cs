using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.ComponentModel.Design;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Markup;
using Synetors.Windows.Chart;
using Synetors.Controls.Charts;
using Synetors.AutomationPeers;
using System.Windows.Controls.Primitives;
using Synetors.Windows.Shapes;
using Synetors.Controls.Primitives;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Drawing;
using Synetors.Controls.Maps;
using System.Windows.Controls.DataVisualization;
using Synetors.Windows.DataVisualization;
using Synetors.Windows.DataVisualization.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes state of a SeriesMatcher type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class SeriesMatcherDescription : Description
	{
		/// <summary>
		/// Backing fields hold the raw values; only the property setters mark a change.
		/// </summary>
		private string _title;
		private int _index;
		private string _memberPathType;
		private string _memberPath;
		/// <summary>
		/// Flags this type to be exchanged by value under the alias below; the metadata lists the
		/// flag as a Boolean.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "SeriesMatcher";

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// Must match the name used for the factory and metadata registration, or
				// deserialized data will not find this type.
				return "SeriesMatcher";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="SeriesMatcherDescription"/>
		/// </summary>
        public SeriesMatcherDescription() : base()
		{
		}
		/// <summary>
		/// Gets / sets the 'Title' value.
		/// </summary>
		[ClientName("title")]
		public string Title
		{
			get
			{
				return this._title;
			}
			set
			{
				// The setter marks the member dirty even when the new value equals the old one.
				this._title = value;
				this.MarkDirty("Title");
			}
		}

		/// <summary>
		/// Gets / sets the 'Index' value.
		/// </summary>
		[ClientName("index")]
		public int Index
		{
			get
			{
				return this._index;
			}
			set
			{
				// Stored as a plain int; the metadata declares it as "Number:int" so other
				// platforms keep it integral.
				this._index = value;
				this.MarkDirty("Index");
			}
		}

		/// <summary>
		/// Gets / sets the 'MemberPathType' value.
		/// </summary>
		[ClientName("memberPathType")]
		public string MemberPathType
		{
			get
			{
				return this._memberPathType;
			}
			set
			{
				this._memberPathType = value;
				this.MarkDirty("MemberPathType");
			}
		}

		/// <summary>
		/// Gets / sets the 'MemberPath' value.
		/// </summary>
		[ClientName("memberPath")]
		public string MemberPath
		{
			get
			{
				return this._memberPath;
			}
			set
			{
				this._memberPath = value;
				this.MarkDirty("MemberPath");
			}
		}
	}
}
