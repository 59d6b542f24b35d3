/*
 * Supplies spreadsheet text for a resource-string base type by looking up its ResourceName through
 * SpreadsheetUtilities.
 */
using Synetors.Controls.Primitives;
using System.Windows;
using System.Resources;
using System.Windows.Markup;
using Synetors.Shared;

namespace Synetors.Controls.Grids.Primitives
{
	public class SpreadsheetResourceString : ResourceStringBase
	{
		#region Methods

		#region LoadResourceString

		internal override string LoadResourceString()
		{
			// The lookup is by name only; this override adds no caching or fallback.
			return SpreadsheetUtilities.GetResourceString(this.ResourceName);
		}

		#endregion // LoadResourceString
		
		#endregion // Methods
	}
} 
