/*
 * Holds the detail of a column-moving event: the Source column being moved and a Cancel flag. Both
 * are set through setters that store the value and call MarkDirty with the property name, on top
 * of whatever the base detail description holds.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnMovingEventArgsDetailDescription : WebBaseEventArgsDetailDescription
	{
		public override string Type
		{
			get { return "WebColumnMovingEventArgsDetail"; }
		}
		WebColumnDescription _source;

		[ClientName(@"source")]
		public WebColumnDescription Source
		{
			get
			{
				return _source;
			}
			set
			{
				_source = value;
				MarkDirty("Source");
			}
		}

		bool _cancel;

		[ClientName(@"cancel")]
		public bool Cancel
		{
			get
			{
				return _cancel;
			}
			set
			{
				_cancel = value;
				MarkDirty("Cancel");
			}
		}


		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ColumnMovingEventArgsDetail";
	}
}
