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
	/// Describes state of a ShapefileRecord type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class ShapefileRecordDescription : Description
	{
		/// <summary>
		/// Holds a data reference string in place of the field values themselves.
		/// </summary>
		private string _fieldValuesRef;
		private RectDescription _bounds;

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// Must match the "ShapefileRecord" key used by the filter args metadata for its
				// Record member.
				return "ShapefileRecord";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="ShapefileRecordDescription"/>
		/// </summary>
        public ShapefileRecordDescription() : base()
		{
		}
		/// <summary>
		/// Gets / sets the 'FieldValuesRef' value.
		/// </summary>
		[ClientName("fieldValuesRef")]
		public string FieldValuesRef
		{
			get
			{
				return this._fieldValuesRef;
			}
			set
			{
				this._fieldValuesRef = value;
				this.MarkDirty("FieldValuesRef");
			}
		}

		/// <summary>
		/// Gets / sets the 'Bounds' value.
		/// </summary>
		[ClientName("bounds")]
		public RectDescription Bounds
		{
			get
			{
				return this._bounds;
			}
			set
			{
				// Null is stored as is; no empty rectangle is put in its place.
				this._bounds = value;
				this.MarkDirty("Bounds");
			}
		}
	}
}
