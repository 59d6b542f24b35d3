/*
 * Event-argument description that carries the old and new operator values as strings. Each setter
 * stores the value and calls MarkDirty with the property's own name.
 */
using System;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class OperatorSelectorValueChangedEventArgsDescription : Description
	{
		private string _oldValue;
		private string _newValue;
		public virtual string Type { get { return "OperatorSelectorValueChangedEventArgs"; } }
		
		[ClientName("oldValue")]
		public string OldValue { 
			get
			{
				return _oldValue;
			}
			set
			{
				// The property is marked dirty even when the new value equals the old one.
				_oldValue = value;
				MarkDirty("OldValue");
			}
		}
		
		[ClientName("newValue")]
		public string NewValue { 
			get
			{
				return _newValue;
			}
			set
			{
				_newValue = value;
				MarkDirty("NewValue");
			}
		}
	}
}
