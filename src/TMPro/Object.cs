/*
 * Small enums and value structs for the text engine: overflow, texture mapping, masking and caret
 * options, plus records for parsed tag attributes, font weight typefaces, sprites inside text and
 * page bounds.
 */
using UnityEngine;

namespace TMPro
{
    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page }
    public enum TextureMappingOptions { Character, Line, Paragraph, MatchAspect }
    /// <summary>
    /// Render sets all eight low bits (0xFF), and DontRender is zero.
    /// </summary>
    public enum TextRenderFlags { DontRender = 0x0, Render = 0xFF}
    public enum MaskingOffsetMode { Percentage, Pixel }
    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }

    // Enum to represent the different states where the Caret position can change.
    public enum CaretPosition { None, Left, Right }

    #region Helper Structs and Enumerators

    public enum MaskingTypes { MaskOff = 0, MaskHard = 1, MaskSoft = 2 }


    public enum TagUnits { Pixels, FontUnits, Percentage }

    /// <summary>
    /// Each non-zero value is a distinct bit (1, 2, 4), so bitwise checks on them never overlap.
    /// </summary>
    public enum TagType { None = 0x0, NumericalValue = 0x1, StringValue = 0x2, ColorValue = 0x4 }

    /// <summary>
    /// Describes one attribute of a parsed tag: a name hash, the kind of value, and where that
    /// value starts and how long it is.
    /// </summary>
    public struct XML_TagAttribute
    {
        public int nameHashCode;
        public TagType valueType;
        public int valueStartIndex;
        public int valueDecimalIndex;
        public int valueLength;
        public int valueHashCode;
    }


    #region Font Weight Structure and Enumeration


    // A weighting scheme for each available font weight
    [System.Serializable]
    public struct TMP_FontWeights
    {
        public TMP_FontAsset regularTypeface;
        public TMP_FontAsset italicTypeface;
    }
    #endregion

    #region Text Input Element Types

    public enum TMP_TextElementType { Character, Sprite }

    #endregion

    public struct TagAttribute
    {
        public int startIndex;
        public int length;
        public int hashCode;
    }

    public struct TMP_SpriteInfo
    {
        public int spriteIndex;
        public int characterIndex;
        public int vertexIndex;
    }

    /// <summary>
    /// Character index range and vertical metrics for one page of text.
    /// </summary>
    public struct TMP_PageInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;
        public float ascender;
        public float baseLine;
        public float descender;
    }

    #endregion
}
