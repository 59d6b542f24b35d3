/*
 * Wraps one dimensions change detail in Detail; the setter stores it, then passes "Detail" to
 * MarkDirty.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	partial class WebDimensionsChangeEventArgsDescription
	{	
		public WebDimensionsChangeEventArgsDescription()
		{
		}

		WebDimensionsChangeDetailDescription _detail;
		[ClientName("detail")]
		public WebDimensionsChangeDetailDescription Detail {
			get {
				return _detail;
			}
			set {
				_detail = value;
				MarkDirty("Detail");
			}
		}
	}
}
