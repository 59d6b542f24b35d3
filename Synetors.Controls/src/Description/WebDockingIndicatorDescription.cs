/*
 * Holds a docking indicator's position string, root flag and direction string. Each setter stores
 * its value and then passes the property's name to MarkDirty, matching the keys in this type's
 * metadata.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	partial class WebDockingIndicatorDescription
	{	
		public WebDockingIndicatorDescription()
		{
		}

		string _position;
		[ClientName("position")]
		public string Position {
			get {
				return _position;
			}
			set {
				_position = value;
				MarkDirty("Position");
			}
		}

		bool _isRoot;
		[ClientName("isRoot")]
		public bool IsRoot {
			get {
				return _isRoot;
			}
			set {
				_isRoot = value;
				MarkDirty("IsRoot");
			}
		}

		string _direction;
		[ClientName("direction")]
		public string Direction {
			get {
				return _direction;
			}
			set {
				_direction = value;
				MarkDirty("Direction");
			}
		}
	}
}
