/*
 * Holds the settable state of a data grid toolbar description. This covers the title text and
 * font, colors, column chooser and column pinning options, four border widths, density and base
 * theme. Every setter stores its value and then calls MarkDirty with the property's name, so the
 * base Description records which properties changed. Colors, density and theme are plain strings
 * here. DataGridToolbarDescriptionMetadata types the colors as Brush and gives density and theme
 * fixed name lists, but no setter checks values against them. Only the four title font properties
 * carry NativeProperty. Fields start at their defaults: null strings, false flags and 0 for the
 * widths and font size, until a setter runs.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DataGridToolbarDescription : Description
    {
        /// <summary>
        /// Stored as a string; the metadata types this entry as a DataRef.
        /// </summary>
        private string _targetGridRef;
        private string _toolbarTitle;
        private string _toolbarTitleFontFamily;
        private double _toolbarTitleFontSize;
        private string _toolbarTitleFontStyle;
        private string _toolbarTitleFontWeight;
        /// <summary>
        /// The three color fields are strings even though the metadata declares them as Brush.
        /// </summary>
        private string _toolbarTitleColor;
        private string _backgroundColor;
        private string _dialogBackgroundColor;
        /// <summary>
        /// Each boolean option has a paired text and title string below.
        /// </summary>
        private bool _columnChooser;
        private string _columnChooserText;
        private string _columnChooserTitle;
        private bool _columnPinning;
        private string _columnPinningText;
        private string _columnPinningTitle;
        /// <summary>
        /// One field per side; the metadata maps them with tags such as BorderWidth.Bottom.
        /// </summary>
        private double _borderWidthBottom;
        private double _borderWidthLeft;
        private double _borderWidthRight;
        private double _borderWidthTop;
        private string _density;
        private string _baseTheme;

        /// <summary>
        /// Must match the "DataGridToolbar" key used by the metadata registration.
        /// </summary>
        public virtual string Type { get { return "DataGridToolbar"; } }

        public DataGridToolbarDescription() : base() { }

        [ClientName("targetGridRef")]
        public string TargetGridRef
        {
            get { return _targetGridRef; }
            set { _targetGridRef = value; MarkDirty("TargetGridRef"); }
        }

        [ClientName("toolbarTitle")]
        public string ToolbarTitle
        {
            get { return _toolbarTitle; }
            set { _toolbarTitle = value; MarkDirty("ToolbarTitle"); }
        }
        /// <summary>
        /// NativeProperty appears only on this and the next three font properties of the class.
        /// </summary>
        [NativeProperty]
        [ClientName("toolbarTitleFontFamily")]
        public string ToolbarTitleFontFamily
        {
            get { return _toolbarTitleFontFamily; }
            set { _toolbarTitleFontFamily = value; MarkDirty("ToolbarTitleFontFamily"); }
        }
        /// <summary>
        /// A double that stays 0 until a value is assigned.
        /// </summary>
        [NativeProperty]
        [ClientName("toolbarTitleFontSize")]
        public double ToolbarTitleFontSize
        {
            get { return _toolbarTitleFontSize; }
            set { _toolbarTitleFontSize = value; MarkDirty("ToolbarTitleFontSize"); }
        }
        [NativeProperty]
        [ClientName("toolbarTitleFontStyle")]
        public string ToolbarTitleFontStyle
        {
            get { return _toolbarTitleFontStyle; }
            set { _toolbarTitleFontStyle = value; MarkDirty("ToolbarTitleFontStyle"); }
        }
        [NativeProperty]
        [ClientName("toolbarTitleFontWeight")]
        public string ToolbarTitleFontWeight
        {
            get { return _toolbarTitleFontWeight; }
            set { _toolbarTitleFontWeight = value; MarkDirty("ToolbarTitleFontWeight"); }
        }

        /// <summary>
        /// Any string is stored as given; the metadata types it as Brush.
        /// </summary>
        [ClientName("toolbarTitleColor")]
        public string ToolbarTitleColor
        {
            get { return _toolbarTitleColor; }
            set { _toolbarTitleColor = value; MarkDirty("ToolbarTitleColor"); }
        }

        [ClientName("backgroundColor")]
        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; MarkDirty("BackgroundColor"); }
        }

        [ClientName("dialogBackgroundColor")]
        public string DialogBackgroundColor
        {
            get { return _dialogBackgroundColor; }
            set { _dialogBackgroundColor = value; MarkDirty("DialogBackgroundColor"); }
        }

        /// <summary>
        /// The setter does not touch ColumnChooserText or ColumnChooserTitle; each is marked dirty
        /// on its own.
        /// </summary>
        [ClientName("columnChooser")]
        public bool ColumnChooser
        {
            get { return _columnChooser; }
            set { _columnChooser = value; MarkDirty("ColumnChooser"); }
        }

        [ClientName("columnChooserText")]
        public string ColumnChooserText
        {
            get { return _columnChooserText; }
            set { _columnChooserText = value; MarkDirty("ColumnChooserText"); }
        }

        [ClientName("columnChooserTitle")]
        public string ColumnChooserTitle
        {
            get { return _columnChooserTitle; }
            set { _columnChooserTitle = value; MarkDirty("ColumnChooserTitle"); }
        }

        /// <summary>
        /// Like ColumnChooser, this is independent of its text and title properties.
        /// </summary>
        [ClientName("columnPinning")]
        public bool ColumnPinning
        {
            get { return _columnPinning; }
            set { _columnPinning = value; MarkDirty("ColumnPinning"); }
        }

        [ClientName("columnPinningText")]
        public string ColumnPinningText
        {
            get { return _columnPinningText; }
            set { _columnPinningText = value; MarkDirty("ColumnPinningText"); }
        }

        [ClientName("columnPinningTitle")]
        public string ColumnPinningTitle
        {
            get { return _columnPinningTitle; }
            set { _columnPinningTitle = value; MarkDirty("ColumnPinningTitle"); }
        }

        /// <summary>
        /// Each side is marked dirty separately, so setting all four widths produces four MarkDirty
        /// calls.
        /// </summary>
        [ClientName("borderWidthBottom")]
        public double BorderWidthBottom
        {
            get { return _borderWidthBottom; }
            set { _borderWidthBottom = value; MarkDirty("BorderWidthBottom"); }
        }

        [ClientName("borderWidthLeft")]
        public double BorderWidthLeft
        {
            get { return _borderWidthLeft; }
            set { _borderWidthLeft = value; MarkDirty("BorderWidthLeft"); }
        }

        [ClientName("borderWidthRight")]
        public double BorderWidthRight
        {
            get { return _borderWidthRight; }
            set { _borderWidthRight = value; MarkDirty("BorderWidthRight"); }
        }

        [ClientName("borderWidthTop")]
        public double BorderWidthTop
        {
            get { return _borderWidthTop; }
            set { _borderWidthTop = value; MarkDirty("BorderWidthTop"); }
        }

        /// <summary>
        /// The metadata lists Auto, Comfortable, Cosy, Compact and Minimal.
        /// </summary>
        [ClientName("density")]
        public string Density
        {
            get { return _density; }
            set { _density = value; MarkDirty("Density"); }
        }

        /// <summary>
        /// The metadata lists seven names, beginning with Default.
        /// </summary>
        [ClientName("baseTheme")]
        public string BaseTheme
        {
            get { return _baseTheme; }
            set { _baseTheme = value; MarkDirty("BaseTheme"); }
        }
		
    }
}
