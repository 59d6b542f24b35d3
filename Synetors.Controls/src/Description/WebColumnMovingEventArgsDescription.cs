/*
 * Wraps a column-moving detail description in a single Detail property whose setter calls
 * MarkDirty. Type is declared virtual here because the class derives from Description directly,
 * and its value matches the registered key.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnMovingEventArgsDescription : Description
	{
		public virtual string Type
		{
			get { return "WebColumnMovingEventArgs"; }
		}
		WebColumnMovingEventArgsDetailDescription _detail;

		[ClientName(@"detail")]
		public WebColumnMovingEventArgsDetailDescription Detail
		{
			get
			{
				return _detail;
			}
			set
			{
				_detail = value;
				MarkDirty("Detail");
			}
		}

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ColumnMovingEventArgs";
	}
}
