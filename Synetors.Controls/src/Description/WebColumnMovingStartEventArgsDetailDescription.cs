/*
 * Holds the detail of a column-moving-start event, which adds only the Source column to the base
 * detail. Unlike the moving and moving-end details, it has no Cancel flag.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnMovingStartEventArgsDetailDescription : WebBaseEventArgsDetailDescription
	{
		public override string Type
		{
			get { return "WebColumnMovingStartEventArgsDetail"; }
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


		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ColumnMovingStartEventArgsDetail";
	}
}
