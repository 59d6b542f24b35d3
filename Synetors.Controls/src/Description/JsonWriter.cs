/*
 * Builds indented JSON text: Write and WriteLine add content, NewLine ends a line, and tabs for
 * the current level are written lazily before the first content of a line, so an indent change
 * between NewLine and the next Write applies to that line.
 */
using System.Linq;
using System.Text;

namespace Synetors.Controls.Description
{
	[System.ComponentModel.DesignTimeVisible( false )]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonWriter
	{
		private StringBuilder _builder = new StringBuilder();

		private int _indentLevel = 0;

		public bool _isNewLine = true;

		public void IncreaseIndent()
		{
			_indentLevel++;
		}

		public void DecreaseIndent()
		{
			_indentLevel--;
		}

		public void Write(string content)
		{
			this.EnsureIndent();

			_builder.Append(content);
		}

		private void EnsureIndent()
		{
			if (_isNewLine)
			{
				_isNewLine = false;

				for (int i = 0; i < _indentLevel; i++)
				{
					_builder.Append("\t");
				}
			}
		}

		public void WriteLine(string content)
		{
			this.EnsureIndent();

			_builder.AppendLine(content);
			_isNewLine = true;
		}

		public void NewLine()
		{
			this.EnsureIndent();

			// Because EnsureIndent runs even here, an empty array renders as an opening bracket, a
			// line holding one tab, then the closing bracket.
			_builder.AppendLine("");
			_isNewLine = true;
		}

		public override string ToString()
		{
			return _builder.ToString();
		}
	}
}
