/*
 * Plain description of a grid cell position with two double-valued coordinates. Each setter stores
 * the value and passes its own property name to MarkDirty, and ClientName pairs each property with
 * a lower-camel-case name.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;
using Synetors.Controls.Layouts.Primitives;
using Synetors.Scripting;
namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	
	public class WebCellPositionDescription : Description
	{
		private double _rowIndex;
		private double _visibleColumnIndex;

		/// <summary>
		/// Returns the same key that WebCellPositionDescriptionMetadata registers, so the two stay
		/// aligned.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "WebCellPosition";
			}
		}

		public WebCellPositionDescription()
		{
		}

		[ClientName("rowIndex")]
		public double RowIndex
		{
			get
			{
				return _rowIndex;
			}
			set
			{
				_rowIndex = value;
				MarkDirty("RowIndex");
			}
		}

		[ClientName("visibleColumnIndex")]
		public double VisibleColumnIndex
		{
			get
			{
				return _visibleColumnIndex;
			}
			set
			{
				_visibleColumnIndex = value;
				MarkDirty("VisibleColumnIndex");
			}
		}
	}
}
