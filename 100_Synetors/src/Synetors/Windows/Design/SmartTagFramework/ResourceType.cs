/*
 * Enumerations for smart tag label font weight and for the horizontal or vertical direction in
 * which content is revealed, where None means no reveal.
 */
namespace Synetors.Windows.Design.SmartTagFramework
{
    public enum LabelWeight
    {
        Black,
        Bold,
        ExtraBlack,
        ExtraLight,
        Light,
        Medium,
        Normal,
        SemiBold,
        SemiLight,
        Thin
    }

    public enum HorizontalRevealMode
    {
        None,
        FromLeftToRight,
        FromRightToLeft,
        FromCenterToEdge
    }

    public enum VerticalRevealMode
    {
        None,
        FromTopToBottom,
        FromBottomToTop,
        FromCenterToEdge
    }
}
