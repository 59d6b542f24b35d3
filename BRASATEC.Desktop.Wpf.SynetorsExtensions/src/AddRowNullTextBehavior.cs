/*
 * Gives each field of the attached grid's first field layout an editor style that shows
 * placeholder text in faded italics. The text appears only in empty add-row cells that are not
 * being edited. The style is built in the FieldLayoutInitialized handler, which OnAttached
 * subscribes and OnDetaching removes, and each field's text comes from NullText by field name,
 * otherwise from a fixed default.
 */
namespace BRASATEC.Desktop.Wpf.SynetorsExtensions
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Synetors.Windows.DataPresenter;
    using Synetors.Windows.DataPresenter.Events;
    using Synetors.Windows.Editors;
    using Synetors.Windows.Themes;
    using System.Windows.Interactivity;

    /// <summary>
    /// Maps a field name to its placeholder text; keys must match Field.Name exactly, and fields
    /// without a key get the default text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class NullTextDictionary : Dictionary<string, string>
    {
    }

    [ExcludeFromCodeCoverage]
    public class AddRowNullTextBehavior : Behavior<XamDataGrid>
    {
        private const string DefaultText = "<type a label>";

        /// <summary>
        /// The default value is one dictionary instance shared by every behavior that never sets
        /// NullText, so entries added to it through one behavior are seen by all of them.
        /// </summary>
        public static readonly DependencyProperty NullTextProperty =
            DependencyProperty.Register(nameof(NullText), typeof(NullTextDictionary), typeof(AddRowNullTextBehavior), new PropertyMetadata(new NullTextDictionary()));

        public NullTextDictionary NullText
        {
            get => (NullTextDictionary)this.GetValue(NullTextProperty);
            set => this.SetValue(NullTextProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.FieldLayoutInitialized += this.FieldLayoutInitialized;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.FieldLayoutInitialized -= this.FieldLayoutInitialized;
        }

        private void FieldLayoutInitialized(object sender, System.EventArgs e)
        {
            // Only the first field layout is handled; fields in any other layout keep their editor
            // styles.
            foreach (var field in this.AssociatedObject.FieldLayouts[0].Fields)
            {
                string text = DefaultText;
                // A null dictionary or a missing key keeps the default, so a field named Price
                // with no entry shows "<type a label>".
                if (this.NullText?.ContainsKey(field.Name) ?? false)
                {
                    text = this.NullText[field.Name];
                }

                var dt = new MultiDataTrigger();
                // All three conditions must hold at once: the editor's text is empty, it is not in
                // edit mode, and its nearest DataRecordPresenter ancestor is the add record.
                dt.Conditions.Add(new Condition(new Binding() {RelativeSource = new RelativeSource(RelativeSourceMode.Self), Path = new PropertyPath("Text")}, string.Empty));
                dt.Conditions.Add(new Condition(new Binding() {RelativeSource = new RelativeSource(RelativeSourceMode.Self), Path = new PropertyPath("IsInEditMode")}, false));
                dt.Conditions.Add(new Condition(new Binding() {RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataRecordPresenter), 1), Path = new PropertyPath("IsAddRecord")}, true));
                dt.Setters.Add(new Setter(XamTextEditor.NullTextProperty, text));
                dt.Setters.Add(new Setter(Control.FontStyleProperty, FontStyles.Italic));
                dt.Setters.Add(new Setter(UIElement.OpacityProperty, 0.3));

                // Based on the theme's XamTextEditor style so the themed look stays and only the
                // trigger is added; assigning it replaces any EditorStyle the field had.
                var style = new Style(typeof(XamTextEditor), EditorsResourceSet<Synetors.Windows.Themes.EditorsOffice2013.Locator>.XamTextEditor);
                style.Triggers.Add(dt);

                field.EditorStyle = style;
            }
        }
    }
}
