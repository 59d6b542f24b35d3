/*
 * Describes a trend line annotation layer as four settable values added on top of
 * AnnotationLayerDescription. Each setter stores its value and calls MarkDirty with the property
 * name that TrendLineLayerDescriptionMetadata uses as its key.
 */
using System;
using System.ComponentModel;



namespace Synetors.Controls.Description
{
	using global::System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public class TrendLineLayerDescription : AnnotationLayerDescription
	{
		private string _targetSeriesRef;
		private string _actualTargetSeriesRef;
		private string _trendLineType;
		private int _trendLinePeriod;

		/// <summary>
		/// Overrides the base Type so descriptions of this layer report "TrendLineLayer", the name
		/// the metadata class registers.
		/// </summary>
		public override string Type
		{
			get { return "TrendLineLayer"; }
		}

		public TrendLineLayerDescription()
		{
		}

		[ClientName("targetSeriesRef")]
		public string TargetSeriesRef
		{
			get
			{
				return _targetSeriesRef;
			}
			set
			{
				_targetSeriesRef = value;
				this.MarkDirty("TargetSeriesRef");
			}
		}

		[ClientName("actualTargetSeriesRef")]
		public string ActualTargetSeriesRef
		{
			get
			{
				return _actualTargetSeriesRef;
			}
			set
			{
				_actualTargetSeriesRef = value;
				this.MarkDirty("ActualTargetSeriesRef");
			}
		}

		/// <summary>
		/// Any string is accepted here; the known names appear only in the metadata's
		/// TrendLineType@names entry.
		/// </summary>
		[ClientName("trendLineType")]
		public string TrendLineType
		{
			get
			{
				return _trendLineType;
			}
			set
			{
				_trendLineType = value;
				this.MarkDirty("TrendLineType");
			}
		}

		/// <summary>
		/// Not range-checked, so zero or negative periods are stored as given.
		/// </summary>
		[ClientName("trendLinePeriod")]
		public int TrendLinePeriod
		{
			get
			{
				return _trendLinePeriod;
			}
			set
			{
				_trendLinePeriod = value;
				this.MarkDirty("TrendLinePeriod");
			}
		}

	}
}
