/*
 * Wraps a column-moving-end detail description in a single Detail property whose setter calls
 * MarkDirty. The class derives from Description directly, so Type is declared virtual here. Its
 * string equals the key under which its metadata class registers it.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnMovingEndEventArgsDescription : Description
	{
		public virtual string Type
		{
			get { return "WebColumnMovingEndEventArgs"; }
		}
		WebColumnMovingEndEventArgsDetailDescription _detail;

		[ClientName(@"detail")]
		public WebColumnMovingEndEventArgsDetailDescription Detail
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
		private static string __marshalByValueAlias = "ColumnMovingEndEventArgs";
	}
}
