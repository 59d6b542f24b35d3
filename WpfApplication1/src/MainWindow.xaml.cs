/*
 * Keeps the formatting toggle buttons in step with the rich text editor in both directions. When
 * the editor's selection changes, the handler reads the character settings and list style common
 * to the selected span and sets each button's checked state. When a toggle button is clicked, one
 * shared handler picks the formatting by the button's Name and either applies or removes it on the
 * current selection. It then hands focus back to the editor.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Synetors.Controls.Editors;
using Synetors.Documents.RichText;
using Synetors.Windows.Ribbon;

namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        List<ToggleButtonTool> _bulletListItems = new List<ToggleButtonTool>();
        List<ToggleButtonTool> _numberListItems = new List<ToggleButtonTool>();

        public MainWindow()
        {
            InitializeComponent();
            InitializeControls();
        }

        private void InitializeControls()
        {
            // Subscribing once here lets the toolbar track the caret and selection from the first
            // change onward.
            RichTextEditor.SelectionChanged += RichTextEditor_SelectionChanged;
        }

        /// <summary>
        /// Handles selection change on richtexteditor and updates control state.
        /// </summary>
        private void RichTextEditor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Bold and Italics are compared with == true below, so a null value and a false value
            // both leave the button unchecked.
            CharacterSettings characterSettings = RichTextEditor.Document.GetCommonCharacterSettings(RichTextEditor.Selection.DocumentSpan, true);

            // A null result becomes an empty string so that the IsNullOrEmpty test below treats
            // "no common list style" as unchecked; the local name hides the list button, which is
            // why it is reached through this.list.
            var list = RichTextEditor.Document.GetCommonParagraphListStyle(RichTextEditor.Selection.DocumentSpan) ?? string.Empty;
            bold.IsChecked = characterSettings.Bold == true;
            underline.IsChecked = characterSettings.UnderlineType == UnderlineType.Single;
            italic.IsChecked = characterSettings.Italics == true;
            // Only exactly red counts as checked, matching the color button, which applies red
            // when checked and black when unchecked.
            color.IsChecked = characterSettings.Color != null && characterSettings.Color.Color == Colors.Red;
            this.list.IsChecked = !string.IsNullOrEmpty(list);
        }

        public XamRichTextEditor RichTextEditor { get { return this.xamRichTextEditor1; } }

        public List<ToggleButtonTool> NumberListItems
        {
            get { return _numberListItems; }
        }

        public List<ToggleButtonTool> BulletListItems
        {
            get { return _bulletListItems; }
        }

        /// <summary>
        /// Shared click handler for the toggle buttons; a ToggleButton flips IsChecked before
        /// raising Click, so IsChecked already holds the state the user asked for.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as ToggleButton;
            Selection selection = RichTextEditor.Selection;
            // The string comparisons must match the buttons' names exactly; a button whose name
            // matches none of the branches only refocuses the editor.
            if (button.Name.Equals("bold"))
            {
                if (button.IsChecked == true)
                    selection.ApplyBoldFormatting();
                else
                    selection.RemoveBoldFormatting();
            }
            else if (button.Name.Equals("italic"))
            {
                if (button.IsChecked == true)
                    selection.ApplyItalicFormatting();
                else
                    selection.RemoveItalicFormatting();
            }
            else if (button.Name.Equals("underline"))
            {
                // Underline is removed by applying UnderlineType.None, not by a separate remove
                // call.
                if (button.IsChecked == true)
                    selection.ApplyFontUnderlineFormatting(UnderlineType.Single);
                else
                    selection.ApplyFontUnderlineFormatting(UnderlineType.None);
            }
            else if (button.Name.Equals("color"))
            {
                // Unchecking sets black rather than restoring whatever color the text had before.
                if (button.IsChecked == true)
                    selection.ApplyTextForecolor(new ColorInfo(Colors.Red));
                else
                    selection.ApplyTextForecolor(new ColorInfo(Colors.Black));
            }
            else if (button.Name.Equals("list"))
            {
                // Checking applies the style named "Bullet" to the selected paragraphs; unchecking
                // clears any list style they have.
                if (button.IsChecked == true)
                    selection.ApplyParagraphListStyle("Bullet");
                else
                    selection.ClearParagraphListStyle();
            }


            // Clicking a toolbar button takes focus, so focus is returned here so that typing
            // continues in the editor.
            RichTextEditor.Focus();


        }
    }
}
