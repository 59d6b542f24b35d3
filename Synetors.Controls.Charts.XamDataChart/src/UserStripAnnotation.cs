/*
 * Holds the settings of an annotation defined by a start and an end value, each with an optional
 * label, its own text, background and border brushes, and a display mode. Every setting is a
 * dependency property whose change callback passes the old and new value to RaisePropertyChanged
 * under the property's name. FromJsonProps reads a key only when it is present with the expected
 * JSON type, so absent keys keep their current values. ToJsonHelper writes a key only when its
 * value differs from the default: NaN numbers, null strings and brushes, and Auto display modes
 * are left out. Because an omitted key equals the default, a fresh instance read from that JSON
 * gets back each non-default number, label and mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using Synetors.Controls;
using Synetors.Controls.Description;

	

namespace Synetors.Controls.Charts
{
	[Widget]
	[DontObfuscate]
	
	public class UserStripAnnotation: UserShapeAnnotation
	{	internal const string StartValuePropertyName = "StartValue";
		/// <summary>
		/// NaN is the unset marker: ToJsonHelper skips it, and FromJsonProps replaces it only when
		/// startValue is a JSON number.
		/// </summary>
		public static readonly DependencyProperty StartValueProperty = DependencyProperty.Register("StartValue", typeof(double), typeof(UserStripAnnotation), new PropertyMetadata(Double.NaN, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("StartValue", e.OldValue, e.NewValue);
		}));

		[WidgetDefaultNumber(Double.NaN)]
		public double StartValue
		{
			get
			{
				return (double)GetValue(StartValueProperty);
			}
			set
			{
				SetValue(StartValueProperty, value);
			}
		}





		internal const string StartLabelPropertyName = "StartLabel";
		/// <summary>
		/// Null means no label. An empty string is still a label and is written to JSON.
		/// </summary>
		public static readonly DependencyProperty StartLabelProperty = DependencyProperty.Register("StartLabel", typeof(string), typeof(UserStripAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("StartLabel", e.OldValue, e.NewValue);
		}));

		[WidgetDefaultString("null")]
		public string StartLabel
		{
			get
			{
				return (string)GetValue(StartLabelProperty);
			}
			set
			{
				SetValue(StartLabelProperty, value);
			}
		}




		internal const string StartLabelColorPropertyName = "StartLabelColor";
		/// <summary>
		/// Null leaves the color unset and keeps the key out of JSON. A non-null brush is stored
		/// there as a CSS color string through CSSColorUtil.
		/// </summary>
		public static readonly DependencyProperty StartLabelColorProperty = DependencyProperty.Register("StartLabelColor", typeof(Brush), typeof(UserStripAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("StartLabelColor", e.OldValue, e.NewValue);
		}));

		public Brush StartLabelColor
		{
			get
			{
				return (Brush)GetValue(StartLabelColorProperty);
			}
			set
			{
				SetValue(StartLabelColorProperty, value);
			}
		}


		internal const string StartLabelBackgroundPropertyName = "StartLabelBackground";
		/// <summary>
		/// Uses the same null-means-unset rule as StartLabelColor, under the startLabelBackground
		/// key.
		/// </summary>
		public static readonly DependencyProperty StartLabelBackgroundProperty = DependencyProperty.Register("StartLabelBackground", typeof(Brush), typeof(UserStripAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("StartLabelBackground", e.OldValue, e.NewValue);
		}));

		public Brush StartLabelBackground
		{
			get
			{
				return (Brush)GetValue(StartLabelBackgroundProperty);
			}
			set
			{
				SetValue(StartLabelBackgroundProperty, value);
			}
		}



		internal const string StartLabelBorderColorPropertyName = "StartLabelBorderColor";
		/// <summary>
		/// Uses the same null-means-unset rule, under the startLabelBorderColor key.
		/// </summary>
		public static readonly DependencyProperty StartLabelBorderColorProperty = DependencyProperty.Register("StartLabelBorderColor", typeof(Brush), typeof(UserStripAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("StartLabelBorderColor", e.OldValue, e.NewValue);
		}));

		public Brush StartLabelBorderColor
		{
			get
			{
				return (Brush)GetValue(StartLabelBorderColorProperty);
			}
			set
			{
				SetValue(StartLabelBorderColorProperty, value);
			}
		}


		
		internal const string EndValuePropertyName = "EndValue";
		/// <summary>
		/// Mirrors StartValue for the other edge. Nothing here checks that EndValue is greater than
		/// StartValue, so either order is stored as given.
		/// </summary>
		public static readonly DependencyProperty EndValueProperty = DependencyProperty.Register("EndValue", typeof(double), typeof(UserStripAnnotation), new PropertyMetadata(Double.NaN, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("EndValue", e.OldValue, e.NewValue);
		}));

		[WidgetDefaultNumber(Double.NaN)]
		public double EndValue
		{
			get
			{
				return (double)GetValue(EndValueProperty);
			}
			set
			{
				SetValue(EndValueProperty, value);
			}
		}



		internal const string EndLabelPropertyName = "EndLabel";
		/// <summary>
		/// Uses the same null-means-no-label rule as StartLabel.
		/// </summary>
		public static readonly DependencyProperty EndLabelProperty = DependencyProperty.Register("EndLabel", typeof(string), typeof(UserStripAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("EndLabel", e.OldValue, e.NewValue);
		}));

		[WidgetDefaultString("null")]
		public string EndLabel
		{
			get
			{
				return (string)GetValue(EndLabelProperty);
			}
			set
			{
				SetValue(EndLabelProperty, value);
			}
		}

		internal const string EndLabelColorPropertyName = "EndLabelColor";
		/// <summary>
		/// End-side counterpart of StartLabelColor, serialized under endLabelColor.
		/// </summary>
		public static readonly DependencyProperty EndLabelColorProperty = DependencyProperty.Register("EndLabelColor", typeof(Brush), typeof(UserStripAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("EndLabelColor", e.OldValue, e.NewValue);
		}));

		public Brush EndLabelColor
		{
			get
			{
				return (Brush)GetValue(EndLabelColorProperty);
			}
			set
			{
				SetValue(EndLabelColorProperty, value);
			}
		}

		internal const string EndLabelBackgroundPropertyName = "EndLabelBackground";
		/// <summary>
		/// End-side counterpart of StartLabelBackground, serialized under endLabelBackground.
		/// </summary>
		public static readonly DependencyProperty EndLabelBackgroundProperty = DependencyProperty.Register("EndLabelBackground", typeof(Brush), typeof(UserStripAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("EndLabelBackground", e.OldValue, e.NewValue);
		}));

		public Brush EndLabelBackground
		{
			get
			{
				return (Brush)GetValue(EndLabelBackgroundProperty);
			}
			set
			{
				SetValue(EndLabelBackgroundProperty, value);
			}
		}

		internal const string EndLabelBorderColorPropertyName = "EndLabelBorderColor";
		/// <summary>
		/// End-side counterpart of StartLabelBorderColor, serialized under endLabelBorderColor.
		/// </summary>
		public static readonly DependencyProperty EndLabelBorderColorProperty = DependencyProperty.Register("EndLabelBorderColor", typeof(Brush), typeof(UserStripAnnotation), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as UserStripAnnotation).RaisePropertyChanged("EndLabelBorderColor", e.OldValue, e.NewValue);
		}));

		public Brush EndLabelBorderColor
		{
			get
			{
				return (Brush)GetValue(EndLabelBorderColorProperty);
			}
			set
			{
				SetValue(EndLabelBorderColorProperty, value);
			}
		}

		internal const string StartValueDisplayModePropertyName = "StartValueDisplayMode";
		/// <summary>
		/// Registered with UserShapeAnnotation as the owner type, and its callback casts the sender
		/// to UserShapeAnnotation. Its default of Auto is the value that ToJsonHelper omits.
		/// </summary>
		public static readonly DependencyProperty StartValueDisplayModeProperty = DependencyProperty.Register("StartValueDisplayMode", typeof(DataAnnotationDisplayMode), typeof(UserShapeAnnotation), new PropertyMetadata(DataAnnotationDisplayMode.Auto
			,(sender, e) =>
		{
			(sender as UserShapeAnnotation).RaisePropertyChanged("StartValueDisplayMode", e.OldValue, e.NewValue);
		}));


		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopy]
		public DataAnnotationDisplayMode StartValueDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)GetValue(StartValueDisplayModeProperty);
			}
			set
			{
				SetValue(StartValueDisplayModeProperty, value);
			}
		}
		internal const string EndValueDisplayModePropertyName = "EndValueDisplayMode";
		/// <summary>
		/// Uses the same registration pattern and Auto default as StartValueDisplayMode.
		/// </summary>
		public static readonly DependencyProperty EndValueDisplayModeProperty = DependencyProperty.Register("EndValueDisplayMode", typeof(DataAnnotationDisplayMode), typeof(UserShapeAnnotation), new PropertyMetadata(DataAnnotationDisplayMode.Auto
			, (sender, e) =>
		{
			(sender as UserShapeAnnotation).RaisePropertyChanged("EndValueDisplayMode", e.OldValue, e.NewValue);
		}));


		[WidgetDefaultString("auto")]
		[SuppressWidgetMemberCopy]
		public DataAnnotationDisplayMode EndValueDisplayMode
		{
			get
			{
				return (DataAnnotationDisplayMode)GetValue(EndValueDisplayModeProperty);
			}
			set
			{
				SetValue(EndValueDisplayModeProperty, value);
			}
		}


		public UserStripAnnotation():base()
		{
			// Fixes the annotation kind as Strip for code that reads DataTarget.
			this.DataTarget = UserAnnotationTarget.Strip;
		}
		/// <summary>
		/// Lets Freezable cloning create an instance of this exact type.
		/// </summary>
		protected override System.Windows.Freezable CreateInstanceCore()
		{
			return new UserStripAnnotation();
		}
		internal override void FromJsonProps(JsonDictionaryObject obj)
		{
			// Base keys are applied first, then this class's keys. Each key is guarded by
			// HasNumber or HasString, so a missing key, or one holding another JSON type, leaves
			// that property untouched.
			base.FromJsonProps(obj);
			if (obj.HasNumber("startValue"))
			{
				this.StartValue = obj.GetNumber("startValue");
			}
			if (obj.HasString("startLabel"))
			{
				this.StartLabel = obj.GetString("startLabel");
			}
			
			if (obj.HasNumber("endValue"))
			{
				this.EndValue = obj.GetNumber("endValue");
			}
			if (obj.HasString("endLabel"))
			{
				this.EndLabel = obj.GetString("endLabel");
			}
			if (obj.HasString("startLabelColor"))
			{
				// Color strings go through CSSColorUtil.StringToBrush, and the brush it returns
				// replaces the current one.
				this.StartLabelColor = CSSColorUtil.StringToBrush(obj.GetString("startLabelColor"));
			}
			if (obj.HasString("endLabelColor"))
			{
				this.EndLabelColor = CSSColorUtil.StringToBrush(obj.GetString("endLabelColor"));
			}


			if (obj.HasString("startLabelBorderColor"))
			{
				this.StartLabelBorderColor = CSSColorUtil.StringToBrush(obj.GetString("startLabelBorderColor"));
			}
			if (obj.HasString("endLabelBorderColor"))
			{
				this.EndLabelBorderColor = CSSColorUtil.StringToBrush(obj.GetString("endLabelBorderColor"));
			}
			if (obj.HasString("startLabelBackground"))
			{
				this.StartLabelBackground = CSSColorUtil.StringToBrush(obj.GetString("startLabelBackground"));
			}
			if (obj.HasString("endLabelBackground"))
			{
				this.EndLabelBackground = CSSColorUtil.StringToBrush(obj.GetString("endLabelBackground"));
			}
			if (obj.HasString("startValueDisplayMode"))
			{
				// TryParse ignores case, so "auto" and "Auto" both give the Auto member. A string
				// that names no member fails the parse and leaves StartValueDisplayMode as it was;
				// the initial Auto in theMode is never assigned on failure.
				string mode = obj.GetString("startValueDisplayMode");
				DataAnnotationDisplayMode theMode = DataAnnotationDisplayMode.Auto;

				if (Enum.TryParse<DataAnnotationDisplayMode>(mode, true, out theMode))
				{
					this.StartValueDisplayMode = theMode;
				}
			}
			if (obj.HasString("endValueDisplayMode"))
			{
				// Uses the same case-insensitive parse for the end mode, with the same no-change
				// rule on failure.
				string mode = obj.GetString("endValueDisplayMode");
				DataAnnotationDisplayMode theMode = DataAnnotationDisplayMode.Auto;

				if (Enum.TryParse<DataAnnotationDisplayMode>(mode, true, out theMode))
				{
					this.EndValueDisplayMode = theMode;
				}
			}

		}

		internal override JsonDictionaryObject ToJsonHelper()
		{
			// Base keys go in first; the keys below are added to the same dictionary or overwrite
			// entries in it.
			JsonDictionaryObject obj = base.ToJsonHelper();
			
			// NaN is skipped so an unset edge never reaches JSON. For example, StartValue 10 with
			// EndValue NaN writes only startValue.
			if (!Double.IsNaN(this.StartValue))
			{
				obj["startValue"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.Number, Value = this.StartValue};
			}

			// A null label is omitted. An empty string is not null and is written.
			if (this.StartLabel != null)
			{
				obj["startLabel"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = this.StartLabel };
			}

			if (!Double.IsNaN(this.EndValue))
			{
				obj["endValue"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.Number, Value = this.EndValue };
			}

			if (this.EndLabel != null)
			{
				obj["endLabel"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = this.EndLabel };
			}

			// Each non-null brush becomes a string through CSSColorUtil.BrushToString, the
			// counterpart of the StringToBrush step in FromJsonProps. A null brush adds no key.
			if (this.StartLabelColor != null)
			{
				obj["startLabelColor"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(this.StartLabelColor) };
			}

			if (this.EndLabelColor != null)
			{
				obj["endLabelColor"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(this.EndLabelColor) };
			}

			if (this.StartLabelBorderColor != null)
			{
				obj["startLabelBorderColor"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(this.StartLabelBorderColor) };
			}

			if (this.EndLabelBorderColor != null)
			{
				obj["endLabelBorderColor"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(this.EndLabelBorderColor) };
			}
			if (this.StartLabelBackground != null)
			{
				obj["startLabelBackground"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(this.StartLabelBackground) };
			}

			if (this.EndLabelBackground != null)
			{
				obj["endLabelBackground"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = CSSColorUtil.BrushToString(this.EndLabelBackground) };
			}

			// Auto is the registered default, so only a non-Auto mode is written, as its enum
			// member name from ToString. FromJsonProps parses that name back without regard to
			// case.
			if (this.StartValueDisplayMode != DataAnnotationDisplayMode.Auto)
			{
				obj["startValueDisplayMode"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = this.StartValueDisplayMode.ToString() };
			}
			if (this.EndValueDisplayMode != DataAnnotationDisplayMode.Auto)
			{
				obj["endValueDisplayMode"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.String, Value = this.EndValueDisplayMode.ToString() };
			}
			return obj;
		}





	}

	
}
