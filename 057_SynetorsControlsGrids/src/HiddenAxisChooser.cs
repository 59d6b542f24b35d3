/*
 * A Dropdown that differs only in using its own default style key.
 */
namespace Synetors.Controls.Grids
{
    public class HiddenAxisChooser : Dropdown
    {
        public HiddenAxisChooser()
        {
            DefaultStyleKey = typeof(HiddenAxisChooser);
        }
    }
}
