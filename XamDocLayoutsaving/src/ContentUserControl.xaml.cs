/*
 * User control that shows the text given to its constructor.
 */
using System.Windows.Controls;

namespace XamDocLayoutsaving
{
    /// <summary>
    /// Interaction logic for ContentUserControl.xaml
    /// </summary>
    public partial class ContentUserControl : UserControl
    {
        public ContentUserControl(string txt)
        {
            this.InitializeComponent();
            // MainText exists only after InitializeComponent has loaded the XAML.
            this.MainText.Text = txt;
        }
    }
}
