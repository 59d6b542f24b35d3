/*
 * Describes the date-time input control as a Date value plus four strings that refer to client
 * event handlers. Each setter stores the new value and then calls MarkDirty with the property
 * name. That name is also the property's key in WebDateTimeInputDescriptionMetadata.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDateTimeInputDescription : WebDateTimeInputBaseDescription
	{
		public override string Type
		{
			get
			{
				return "WebDateTimeInput";
			}
		}

		DateTime _value;

		[ClientName("value")]
		public DateTime Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
				MarkDirty("Value");
			}
		}

		string _inputOcurred;

		/// <summary>
		/// Its metadata ties this property to the client event inputOcurred, with
		/// ComponentValueChangedEventArgs as the argument type.
		/// </summary>
		[NativeProperty()]
		[ClientName("inputOcurredRef")]
		public string InputOcurredRef
		{
			get
			{
				return _inputOcurred;
			}
			set
			{
				_inputOcurred = value;
				MarkDirty("InputOcurredRef");
			}
		}

		string _change;

		[NativeProperty()]
		[ClientName("changeRef")]
		public string ChangeRef
		{
			get
			{
				return _change;
			}
			set
			{
				_change = value;
				MarkDirty("ChangeRef");
			}
		}

		string _focus;

		[NativeProperty()]
		[ClientName("focusRef")]
		public string FocusRef
		{
			get
			{
				return _focus;
			}
			set
			{
				_focus = value;
				MarkDirty("FocusRef");
			}
		}

		string _blur;

		[NativeProperty()]
		[ClientName("blurRef")]
		public string BlurRef
		{
			get
			{
				return _blur;
			}
			set
			{
				_blur = value;
				MarkDirty("BlurRef");
			}
		}
	}
}
