/*
 * Derives an internal view from GridView that differs only by reporting that filter records are
 * not supported.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Automation;
using Synetors.Windows.DataPresenter;
using System.Windows.Media.Effects;
namespace Synetors.Windows.DataPresenter
{
    internal class ExportView : GridView
    {			
		#region Base Class Overrides

		#region IsFilterRecordSupported

		/// <summary>
		/// Indiciates if <see cref="FilterRecord"/>s are supported
		/// </summary>
		protected internal override bool IsFilterRecordSupported
		{
			get
			{
				// Constant result: every instance reports no filter record support, whatever its
				// state.
				return false;
			}
		}

		#endregion //IsFilterRecordSupported	

		#endregion //Base Class Overrides
		
    }
}
