/*
 * Holds a divider's two flags and its line type string. Each sits behind a property whose setter
 * stores the value and then passes the property's name to MarkDirty, the same names used as
 * metadata keys.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	partial class WebDividerDescription
	{	
		public WebDividerDescription()
		{
		}

		bool _vertical;
		[ClientName("vertical")]
		public bool Vertical {
			get {
				return _vertical;
			}
			set {
				_vertical = value;
				MarkDirty("Vertical");
			}
		}

		bool _middle;
		[ClientName("middle")]
		public bool Middle {
			get {
				return _middle;
			}
			set {
				_middle = value;
				MarkDirty("Middle");
			}
		}

		string _lineType;
		[ClientName("lineType")]
		public string LineType {
			get {
				return _lineType;
			}
			set {
				_lineType = value;
				MarkDirty("LineType");
			}
		}
	}
}
