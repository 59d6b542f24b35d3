/*
 * Wraps a column-resize detail description in a single Detail property whose setter calls
 * MarkDirty. The class derives from Description directly, declares Type as virtual and returns
 * "WebColumnResizeEventArgs" as its key.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnResizeEventArgsDescription : Description
	{
		public virtual string Type
		{
			get { return "WebColumnResizeEventArgs"; }
		}
		WebColumnResizeEventArgsDetailDescription _detail;

		[ClientName(@"detail")]
		public WebColumnResizeEventArgsDetailDescription Detail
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
		private static string __marshalByValueAlias = "ColumnResizeEventArgs";
	}
}
