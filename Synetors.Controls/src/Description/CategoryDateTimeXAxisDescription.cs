/*
 * Holds the settings of a category date-time x axis as plain backing fields. Each setter stores
 * the value and then calls MarkDirty with the property's own name. Type returns
 * "CategoryDateTimeXAxis", the same name under which CategoryDateTimeXAxisDescriptionMetadata
 * registers this class's constructor and metadata, so the two must stay equal.
 */
#pragma warning disable 219, 162

using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	 [DontHideAttribute]
	 [DontObfuscateAttribute]
	 public  class CategoryDateTimeXAxisDescription : TimeAxisBaseDescription
	 {
		 public CategoryDateTimeXAxisDescription() { }
		 /// <summary>
		 /// Changing this string without changing the key used in
		 /// CategoryDateTimeXAxisDescriptionMetadata.Register would make the names no longer match.
		 /// </summary>
		 public override string Type
		 {
			 get
			 {
				 return "CategoryDateTimeXAxis";
			 }
		 }
		 bool _unevenlySpacedLabels;
		[ClientName("unevenlySpacedLabels")]
		public bool UnevenlySpacedLabels
		{
			get{
				return _unevenlySpacedLabels;
			}
			set
			{
				_unevenlySpacedLabels = value;
				// No equality check is made, so setting the same value again still calls
				// MarkDirty.
				this.MarkDirty("UnevenlySpacedLabels");
			}
		}
		 string _displayType;
		[ClientName("displayType")]
		public string DisplayType
		{
			get{
				return _displayType;
			}
			set
			{
				_displayType = value;
				this.MarkDirty("DisplayType");
			}
		}
		 /// <summary>
		 /// The metadata gives Interval and MinorInterval a TimespanTransform prefix for some
		 /// platforms, but here they are held as plain long values.
		 /// </summary>
		 long _interval;
		[ClientName("interval")]
		public long Interval
		{
			get{
				return _interval;
			}
			set
			{
				_interval = value;
				this.MarkDirty("Interval");
			}
		}
		 long _actualInterval;
		[ClientName("actualInterval")]
		public long ActualInterval
		{
			get{
				return _actualInterval;
			}
			set
			{
				_actualInterval = value;
				this.MarkDirty("ActualInterval");
			}
		}
		 long _minorInterval;
		[ClientName("minorInterval")]
		public long MinorInterval
		{
			get{
				return _minorInterval;
			}
			set
			{
				_minorInterval = value;
				this.MarkDirty("MinorInterval");
			}
		}
		 long _actualMinorInterval;
		[ClientName("actualMinorInterval")]
		public long ActualMinorInterval
		{
			get{
				return _actualMinorInterval;
			}
			set
			{
				_actualMinorInterval = value;
				this.MarkDirty("ActualMinorInterval");
			}
		}
		/// <summary>
		/// The field name drops the "Ref" suffix, but MarkDirty is given the full property name
		/// "ActualIntervalChangeRef".
		/// </summary>
		string _ActualIntervalChange;
		[NativeProperty()]
		[ClientName("actualIntervalChangeRef")]
		public string ActualIntervalChangeRef
		{
			get
			{
				return _ActualIntervalChange;
			}
			set
			{
				_ActualIntervalChange = value;
				this.MarkDirty("ActualIntervalChangeRef");
			}
		}
		string _ActualMinorIntervalChange;
		[NativeProperty()]
		[ClientName("actualMinorIntervalChangeRef")]
		public string ActualMinorIntervalChangeRef
		{
			get
			{
				return _ActualMinorIntervalChange;
			}
			set
			{
				_ActualMinorIntervalChange = value;
				this.MarkDirty("ActualMinorIntervalChangeRef");
			}
		}
	}
}
