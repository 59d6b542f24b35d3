/*
 * Describes a user annotation tooltip layer as four values on top of AnnotationLayerDescription: a
 * target series by name and by reference, a flag for unknown values, and an event reference for
 * content updates. Each setter stores the value and calls MarkDirty with the name used as the
 * metadata key.
 */
using System;
using System.ComponentModel;


using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
	using global::System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public class UserAnnotationToolTipLayerDescription : AnnotationLayerDescription
	{
		/// <summary>
		/// TargetSeriesName and TargetSeriesRef are stored separately, so setting one does not
		/// change or clear the other.
		/// </summary>
		private string _targetSeriesName;
		private string _targetSeriesRef;
		private bool _skipUnknownValues;
		private string _contentUpdating;

		public override string Type
		{
			get { return "UserAnnotationToolTipLayer"; }
		}

		public UserAnnotationToolTipLayerDescription()
		{
		}

		[ClientName("targetSeriesName")]
		public string TargetSeriesName
		{
			get
			{
				return _targetSeriesName;
			}
			set
			{
				_targetSeriesName = value;
				this.MarkDirty("TargetSeriesName");
			}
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

		[ClientName("skipUnknownValues")]
		public bool SkipUnknownValues
		{
			get
			{
				return _skipUnknownValues;
			}
			set
			{
				_skipUnknownValues = value;
				this.MarkDirty("SkipUnknownValues");
			}
		}

		/// <summary>
		/// Backed by _contentUpdating. The metadata names
		/// UserAnnotationToolTipContentUpdatingEventArgs as this event's arguments.
		/// </summary>
		[ClientName("contentUpdatingRef")]
		[NativeProperty()]
		public string ContentUpdatingRef
		{
			get
			{
				return _contentUpdating;
			}
			set
			{
				_contentUpdating = value;
				this.MarkDirty("ContentUpdatingRef");
			}
		}

	}
}
