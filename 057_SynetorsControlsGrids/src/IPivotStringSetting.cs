namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Interface for all items that extends PivotStringSetting.
    /// </summary>
    public interface IPivotStringSetting
    {
        /// <summary>
        /// Gets or sets the string setting
        /// </summary>
        PivotStringSettings StringSetting { get; set; }
    }
}
