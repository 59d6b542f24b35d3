namespace Synetors.Controls.Theming.Implementation 
{
    using Synetors;
    using System.Windows;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Toolbar;

    /// <summary>
    /// Defines a unique identifier for the build in themes.
    /// </summary>
    [JAVADontHide]
    [XamWidget]
    [SwiftWidget()]
    [KotlinWidget]
    [DartWidget]
    [UwpWidget]
    [WFWidget]
    [HybridJavaWidget]
    public enum BaseControlTheme
    {
        /// <summary>
        /// The default theme.
        /// </summary>
        [DartClientName("defaultTheme")]
        [SwiftClientName("defaultTheme")]
        [KotlinClientName("DefaultTheme")]
        Default,

        /// <summary>
        /// The Denali Light theme.
        /// </summary>
        DenaliLight,

        /// <summary>
        /// The Material Light theme.
        /// </summary>
        MaterialLight,

        /// <summary>
        /// The Slingshot Light theme
        /// </summary>
        SlingshotLight,

        /// <summary>
        /// The Slingshot Dark theme
        /// </summary>
        SlingshotDark,

        /// <summary>
        /// The Reveal Light theme
        /// </summary>
        RevealLight,

        /// <summary>
        /// The Reveal Dark theme
        /// </summary>
        RevealDark
    }

    /// <summary>
    /// Shadow style for elevated surfaces. Auto leaves the choice to the control rather than
    /// forcing either shadow kind.
    /// </summary>
    [WFWidget]
    [JAVADontHide]
    [XamWidget]
    [SwiftWidget]
    [UwpWidget]
    [KotlinWidget]
    [HybridJavaWidget]
    public enum ElevationMode 
    { 
        /// <summary>
        /// Lets the control pick the shadow style itself instead of applying a fixed one.
        /// </summary>
        Auto, 
        MaterialShadow, 
        HaloShadow 
    }

    /// <summary>
    /// Spacing levels from loosest to tightest after Auto, mirroring ToolActionInfoDensity member
    /// for member and in the same order.
    /// </summary>
    [WFWidget]
    [JAVADontHide]
    [KotlinWidget]
    [XamWidget]
    [HybridJavaWidget]
    [SwiftWidget]
    [UwpWidget]
    public enum ControlDisplayDensity 
    {
        /// <summary>
        /// Lets the control choose the density from its context rather than using a fixed level.
        /// </summary>
        Auto,
        Comfortable,
        Cosy,
        Compact,
        Minimal
    }
}
