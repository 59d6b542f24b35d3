using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A well known type name.
    /// </summary>
    [DontObfuscate()]
    [DontHide()]
    public enum TypeDescriptionWellKnownType
    {
        /// <summary>
        /// A void type.
        /// </summary>
        [SwiftClientName("voidType")]
        Void,
        /// <summary>
        /// A numeric type like int, short, decimal, or a nullable value type based on one of those.
        /// </summary>
        Number,
        /// <summary>
        /// A string type.
        /// </summary>
        String,
        /// <summary>
        /// Date.
        /// </summary>
        Date,
        /// <summary>
        /// Any Brush.
        /// </summary>
        Brush,
        /// <summary>
        /// Any Color.
        /// </summary>
        Color,
        /// <summary>
        /// A collection of Brush objects.
        /// </summary>
        BrushCollection,
        /// <summary>
        /// Boolean
        /// </summary>
        Boolean, 
        /// <summary>
        /// Type is exported
        /// </summary>
        ExportedType,
        /// <summary>
        /// Collection
        /// </summary>
        Collection,
        /// <summary>
        /// Array
        /// </summary>
        [KotlinClientName("ArrayType")]
        Array,
        /// <summary>
        /// Point
        /// </summary>
        Point,
        /// <summary>
        /// Size
        /// </summary>
        Size,
        /// <summary>
        /// IList
        /// </summary>
        IList,
        /// <summary>
        /// Rect
        /// </summary>
        Rect,
        /// <summary>
        /// Data Template
        /// </summary>
        DataTemplate,
        /// <summary>
        /// A collection of Color objects.
        /// </summary>
        ColorCollection,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// Reference to a method.
        /// </summary>
        MethodRef,
        /// <summary>
        /// Reference to an event.
        /// </summary>
        EventRef,
        /// <summary>
        /// Reference to a DataRef object.
        /// </summary>
        DataRef,
        /// <summary>
        /// A TimeSpan.
        /// </summary>
        TimeSpan,
        /// <summary>
        /// DataTemplateRef
        /// </summary>
        TemplateRef,
        /// <summary>
        /// A collection of double values.
        /// </summary>
        DoubleCollection,
        
        /// <summary>
        /// Pixel-based geometric kinds, kept separate from Point, Size and Rect so each has its own
        /// serialization path.
        /// </summary>
        Pixel,
        
        PixelPoint,
        
        PixelRect,

        PixelSize,

    }

    /// <summary>
    /// A target platform that the description tree is interpreted against and various Action implementations must target.
    /// </summary>
    [DontObfuscate()]
    [DontHide()]
    public enum TypeDescriptionPlatform
    {
        /// <summary>
        /// WPF platform.
        /// </summary>
        WPF,
        /// <summary>
        /// HtmlJS platform.
        /// </summary>
        JQuery,
        /// <summary>
        /// Html5 with React components platform.
        /// </summary>
        React,
        /// <summary>
        /// Html5 with Angular components platform.
        /// </summary>
        Angular,
        /// <summary>
        /// Html5 with custom elements platform.
        /// </summary>
        WebComponents,
        /// <summary>
        /// Xamarin.Forms platform.
        /// </summary>
        XamarinForms,
        /// <summary>
        /// Xamarin Android platform.
        /// </summary>
        XamarinAndroid,
        /// <summary>
        /// Xamarin iOS platform.
        /// </summary>
        XamariniOS,
        /// <summary>
        /// Windows Forms platform.
        /// </summary>
        WindowsForms,
        /// <summary>
        /// UWP platform.
        /// </summary>
        UWP,
        /// <summary>
        /// WinUI platform.
        /// </summary>
        WinUI,
        /// <summary>
        /// Unknown platforms.
        /// </summary>
        Unknown,
        /// <summary>
        /// Blazor
        /// </summary>
        Blazor,
        /// <summary>
        /// Kotlin
        /// </summary>
        Kotlin,
        /// <summary>
        /// Swift
        /// </summary>
        Swift,
        /// <summary>
        /// GTK
        /// </summary>
        GTK,
    }

}
