/*
 * Wraps a single WebPivotDimensionDetailDescription as the payload of a pivot dimension event;
 * registering its metadata also registers the detail type.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors.Services;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description
{
	/// <exclude/>
	[DontHide]
	[DontObfuscate]
	public class WebPivotDimensionEventArgsDescription : Description
	{
		/// <exclude/>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		/// <exclude/>
		[DontObfuscate]
		private static string __marshalByValueAlias = "PivotDimensionEventArgs";

		/// <exclude/>
		public virtual string Type { get { return "WebPivotDimensionEventArgs"; } }

		/// <exclude/>
		public WebPivotDimensionEventArgsDescription() { }

		/// <summary>
		/// Only replacing the whole detail calls MarkDirty here; edits made on the existing detail
		/// object go through that object's own setters.
		/// </summary>
		private WebPivotDimensionDetailDescription _detail;

		/// <exclude/>
		[ClientName("detail")]
		public WebPivotDimensionDetailDescription Detail 
		{ 
			get { return _detail; } 
			set { _detail = value; MarkDirty("Detail"); } 
		}

	}
}
