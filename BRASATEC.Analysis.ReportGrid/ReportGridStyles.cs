using System;

namespace BRASATEC.Analysis
{
    /// <summary>
    /// The parts spell some members in capitals (226: LEFT, RIGHT, CENTER); Near is the left
    /// edge and General the automatic choice by content.
    /// </summary>
    public enum ReportGridAlignment
    {
        Automatic = 0,
        General = Automatic,
        Left = 1,
        LEFT = Left,
        Near = Left,
        Right = 2,
        RIGHT = Right,
        Center = 3,
        CENTER = Center,
        Stretch = 4,
        Invariant = 5
    }

    /// <summary>
    /// Font flags; Regular, Normal, NONE and Automatic all mean no emphasis.
    /// </summary>
    [Flags]
    public enum ReportGridFontStyle
    {
        Automatic = 0,
        Normal = Automatic,
        Regular = Automatic,
        NONE = Automatic,
        Bold = 1,
        BOLD = Bold,
        Italic = 2,
        Italics = Italic,
        Strikethrough = 4
    }

    /// <summary>
    /// Cell style flags, combined with |. Names that only respell another (NONE, BOTTOM_BORDER,
    /// CellBottomBorder, TOP_BORDER) are aliases.
    /// </summary>
    [Flags]
    public enum ReportGridCellStyles : long
    {
        Automatic = 0,
        None = Automatic,
        NONE = Automatic,
        Normal = Automatic,
        Indented = 1L << 0,
        BottomBorder = 1L << 1,
        BOTTOM_BORDER = BottomBorder,
        CellBottomBorder = BottomBorder,
        TopBorder = 1L << 2,
        TOP_BORDER = TopBorder,
        LeftBorder = 1L << 3,
        RightBorder = 1L << 4,
        Border = 1L << 5,
        BottomPadding = 1L << 6,
        UNDERLINE = 1L << 7,
        RowHeader = 1L << 8,
        ColorAndFonts = 1L << 9,
        HideRow = 1L << 10,
        FillRow = 1L << 11,
        Header = 1L << 12,
        HeaderCell = 1L << 13,
        HeaderRow = 1L << 14,
        Heading = 1L << 15,
        Heading1 = Heading,
        BoldHeader = 1L << 16,
        OmitLeft = 1L << 17,
        OmitTop = 1L << 18,
        OmitBottom = 1L << 19,
        HasBackgroundColor = 1L << 20,
        HasForegroundColor = 1L << 21,
        TopSection = 1L << 22,
        BaseSection = 1L << 23,
        DataStyle = 1L << 24,
        NumberFormat = 1L << 25,
        NumberFormat1 = NumberFormat,
        Number = 1L << 26,
        Bold = 1L << 27,
        Italic = 1L << 28,
        Alt = 1L << 29,
        AltAltRowOrGroupHeader = 1L << 30,
        NoFoldSeparator = 1L << 31,
        CaptionStyle = 1L << 32,
        SimulatorInfo = 1L << 33,
        Shaded = 1L << 34,
        HorizontalMerge = 1L << 35,
        DescriptionOffStyle = 1L << 36,
        Title = 1L << 37,
        TitleCell = 1L << 38,
        Subtitle = 1L << 39,
        Wrap = 1L << 40,
        Warning = 1L << 41,
        PositiveDeltaRow = 1L << 42,
        AutoWidth = 1L << 43,
        AutoHeight = 1L << 44,
        AutoMerge = 1L << 45
    }
}
