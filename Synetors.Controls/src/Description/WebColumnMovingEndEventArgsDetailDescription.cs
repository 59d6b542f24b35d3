/*
 * Holds the detail of a column-moving-end event: the moved Source column, the Target column and a
 * Cancel flag. Each setter stores the value and calls MarkDirty with its property name. Of the
 * moving, moving-start and moving-end details, this is the only one that carries a Target.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnMovingEndEventArgsDetailDescription : WebBaseEventArgsDetailDescription
	{
		public override string Type
		{
			get { return "WebColumnMovingEndEventArgsDetail"; }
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

		WebColumnDescription _target;

		[ClientName(@"target")]
		public WebColumnDescription Target
		{
			get
			{
				return _target;
			}
			set
			{
				_target = value;
				MarkDirty("Target");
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
		private static string __marshalByValueAlias = "ColumnMovingEndEventArgsDetail";
	}
}
