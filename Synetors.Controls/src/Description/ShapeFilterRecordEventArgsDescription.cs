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
	/// Describes state of a ShapeFilterRecordEventArgs type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class ShapeFilterRecordEventArgsDescription : Description
	{
		/// <summary>
		/// Nested description; its type is registered by this args type's metadata.
		/// </summary>
		private ShapefileRecordDescription _record;
		private bool _shouldInclude;

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "ShapeFilterRecordEventArgs";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="ShapeFilterRecordEventArgsDescription"/>
		/// </summary>
        public ShapeFilterRecordEventArgsDescription() : base()
		{
		}
		/// <summary>
		/// Gets / sets the 'Record' value.
		/// </summary>
		[ClientName("record")]
		public ShapefileRecordDescription Record
		{
			get
			{
				return this._record;
			}
			set
			{
				this._record = value;
				this.MarkDirty("Record");
			}
		}

		/// <summary>
		/// Gets / sets the 'ShouldInclude' value.
		/// </summary>
		[ClientName("shouldInclude")]
		public bool ShouldInclude
		{
			get
			{
				return this._shouldInclude;
			}
			set
			{
				// Stored and marked as set; the outcome of the filter is read from this value.
				this._shouldInclude = value;
				this.MarkDirty("ShouldInclude");
			}
		}
	}
}
