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
	/// Describes state of a ShapeDataSource type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class ShapeDataSourceDescription : Description
	{
		/// <summary>
		/// Three event references are kept in fields that lack the "Ref" suffix of their
		/// properties.
		/// </summary>
		private RectDescription _worldRect;
		private RectDescription _computedWorldRect;
		private bool _deferImportCompleted;
		private string _shapefileSource;
		private string _databaseSource;
		private string _importPending;
		private string _importCompleted;
		private string _filter;

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// Must match the registration key in ShapeDataSourceDescriptionMetadata.
				return "ShapeDataSource";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="ShapeDataSourceDescription"/>
		/// </summary>
        public ShapeDataSourceDescription() : base()
		{
		}
		/// <summary>
		/// Gets / sets the 'WorldRect' value.
		/// </summary>
		[ClientName("worldRect")]
		public RectDescription WorldRect
		{
			get
			{
				return this._worldRect;
			}
			set
			{
				// WorldRect and ComputedWorldRect are stored independently; nothing here derives
				// one from the other.
				this._worldRect = value;
				this.MarkDirty("WorldRect");
			}
		}

		/// <summary>
		/// Gets / sets the 'ComputedWorldRect' value.
		/// </summary>
		[ClientName("computedWorldRect")]
		public RectDescription ComputedWorldRect
		{
			get
			{
				return this._computedWorldRect;
			}
			set
			{
				this._computedWorldRect = value;
				this.MarkDirty("ComputedWorldRect");
			}
		}

		/// <summary>
		/// Gets / sets the 'DeferImportCompleted' value.
		/// </summary>
		[ClientName("deferImportCompleted")]
		public bool DeferImportCompleted
		{
			get
			{
				return this._deferImportCompleted;
			}
			set
			{
				this._deferImportCompleted = value;
				this.MarkDirty("DeferImportCompleted");
			}
		}

		/// <summary>
		/// Gets / sets the 'ShapefileSource' value.
		/// </summary>
		[ClientName("shapefileSource")]
		public string ShapefileSource
		{
			get
			{
				return this._shapefileSource;
			}
			set
			{
				this._shapefileSource = value;
				this.MarkDirty("ShapefileSource");
			}
		}

		/// <summary>
		/// Gets / sets the 'DatabaseSource' value.
		/// </summary>
		[ClientName("databaseSource")]
		public string DatabaseSource
		{
			get
			{
				return this._databaseSource;
			}
			set
			{
				this._databaseSource = value;
				this.MarkDirty("DatabaseSource");
			}
		}

		/// <summary>
		/// Gets / sets the 'ImportPendingRef' value.
		/// </summary>
		[NativeProperty()]
		[ClientName("importPendingRef")]
		public string ImportPendingRef
		{
			// A native property holding an event reference string; its metadata binds it to the
			// importPending handler.
			get
			{
				return this._importPending;
			}
			set
			{
				// Marked dirty under the property name "ImportPendingRef", not under the field
				// name.
				this._importPending = value;
				this.MarkDirty("ImportPendingRef");
			}
		}

		/// <summary>
		/// Gets / sets the 'ImportCompletedRef' value.
		/// </summary>
		[NativeProperty()]
		[ClientName("importCompletedRef")]
		public string ImportCompletedRef
		{
			// Marks the importCompleted event reference, which uses the same
			// AsyncCompletedEventArgs type as ImportPendingRef.
			get
			{
				return this._importCompleted;
			}
			set
			{
				this._importCompleted = value;
				this.MarkDirty("ImportCompletedRef");
			}
		}

		/// <summary>
		/// Gets / sets the 'FilterRef' value.
		/// </summary>
		[NativeProperty()]
		[ClientName("filterRef")]
		public string FilterRef
		{
			// The reference to the filter event handler; each invocation passes a
			// ShapeFilterRecordEventArgs.
			get
			{
				return this._filter;
			}
			set
			{
				this._filter = value;
				this.MarkDirty("FilterRef");
			}
		}
	}
}
