namespace Synetors.Controls.Description
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Represents which platforms this library item should be included with.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public enum CodeGenerationLibraryItemPlatform
    {
        /// <summary>
        /// Angular
        /// </summary>
        Angular = 0,
        /// <summary>
        /// React
        /// </summary>
        React = 1,
        /// <summary>
        /// WebComponents
        /// </summary>
        WebComponents = 2,
        /// <summary>
        /// JQuery
        /// </summary>
        JQuery = 3,

        /// <summary>
        /// WPF
        /// </summary>
        WPF = 4,
        /// <summary>
        /// WindowsForms
        /// </summary>
        WindowsForms = 5,
        /// <summary>
        /// Web
        /// </summary>
        Web = 6,
        
        /// <summary>
        /// AllWeb
        /// </summary>
        AllWeb = 7,

        /// <summary>
        /// Desktop
        /// </summary>
        Desktop = 8,
        
        /// <summary>
        /// Win
        /// </summary>
        Win = 9,
        /// <summary>
        /// XPlat
        /// </summary>
        XPlat = 10,
        /// <summary>
        /// All
        /// </summary>
        All = 11,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 12,
        /// <summary>
        /// DotNet
        /// </summary>
        DotNet = 13,
        /// <summary>
        /// .NET BLAZOR
        /// </summary>
        Blazor = 14,

        /// <summary>
        /// Kotlin
        /// </summary>
        Kotlin = 15,

        /// <summary>
        /// Android
        /// </summary>
        Android = 16,

        /// <summary>
        /// Swift
        /// </summary>
        Swift = 17,

        /// <summary>
        /// iOS
        /// </summary>
        iOS = 18,

        /// <summary>
        /// GTK
        /// </summary>
        GTK = 19,
    }

    /// <summary>
    /// Represents a which type of code generation resource a library item is.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public enum CodeGenerationLibraryItemType
    {
        /// <summary>
        /// Data
        /// </summary>
        Data = 0,
        /// <summary>
        /// EventHandler
        /// </summary>
        EventHandler = 1,
        /// <summary>
        /// Template
        /// </summary>
        Template = 2,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 3,
    }

    /// <summary>
    /// Represents which where this library item content comes from.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public enum CodeGenerationLibraryItemContentLocation
    {
        /// <summary>
        /// Code
        /// </summary>
        Code = 0,
        /// <summary>
        /// JsonFile
        /// </summary>
        JsonFile = 1,
        /// <summary>
        /// CDN
        /// </summary>
        CDN = 2,
        /// <summary>
        /// CDNSkipHydrate
        /// </summary>
        CDNSkipHydrate = 3,
    }

    
}
