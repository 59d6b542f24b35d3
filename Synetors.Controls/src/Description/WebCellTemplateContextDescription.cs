/*
 * Description of the context that comes with a cell template: two untyped object properties and a
 * Cell description. Every setter stores the value and reports the property name to MarkDirty. The
 * two private static fields at the end hold a true flag and the alias CellTemplateContext,
 * matching the __marshalByValue and __qualifiedNameTS entries in the metadata.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Scripting;
namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	
	public class WebCellTemplateContextDescription : Description
	{
		/// <summary>
		/// Typed as object because the metadata tags Implicit as Unknown, so any value, null
		/// included, is stored as given.
		/// </summary>
		private object _implicit;
		private object _additionalTemplateContext;
		private WebCellTypeDescription _cell;

		public virtual string Type
		{
			get
			{
				return "WebCellTemplateContext";
			}
		}

		public WebCellTemplateContextDescription()
		{
		}

		[ClientName("implicit")]
		public object Implicit
		{
			get
			{
				return _implicit;
			}
			set
			{
				_implicit = value;
				MarkDirty("Implicit");
			}
		}

		[ClientName("additionalTemplateContext")]
		public object AdditionalTemplateContext
		{
			get
			{
				return _additionalTemplateContext;
			}
			set
			{
				_additionalTemplateContext = value;
				MarkDirty("AdditionalTemplateContext");
			}
		}

		[ClientName("cell")]
		public WebCellTypeDescription Cell
		{
			get
			{
				return _cell;
			}
			set
			{
				_cell = value;
				MarkDirty("Cell");
			}
		}

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "CellTemplateContext";
	}
}
