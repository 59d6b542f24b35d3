/*
 * Holds string constants that give one shared spelling for axis-related property names, so code
 * can refer to them without repeating literals.
 */
namespace Synetors.Controls.Timelines
{
    /// <summary>
    /// Every value equals its constant's own name, so a renamed constant must keep its string in
    /// step.
    /// </summary>
    internal static class PropertyNames
    {
        // Axis properties
        public const string Time = "Time";
        public const string Duration = "Duration";
        public const string Details = "Details";
        public const string Title = "Title";
        public const string LabelStyle = "LabelStyle";
        public const string LineStyle = "LineStyle";
        public const string MajorGridLineStyle = "MajorGridLineStyle";
        public const string MinorGridLineStyle = "MinorGridLineStyle";
        public const string MajorTickMarkStyle = "MajorTickMarkStyle";
        public const string MinorTickMarkStyle = "MinorTickMarkStyle";
        public const string Visibility = "Visibility";
        public const string ToolTip = "ToolTip";
    }
}
