/*
 * Wraps a column-moving-start detail description in a single Detail property whose setter calls
 * MarkDirty. Because it derives from Description directly, it declares Type as virtual, and Type
 * returns the key its metadata class registers under.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnMovingStartEventArgsDescription : Description
	{
		public virtual string Type
		{
			get { return "WebColumnMovingStartEventArgs"; }
		}
		WebColumnMovingStartEventArgsDetailDescription _detail;

		[ClientName(@"detail")]
		public WebColumnMovingStartEventArgsDetailDescription Detail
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
		private static string __marshalByValueAlias = "ColumnMovingStartEventArgs";
	}
}
