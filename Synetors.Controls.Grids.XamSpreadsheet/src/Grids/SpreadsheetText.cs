/*
 * Pairs laid-out text with the run properties used to make it and exposes its size. Width includes
 * trailing whitespace, so trailing spaces count toward the measured width.
 */
using System.Windows;

namespace Synetors.Controls.Grids {
	internal class SpreadsheetText {
		private readonly IGFormattedText _text;
		private readonly IGTextRunProperties _textRunProperties;

		internal SpreadsheetText(IGFormattedText text, IGTextRunProperties textRunProperties) {
			this._text = text;
			this._textRunProperties = textRunProperties;
		}

		public double Height {
			get { return this._text.Height; }
		}

		public IGFormattedText Text {
			get { return this._text; }
		}

		public IGTextRunProperties TextRunProperties {
			get { return this._textRunProperties; }
		}

		public double Width {
			get { return this._text.WidthIncludingTrailingWhitespace; }
		}
	}
}
