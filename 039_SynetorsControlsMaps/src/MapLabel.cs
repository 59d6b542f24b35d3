/*
 * MapLabel carries one legend label's state: its main and shadow LabelTextBlocks, scaled value,
 * horizontal Center and stagger Row. LabelTextBlock hosts a TextBlock as its content and keeps a
 * link back to its MapLabel, which lets ArrangeOverride go from a child element to its label's
 * position.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Maps
{
	internal class MapLabel
	{
		public LabelTextBlock TextBlock { get; set; }
		public LabelTextBlock ShadowTextBlock { get; set; }

		public double ScaledValue { get; set; }

		/// <summary>
		/// Measured afresh on every read from the main block's text, font family, size and flow
		/// direction, so it follows text or font changes without caching.
		/// </summary>
		public Size Size
		{
		    get
		    {
		        TextBlock contentTextBlock = this.TextBlock.TextBlock;
		        FormattedText formattedText = new FormattedText(contentTextBlock.Text,
                    CultureInfoHelper.CultureToUse,
                    contentTextBlock.FlowDirection, 
                    new Typeface(contentTextBlock.FontFamily.Source), 
                    contentTextBlock.FontSize, 
                    contentTextBlock.Foreground);
		        Size size = new Size(formattedText.Width, formattedText.Height);
		        return size;
		    }
		}

		public double Center { get; set; }
		public int Row { get; set; }
	}

	internal class LabelTextBlock : ContentControl
	{
		private MapLabel _label;
		private TextBlock _textBlock;

		public LabelTextBlock(MapLabel l, TextBlock tb )
		{
			Label = l;
			TextBlock = tb;
			Content = TextBlock;
		}

		internal MapLabel Label
		{
			get
			{
				return this._label;
			}
			set
			{
				this._label = value;
			}
		}

		internal TextBlock TextBlock
		{
			get
			{
				return this._textBlock;
			}
			set
			{
				this._textBlock = value;
			}
		}
	}
}
