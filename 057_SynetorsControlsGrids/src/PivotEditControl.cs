/*
 * Default in-place cell editor: a TextBox that exposes its text as the IPivotEditor value and
 * writes null as empty text.
 */
namespace Synetors.Controls.Grids
{
    using System.Windows.Controls;

    internal class PivotEditControl : TextBox, IPivotEditor
    {
        #region IPivotEditor
        public object Value
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value == null ? string.Empty : value.ToString();
            }
        }
        #endregion //IPivotEditor
    }
}
