/*
 * Pairs a text string with a desired width.
 */
namespace Synetors.Controls.Charts
{
    internal class TrimmedTextInfo
    {
        public double DesiredWidth { get; set; }
        public string Text { get; set; }
    }
}
