/*
 * Small enums used during serialization to classify characters, name table border sides and
 * describe font family and pitch.
 */
namespace Synetors.Documents.RichText.Serialization
{
    internal enum CharacterType : byte
    {
        Ascii = 0,
        HighAnsi = 1,
        EastAsian = 2,
        ComplexScript = 3,
    }


    /// <summary>
    /// Sides are named Start and End rather than left and right; values run 0 to 7 in declaration
    /// order, so reordering changes any cast values.
    /// </summary>
    internal enum BorderSide : byte
    {
        Start = 0,
        Top,
        End,
        Bottom,
        BottomRightToTopLeft,
        BottomLeftToTopRight,
        InsideHorizontal,        
        InsideVertical,
        
    }

    #region - Required by serializer -
    internal enum FontFamilyInternal : byte {

        DontCare = 0,
        Roman = 1,
        Swiss = 2,
        Modern = 3,
        Script = 4,
        Decorative = 5,
    }

    /// <summary>
    /// Unlike the byte-backed enums here, this one is int-backed.
    /// </summary>
    internal enum RtfFontPitch : int
    {
        Default = 0,
        Fixed = 1,
        Variable = 2
    }
    #endregion
}
