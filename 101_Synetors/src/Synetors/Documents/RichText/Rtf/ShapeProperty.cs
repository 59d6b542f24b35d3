/*
 * Pairs a name with an object value and its text form, and formats them as one label string.
 */
namespace Synetors.Documents.RichText.Rtf
{
    internal class ShapeProperty
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public string ValueText { get; set; }

        public override string ToString()
        {
            // A value without text is shown only as a placeholder; if both are null, nothing
            // follows the dash.
            if (this.ValueText == null && this.Value != null)
                return string.Format("{0} - <binary data>", this.Name);
            else
                return string.Format("{0} - {1}", this.Name, this.ValueText);
        }

    }
}
