using System;
using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ColumnResizingSeparatorDescription
	// DO NOT EDIT.
	[global::System.Runtime.CompilerServices.DontHideAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class ColumnResizingSeparatorDescription : DefinitionBaseDescription {
		double _actualOpacity;
		double _opacity;

		public override string Type { get { return "ColumnResizingSeparator"; } }
		public ColumnResizingSeparatorDescription() {
		}

		/// "ActualOpacity","ActualOpacity",Number:double
		[global::System.Runtime.CompilerServices.ClientNameAttribute("actualOpacity")]
		public double ActualOpacity {
			get { return _actualOpacity;}
			set { _actualOpacity = value; MarkDirty("ActualOpacity");}
		}


		/// "Opacity","Opacity",Number:double
		[global::System.Runtime.CompilerServices.ClientNameAttribute("opacity")]
		public double Opacity {
			get { return _opacity;}
			set { _opacity = value; MarkDirty("Opacity");}
		}


	}
}
