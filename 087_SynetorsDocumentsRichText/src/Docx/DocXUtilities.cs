/*
 * Converts between the rich-text model's enums, sizes and points and the WordprocessingML and
 * DrawingML schema types, in both directions, and turns picture content found inside graphic
 * objects into ImageNode values. Paired extension methods handle each direction: readers map ST_*
 * values to model enums, writers map them back, and most have a nullable overload that returns
 * null for null and otherwise delegates to the plain one. Every switch ends in a fallback, so a
 * value outside the listed cases yields a fixed default instead of an exception. Picture loading
 * starts at UnpackageGraphicalObject and runs through the private visitors, which report
 * unsupported features to the part manager's DocumentManager while still building the node. The
 * only shared state is the static DefaultPackageFactory and the RichTextImage cached in each
 * ImageData's Tag.
 */
namespace Synetors.Documents.RichText.Docx
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Synetors;
	using Synetors.Documents;
	using Synetors.Documents.Core;
	using Synetors.Documents.Core.Packaging;
	using Synetors.Documents.OfficeOpenXml.Core;
	using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
	using Synetors.Documents.OfficeOpenXml.Word;
	using Synetors.Documents.RichText.Serialization;
	using Synetors.Imaging;

    /// <summary>
    /// Holds only static members, so the conversions keep no state of their own beyond the shared
    /// DefaultPackageFactory instance and the image cache that ToRichTextImage stores on
    /// ImageData.Tag.
    /// </summary>
    internal static class DocXUtilities
    {
		/// <summary>
		/// One factory instance is created with the class and shared by every caller; the field is
		/// readonly, so the reference cannot be replaced after initialisation.
		/// </summary>
		public static readonly IPackageFactory DefaultPackageFactory = new PackageFactory();

        /// <summary>
        /// Fifty matches the FiftiethPercent table unit that ST_TblWidth.pct maps to further down:
        /// multiplying a percentage by it gives fiftieths, so 40 percent becomes 40 × 50 = 2000.
        /// </summary>
        public const double TableExtentPercentMultiplier = 50.0;

		private const bool AssertForNotSupportedFeatures = false;

		/// <summary>
		/// Called by the converters when a Word value has no rich-text counterpart; each caller
		/// returns its fallback right after the call, so conversion always goes on with a
		/// substitute value.
		/// </summary>
		public static void DebugFailNotSupported(string message)
		{
		}

        /// <summary>
        /// Reads a Word border style into the model. The two empty styles collapse to None, the
        /// line styles map one to one, and every art border plus custom falls back to Single, so a
        /// decorated border is kept as a plain line.
        /// </summary>
        public static RichTextBorderType ToBorderType(this ST_Border wordBorder)
        {
			switch (wordBorder)
			{
				// nil and none both mean no border; ToST_Border writes None only as none, so a nil
				// border is saved back as none.
				case ST_Border.nil:
				case ST_Border.none:
					return RichTextBorderType.None;

				case ST_Border.single:
					return RichTextBorderType.Single;

				case ST_Border.thick:
					return RichTextBorderType.Thick;

				case ST_Border.@double:
					return RichTextBorderType.Double;

				case ST_Border.dotted:
					return RichTextBorderType.Dotted;

				case ST_Border.dashed:
					return RichTextBorderType.Dashed;

				case ST_Border.dotDash:
					return RichTextBorderType.DotDashed;

				case ST_Border.dotDotDash:
					return RichTextBorderType.DotDotDashed;

				case ST_Border.triple:
					return RichTextBorderType.Triple;

				case ST_Border.thinThickSmallGap:
					return RichTextBorderType.ThinThickSmallGap;

				case ST_Border.thickThinSmallGap:
					return RichTextBorderType.ThickThinSmallGap;

				case ST_Border.thinThickThinSmallGap:
					return RichTextBorderType.ThinThickThinSmallGap;

				case ST_Border.thinThickMediumGap:
					return RichTextBorderType.ThinThickMediumGap;

				case ST_Border.thickThinMediumGap:
					return RichTextBorderType.ThickThinMediumGap;

				case ST_Border.thinThickThinMediumGap:
					return RichTextBorderType.ThinThickThinMediumGap;

				case ST_Border.thinThickLargeGap:
					return RichTextBorderType.ThinThickLargeGap;

				case ST_Border.thickThinLargeGap:
					return RichTextBorderType.ThickThinLargeGap;

				case ST_Border.thinThickThinLargeGap:
					return RichTextBorderType.ThinThickThinLargeGap;

				case ST_Border.wave:
					return RichTextBorderType.Wave;

				case ST_Border.doubleWave:
					return RichTextBorderType.DoublWave;

				case ST_Border.dashSmallGap:
					return RichTextBorderType.DashSmallGap;

				case ST_Border.dashDotStroked:
					return RichTextBorderType.DashDotStroked;

				case ST_Border.threeDEmboss:
					return RichTextBorderType.Embossed;

				case ST_Border.threeDEngrave:
					return RichTextBorderType.Engraved;

				case ST_Border.outset:
					return RichTextBorderType.Outset;

				case ST_Border.inset:
					return RichTextBorderType.Inset;

				// Art and custom borders have no model equivalent; grouping them lets one report
				// and one fallback cover all of them.
				case ST_Border.apples:
				case ST_Border.archedScallops:
				case ST_Border.babyPacifier:
				case ST_Border.babyRattle:
				case ST_Border.balloons3Colors:
				case ST_Border.balloonsHotAir:
				case ST_Border.basicBlackDashes:
				case ST_Border.basicBlackDots:
				case ST_Border.basicBlackSquares:
				case ST_Border.basicThinLines:
				case ST_Border.basicWhiteDashes:
				case ST_Border.basicWhiteDots:
				case ST_Border.basicWhiteSquares:
				case ST_Border.basicWideInline:
				case ST_Border.basicWideMidline:
				case ST_Border.basicWideOutline:
				case ST_Border.bats:
				case ST_Border.birds:
				case ST_Border.birdsFlight:
				case ST_Border.cabins:
				case ST_Border.cakeSlice:
				case ST_Border.candyCorn:
				case ST_Border.celticKnotwork:
				case ST_Border.certificateBanner:
				case ST_Border.chainLink:
				case ST_Border.champagneBottle:
				case ST_Border.checkedBarBlack:
				case ST_Border.checkedBarColor:
				case ST_Border.checkered:
				case ST_Border.christmasTree:
				case ST_Border.circlesLines:
				case ST_Border.circlesRectangles:
				case ST_Border.classicalWave:
				case ST_Border.clocks:
				case ST_Border.compass:
				case ST_Border.confetti:
				case ST_Border.confettiGrays:
				case ST_Border.confettiOutline:
				case ST_Border.confettiStreamers:
				case ST_Border.confettiWhite:
				case ST_Border.cornerTriangles:
				case ST_Border.couponCutoutDashes:
				case ST_Border.couponCutoutDots:
				case ST_Border.crazyMaze:
				case ST_Border.creaturesButterfly:
				case ST_Border.creaturesFish:
				case ST_Border.creaturesInsects:
				case ST_Border.creaturesLadyBug:
				case ST_Border.crossStitch:
				case ST_Border.cup:
				case ST_Border.decoArch:
				case ST_Border.decoArchColor:
				case ST_Border.decoBlocks:
				case ST_Border.diamondsGray:
				case ST_Border.doubleD:
				case ST_Border.doubleDiamonds:
				case ST_Border.earth1:
				case ST_Border.earth2:
				case ST_Border.earth3:
				case ST_Border.eclipsingSquares1:
				case ST_Border.eclipsingSquares2:
				case ST_Border.eggsBlack:
				case ST_Border.fans:
				case ST_Border.film:
				case ST_Border.firecrackers:
				case ST_Border.flowersBlockPrint:
				case ST_Border.flowersDaisies:
				case ST_Border.flowersModern1:
				case ST_Border.flowersModern2:
				case ST_Border.flowersPansy:
				case ST_Border.flowersRedRose:
				case ST_Border.flowersRoses:
				case ST_Border.flowersTeacup:
				case ST_Border.flowersTiny:
				case ST_Border.gems:
				case ST_Border.gingerbreadMan:
				case ST_Border.gradient:
				case ST_Border.handmade1:
				case ST_Border.handmade2:
				case ST_Border.heartBalloon:
				case ST_Border.heartGray:
				case ST_Border.hearts:
				case ST_Border.heebieJeebies:
				case ST_Border.holly:
				case ST_Border.houseFunky:
				case ST_Border.hypnotic:
				case ST_Border.iceCreamCones:
				case ST_Border.lightBulb:
				case ST_Border.lightning1:
				case ST_Border.lightning2:
				case ST_Border.mapPins:
				case ST_Border.mapleLeaf:
				case ST_Border.mapleMuffins:
				case ST_Border.marquee:
				case ST_Border.marqueeToothed:
				case ST_Border.moons:
				case ST_Border.mosaic:
				case ST_Border.musicNotes:
				case ST_Border.northwest:
				case ST_Border.ovals:
				case ST_Border.packages:
				case ST_Border.palmsBlack:
				case ST_Border.palmsColor:
				case ST_Border.paperClips:
				case ST_Border.papyrus:
				case ST_Border.partyFavor:
				case ST_Border.partyGlass:
				case ST_Border.pencils:
				case ST_Border.people:
				case ST_Border.peopleWaving:
				case ST_Border.peopleHats:
				case ST_Border.poinsettias:
				case ST_Border.postageStamp:
				case ST_Border.pumpkin1:
				case ST_Border.pushPinNote2:
				case ST_Border.pushPinNote1:
				case ST_Border.pyramids:
				case ST_Border.pyramidsAbove:
				case ST_Border.quadrants:
				case ST_Border.rings:
				case ST_Border.safari:
				case ST_Border.valletec:
				case ST_Border.valletecGray:
				case ST_Border.scaredCat:
				case ST_Border.seattle:
				case ST_Border.shadowedSquares:
				case ST_Border.sharksTeeth:
				case ST_Border.shorebirdTracks:
				case ST_Border.skyrocket:
				case ST_Border.snowflakeFancy:
				case ST_Border.snowflakes:
				case ST_Border.sombrero:
				case ST_Border.southwest:
				case ST_Border.stars:
				case ST_Border.starsTop:
				case ST_Border.stars3d:
				case ST_Border.starsBlack:
				case ST_Border.starsShadowed:
				case ST_Border.sun:
				case ST_Border.swirligig:
				case ST_Border.tornPaper:
				case ST_Border.tornPaperBlack:
				case ST_Border.trees:
				case ST_Border.triangleParty:
				case ST_Border.triangles:
				case ST_Border.tribal1:
				case ST_Border.tribal2:
				case ST_Border.tribal3:
				case ST_Border.tribal4:
				case ST_Border.tribal5:
				case ST_Border.tribal6:
				case ST_Border.twistedLines1:
				case ST_Border.twistedLines2:
				case ST_Border.vine:
				case ST_Border.waveline:
				case ST_Border.weavingAngles:
				case ST_Border.weavingBraid:
				case ST_Border.weavingRibbon:
				case ST_Border.weavingStrips:
				case ST_Border.whiteFlowers:
				case ST_Border.woodwork:
				case ST_Border.xIllusions:
				case ST_Border.zanyTriangles:
				case ST_Border.zigZag:
				case ST_Border.zigZagStitch:
				case ST_Border.custom:
				{
					// Concatenating the enum uses its name, so an apples border gives the text
					// "Unsupported ST_Border: apples".
					string message = "Unsupported ST_Border: " + wordBorder;
					
					DocXUtilities.DebugFailNotSupported(message);
					// Returning Single keeps a visible line where the source had a border;
					// returning None here would remove it from the model.
					return RichTextBorderType.Single;
				}

				// Any value not named above also becomes Single, but without the report made for
				// art borders.
				default:
					return RichTextBorderType.Single;
			}
        }

		/// <summary>
		/// Maps the five Word emphasis marks one to one; ToST_Em is the exact inverse for these
		/// five.
		/// </summary>
		public static CharacterEmphasisMark ToCharacterEmphasisMark(this ST_Em wordEm)
		{
			switch (wordEm)
			{
				case ST_Em.none:
					return CharacterEmphasisMark.None;

				case ST_Em.dot:
					return CharacterEmphasisMark.Dot;

				case ST_Em.comma:
					return CharacterEmphasisMark.Comma;

				case ST_Em.circle:
					return CharacterEmphasisMark.Circle;

				case ST_Em.underDot:
					return CharacterEmphasisMark.UnderDot;

				// An unlisted value reads as no mark rather than failing.
				default:
					return CharacterEmphasisMark.None;
			}
        }

        /// <summary>
        /// Writes a model point as a DrawingML point in EMUs. A null point gives a null element, so
        /// callers can assign the result straight to an optional property.
        /// </summary>
        public static CT_Point2D ToCT_Point2D(this RichTextPoint? point)
        {
			if (!point.HasValue)
			{
				return null;
			}

			// Each coordinate is taken in EMUs, passed through MidpointRoundingAwayFromZero and
			// cast to long for the X and Y properties.
			return new CT_Point2D()
			{
				X = (long)Utilities.MidpointRoundingAwayFromZero(point.Value.X.Emus),
				Y = (long)Utilities.MidpointRoundingAwayFromZero(point.Value.Y.Emus)
			};
		}

		/// <summary>
		/// Nullable overload: null stays null, otherwise the plain overload below does the work so
		/// both share one conversion.
		/// </summary>
		public static CT_PositiveSize2D ToCT_PositiveSize2D(this RichTextSize? size)
		{
			if (!size.HasValue)
			{
				return null;
			}

			return size.Value.ToCT_PositiveSize2D();
		}

		/// <summary>
		/// Writes width and height as CX and CY in EMUs with the same rounding as ToCT_Point2D;
		/// ToRichTextSize reads them back as EMU_inch extents.
		/// </summary>
		public static CT_PositiveSize2D ToCT_PositiveSize2D(this RichTextSize size)
		{
			return new CT_PositiveSize2D()
			{
				CX = (long)Utilities.MidpointRoundingAwayFromZero(size.Width.Emus),
				CY = (long)Utilities.MidpointRoundingAwayFromZero(size.Height.Emus)
			};
		}

        /// <summary>
        /// Copies crop offsets into a relative rectangle without scaling, mirroring LoadBlipFill,
        /// which builds RectOffsets from SrcRect field by field; a crop read from a file is
        /// therefore written back with the same four numbers.
        /// </summary>
        public static CT_RelativeRect ToCT_RelativeRect(this RectOffsets? rectOffsets)
        {
			if (!rectOffsets.HasValue)
			{
				return null;
			}

			var value = rectOffsets.Value;

			return new CT_RelativeRect()
			{
				B = value.Bottom,
				L = value.Left,
				R = value.Right,
				T = value.Top
			};
        }

        /// <summary>
        /// Writes the flip flags, rotation and stretch size of an image transform. A null transform
        /// gives a null xfrm element.
        /// </summary>
        public static CT_Transform2D ToCT_Transform2D(this RichTextImageTransform transform)
        {
			if (transform == null)
			{
				return null;
			}

			// Rotation passes through MidpointRoundingAwayFromZero before the float cast, while
			// LoadXfrm copies it in unrounded, so a fractional angle read from a file is not
			// written back exactly as read.
			return new CT_Transform2D()
			{
				HorizontalFlip = transform.FlipHorizontally,
				VerticalFlip = transform.FlipVertically,
				Rotation = (float)Utilities.MidpointRoundingAwayFromZero(transform.RotationAngle),
				Extents = transform.StretchSize.ToCT_PositiveSize2D()
			};
        }

		/// <summary>
		/// Reads an optional signed twips measure; no value gives no extent, which lets callers
		/// tell an absent attribute from a zero one.
		/// </summary>
		public static Extent? ToExtent(this ST_SignedTwipsMeasure? twipsMeasure)
		{
			if (!twipsMeasure.HasValue)
			{
				return null;
			}

			return twipsMeasure.GetValueOrDefault().ToExtent();
		}

		/// <summary>
		/// Wraps the measure's GetTwips count in an Extent tagged Twips, so 720 in the file becomes
		/// an Extent of 720 twips; ToST_SignedTwipsMeasure goes back through Extent.Twips.
		/// </summary>
		public static Extent ToExtent(this ST_SignedTwipsMeasure twipsMeasure)
		{
			return new Extent(twipsMeasure.GetTwips(), ExtentUnitType.Twips);
		}

		/// <summary>
		/// Same as the signed version for the unsigned twips measure type; null in gives null out.
		/// </summary>
		public static Extent? ToExtent(this ST_TwipsMeasure? twipsMeasure)
		{
			if (!twipsMeasure.HasValue)
			{
				return null;
			}

			return twipsMeasure.GetValueOrDefault().ToExtent();
		}

		/// <summary>
		/// Unsigned counterpart of the conversion above; ToST_TwipsMeasure reverses it through
		/// Extent.Twips.
		/// </summary>
		public static Extent ToExtent(this ST_TwipsMeasure twipsMeasure)
		{
			return new Extent(twipsMeasure.GetTwips(), ExtentUnitType.Twips);
		}

        /// <summary>
        /// Reads an optional row height rule; null means the rule was absent, not Auto.
        /// </summary>
        public static ExtentRule? ToExtentRule(this ST_HeightRule? wordHeightRule)
        {
			if (!wordHeightRule.HasValue)
			{
				return null;
			}

			return wordHeightRule.GetValueOrDefault().ToExtentRule();
        }

        /// <summary>
        /// Maps the three height rules one to one; any other value reads as Auto, and
        /// ToST_HeightRule is the inverse.
        /// </summary>
        public static ExtentRule ToExtentRule(this ST_HeightRule wordHeightRule)
        {
			switch (wordHeightRule)
			{
				case ST_HeightRule.auto:
					return ExtentRule.Auto;

				case ST_HeightRule.exact:
					return ExtentRule.Exact;

				case ST_HeightRule.atLeast:
					return ExtentRule.AtLeast;

				default:
					return ExtentRule.Auto;
			}
        }

        /// <summary>
        /// Line spacing has its own Word enum but shares the three-way ExtentRule with row heights,
        /// so a model value can be written back through either ToST_HeightRule or
        /// ToST_LineSpacingRule depending on which property it came from.
        /// </summary>
        public static ExtentRule ToExtentRule(this ST_LineSpacingRule wordLineSpacingRule)
        {
			switch (wordLineSpacingRule)
			{
				case ST_LineSpacingRule.auto:
					return ExtentRule.Auto;

				case ST_LineSpacingRule.exact:
					return ExtentRule.Exact;

				case ST_LineSpacingRule.atLeast:
					return ExtentRule.AtLeast;

				default:
					return ExtentRule.Auto;
			}
        }

		/// <summary>
		/// Reads the optional font hint; null stays null so an absent hint is not turned into
		/// Default.
		/// </summary>
		public static FontUsageHint? ToFontUsageHint(this ST_Hint? wordHint)
		{
			if (!wordHint.HasValue)
			{
				return null;
			}

			return wordHint.GetValueOrDefault().ToFontUsageHint();
		}

		/// <summary>
		/// default, eastAsia and cs map to Default, EastAsian and ComplexScript; any other value
		/// reads as Default.
		/// </summary>
		public static FontUsageHint ToFontUsageHint(this ST_Hint wordHint)
		{
			switch (wordHint)
			{
				case ST_Hint.@default:
					return FontUsageHint.Default;

				case ST_Hint.eastAsia:
					return FontUsageHint.EastAsian;

				case ST_Hint.cs:
					return FontUsageHint.ComplexScript;

				default:
					return FontUsageHint.Default;
			}
		}

        /// <summary>
        /// Highlight colours map by name, seventeen values including None, and ToST_HighlightColor
        /// is the exact inverse; an unknown value reads as None.
        /// </summary>
        public static HighlightColor ToHighlightColor(this ST_HighlightColor wordHighlightColor)
        {
			switch (wordHighlightColor)
			{
				case ST_HighlightColor.none:
					return HighlightColor.None;

				case ST_HighlightColor.black:
					return HighlightColor.Black;

				case ST_HighlightColor.blue:
					return HighlightColor.Blue;

				case ST_HighlightColor.cyan:
					return HighlightColor.Cyan;

				case ST_HighlightColor.green:
					return HighlightColor.Green;

				case ST_HighlightColor.magenta:
					return HighlightColor.Magenta;

				case ST_HighlightColor.red:
					return HighlightColor.Red;

				case ST_HighlightColor.yellow:
					return HighlightColor.Yellow;

				case ST_HighlightColor.white:
					return HighlightColor.White;

				case ST_HighlightColor.darkBlue:
					return HighlightColor.DarkBlue;

				case ST_HighlightColor.darkCyan:
					return HighlightColor.DarkCyan;

				case ST_HighlightColor.darkGreen:
					return HighlightColor.DarkGreen;

				case ST_HighlightColor.darkMagenta:
					return HighlightColor.DarkMagenta;

				case ST_HighlightColor.darkRed:
					return HighlightColor.DarkRed;

				case ST_HighlightColor.darkYellow:
					return HighlightColor.DarkYellow;

				case ST_HighlightColor.darkGray:
					return HighlightColor.DarkGray;

				case ST_HighlightColor.lightGray:
					return HighlightColor.LightGray;

				default:
					return HighlightColor.None;
			}
        }

		/// <summary>
		/// Maps a break's clear attribute; both this and ToST_BrClear fall back to none, so an
		/// unknown value comes out as none either way.
		/// </summary>
		public static LineBreakClearMode ToLineBreakClearMode(this ST_BrClear wordBrClear)
		{
			switch (wordBrClear)
			{
				case ST_BrClear.none:
					return LineBreakClearMode.None;

				case ST_BrClear.all:
					return LineBreakClearMode.All;

				case ST_BrClear.left:
					return LineBreakClearMode.Left;

				case ST_BrClear.right:
					return LineBreakClearMode.Right;

				default:
					return LineBreakClearMode.None;
			}
		}

		/// <summary>
		/// Break types map one to one; an unknown type is read as an ordinary text-wrapping break,
		/// the same fallback ToST_BrType uses.
		/// </summary>
		public static LineBreakType ToLineBreakType(this ST_BrType wordBrType)
		{
			switch (wordBrType)
			{
				case ST_BrType.textWrapping:
					return LineBreakType.TextWrapping;

				case ST_BrType.page:
					return LineBreakType.Page;

				case ST_BrType.column:
					return LineBreakType.Column;

				default:
					return LineBreakType.TextWrapping;
			}
		}

		/// <summary>
		/// Maps six Word text directions; anything else reads as LeftRightTopBottom, which is also
		/// the writer's fallback.
		/// </summary>
		public static LineFlowDirection ToLineFlowDirection(this ST_TextDirection wordTextDirection)
		{
			switch (wordTextDirection)
			{
				case ST_TextDirection.lrTb:
					return LineFlowDirection.LeftRightTopBottom;

				case ST_TextDirection.tbRl:
					return LineFlowDirection.TopBottomRightLeft;

				case ST_TextDirection.btLr:
					return LineFlowDirection.BottomTopLeftRight;

				// lrTbV, tbRlV and tbLrV become the Vertical variants of the matching model
				// directions.
				case ST_TextDirection.lrTbV:
					return LineFlowDirection.LeftRightTopBottomVertical;

				case ST_TextDirection.tbRlV:
					return LineFlowDirection.TopBottomRightLeftVertical;

				case ST_TextDirection.tbLrV:
					return LineFlowDirection.TopBottomLeftRightVertical;

				default:
					return LineFlowDirection.LeftRightTopBottom;
			}
		}

        /// <summary>
        /// Reads a numbering definition's level type: singleLevel is Simple, multilevel is Multi
        /// and hybridMultilevel is MixedMulti.
        /// </summary>
        public static ListType ToListType(this ST_MultiLevelType wordMultiLevelType)
        {
			switch (wordMultiLevelType)
			{
				case ST_MultiLevelType.singleLevel:
					return ListType.Simple;

				case ST_MultiLevelType.multilevel:
					return ListType.Multi;

				case ST_MultiLevelType.hybridMultilevel:
					return ListType.MixedMulti;

				// Unknown values read as Multi, matching the fallback of ToST_MultiLevelType.
				default:
					return ListType.Multi;
			}
        }

        /// <summary>
        /// Number alignment reads the same ST_Jc enum as paragraph alignment but keeps only left,
        /// right and center.
        /// </summary>
        public static NumberAlignment? ToNumberAlignment(this ST_Jc? wordAlignment)
        {
			if (!wordAlignment.HasValue)
			{
				return null;
			}

			return wordAlignment.GetValueOrDefault().ToNumberAlignment();
        }

        public static NumberAlignment ToNumberAlignment(this ST_Jc wordAlignment)
        {
			switch (wordAlignment)
			{
				case ST_Jc.left:
					return NumberAlignment.Left;

				case ST_Jc.right:
					return NumberAlignment.Right;

				case ST_Jc.center:
					return NumberAlignment.Center;

				// both, distribute and any other ST_Jc value read as Left for numbers, so such an
				// alignment on a number is saved back as left.
				default:
					return NumberAlignment.Left;
			}
        }

        /// <summary>
        /// Maps what follows a list number; unknown values read as Nothing, which is also the
        /// writer's fallback.
        /// </summary>
        public static NumberSuffix ToNumberSuffix(this ST_LevelSuffix wordLevelSuffix)
        {
			switch (wordLevelSuffix)
			{
				case ST_LevelSuffix.tab:
					return NumberSuffix.Tab;

				case ST_LevelSuffix.space:
					return NumberSuffix.Space;

				case ST_LevelSuffix.nothing:
					return NumberSuffix.Nothing;

				default:
					return NumberSuffix.Nothing;
			}
        }

        /// <summary>
        /// Compares with null instead of using HasValue, which means the same thing for a nullable
        /// enum.
        /// </summary>
        public static ParagraphAlignment? ToParagraphAlignment(this ST_Jc? wordAlignment)
        {
			if (wordAlignment == null)
			{
				return null;
			}

			return wordAlignment.GetValueOrDefault().ToParagraphAlignment();
        }

        /// <summary>
        /// Maps five paragraph alignments; other ST_Jc values read as Left, the same fallback
        /// ToST_Jc uses for paragraphs.
        /// </summary>
        public static ParagraphAlignment ToParagraphAlignment(this ST_Jc wordAlignment)
        {
			switch (wordAlignment)
			{
				case ST_Jc.left:
					return ParagraphAlignment.Left;

				case ST_Jc.center:
					return ParagraphAlignment.Center;

				case ST_Jc.right:
					return ParagraphAlignment.Right;

				// both is Word's name for justified text and distribute for the distributed form.
				case ST_Jc.both:
					return ParagraphAlignment.Justified;

				case ST_Jc.distribute:
					return ParagraphAlignment.JustifiedDistributed;

				default:
					return ParagraphAlignment.Left;
			}
        }

		/// <summary>
		/// Maps the five paragraph text alignments one to one; unknown values read as Top, the same
		/// fallback as ToST_TextAlignment.
		/// </summary>
		public static ParagraphTextAlignment ToParagraphTextAlignment(this ST_TextAlignment wordTextAlignment)
		{
			switch (wordTextAlignment)
			{
				case ST_TextAlignment.top:
					return ParagraphTextAlignment.Top;

				case ST_TextAlignment.center:
					return ParagraphTextAlignment.Center;

				case ST_TextAlignment.baseline:
					return ParagraphTextAlignment.Baseline;

				case ST_TextAlignment.bottom:
					return ParagraphTextAlignment.Bottom;

				case ST_TextAlignment.auto:
					return ParagraphTextAlignment.Auto;

				default:
					return ParagraphTextAlignment.Top;
			}
		}

        /// <summary>
        /// Reads a DrawingML point into twips extents: each coordinate goes through GetTwips and is
        /// tagged Twips. There is no null check here, so a null point2d throws
        /// NullReferenceException on the first property access.
        /// </summary>
        public static RichTextPoint ToRichTextPoint(this CT_Point2D point2d)
        {
			var x = point2d.X;

			return new RichTextPoint(
				new Extent(x.GetTwips(), ExtentUnitType.Twips),
				new Extent(point2d.Y.GetTwips(), ExtentUnitType.Twips));
        }

        /// <summary>
        /// Optional run vertical alignment; null means the property is absent, not Baseline.
        /// </summary>
        public static RunVerticalAlignment? ToRunVerticalAlignment(this ST_VerticalAlignRun? wordVerticalAlignRun)
        {
			if (!wordVerticalAlignRun.HasValue)
			{
				return null;
			}

			return wordVerticalAlignRun.GetValueOrDefault().ToRunVerticalAlignment();
        }

        /// <summary>
        /// Baseline, superscript and subscript map one to one; unknown values read as Baseline.
        /// </summary>
        public static RunVerticalAlignment ToRunVerticalAlignment(this ST_VerticalAlignRun wordVerticalAlignRun)
        {
			switch (wordVerticalAlignRun)
			{
				case ST_VerticalAlignRun.baseline:
					return RunVerticalAlignment.Baseline;

				case ST_VerticalAlignRun.superscript:
					return RunVerticalAlignment.Superscript;

				case ST_VerticalAlignRun.subscript:
					return RunVerticalAlignment.Subscript;

				default:
					return RunVerticalAlignment.Baseline;
			}
        }

        /// <summary>
        /// Reads a shading pattern: stripes, crosses and percentage fills map by name. Unknown
        /// values read as Solid, whereas ToST_Shd falls back to clear, so the two directions do not
        /// share a default.
        /// </summary>
        public static ShadingPattern ToShadingPattern(this ST_Shd wordShd)
        {
			switch (wordShd)
			{
				// nil collapses into Clear, so a nil shading is written back as clear.
				case ST_Shd.nil:
				case ST_Shd.clear:
					return ShadingPattern.Clear;

				case ST_Shd.solid:
					return ShadingPattern.Solid;

				case ST_Shd.horzStripe:
					return ShadingPattern.HorizontalStripe;

				case ST_Shd.vertStripe:
					return ShadingPattern.VerticalStripe;

				case ST_Shd.reverseDiagStripe:
					return ShadingPattern.ReverseDiagonalStripe;

				case ST_Shd.diagStripe:
					return ShadingPattern.DiagonalStripe;

				case ST_Shd.horzCross:
					return ShadingPattern.HorizontalCross;

				case ST_Shd.diagCross:
					return ShadingPattern.DiagonalCross;

				case ST_Shd.thinHorzStripe:
					return ShadingPattern.ThinHorizontalStripe;

				case ST_Shd.thinVertStripe:
					return ShadingPattern.ThinVerticalStripe;

				case ST_Shd.thinReverseDiagStripe:
					return ShadingPattern.ThinReverseDiagonalStripe;

				case ST_Shd.thinDiagStripe:
					return ShadingPattern.ThinDiagonalStripe;

				case ST_Shd.thinHorzCross:
					return ShadingPattern.ThinHorizontalCross;

				case ST_Shd.thinDiagCross:
					return ShadingPattern.ThinDiagonalCross;

				// The percentage patterns keep each Word step, including 12, 37, 62 and 87, as its
				// own model value instead of snapping it to a neighbour.
				case ST_Shd.pct5:
					return ShadingPattern.Pct5;

				case ST_Shd.pct10:
					return ShadingPattern.Pct10;

				case ST_Shd.pct12:
					return ShadingPattern.Pct12;

				case ST_Shd.pct15:
					return ShadingPattern.Pct15;

				case ST_Shd.pct20:
					return ShadingPattern.Pct20;

				case ST_Shd.pct25:
					return ShadingPattern.Pct25;

				case ST_Shd.pct30:
					return ShadingPattern.Pct30;

				case ST_Shd.pct35:
					return ShadingPattern.Pct35;

				case ST_Shd.pct37:
					return ShadingPattern.Pct37;

				case ST_Shd.pct40:
					return ShadingPattern.Pct40;

				case ST_Shd.pct45:
					return ShadingPattern.Pct45;

				case ST_Shd.pct50:
					return ShadingPattern.Pct50;

				case ST_Shd.pct55:
					return ShadingPattern.Pct55;

				case ST_Shd.pct60:
					return ShadingPattern.Pct60;

				case ST_Shd.pct62:
					return ShadingPattern.Pct62;

				case ST_Shd.pct65:
					return ShadingPattern.Pct65;

				case ST_Shd.pct70:
					return ShadingPattern.Pct70;

				case ST_Shd.pct75:
					return ShadingPattern.Pct75;

				case ST_Shd.pct80:
					return ShadingPattern.Pct80;

				case ST_Shd.pct85:
					return ShadingPattern.Pct85;

				case ST_Shd.pct87:
					return ShadingPattern.Pct87;

				case ST_Shd.pct90:
					return ShadingPattern.Pct90;

				case ST_Shd.pct95:
					return ShadingPattern.Pct95;

				default:
					return ShadingPattern.Solid;
			}
        }

        /// <summary>
        /// Writes a model border style; each listed model value maps to the Word style that
        /// ToBorderType reads into it.
        /// </summary>
        public static ST_Border ToST_Border(this RichTextBorderType rtdBorder)
        {
			switch (rtdBorder)
			{
				case RichTextBorderType.None:
					return ST_Border.none;

				case RichTextBorderType.Single:
					return ST_Border.single;

				case RichTextBorderType.Thick:
					return ST_Border.thick;

				case RichTextBorderType.Double:
					return ST_Border.@double;

				case RichTextBorderType.Dotted:
					return ST_Border.dotted;

				case RichTextBorderType.Dashed:
					return ST_Border.dashed;

				case RichTextBorderType.DotDashed:
					return ST_Border.dotDash;

				case RichTextBorderType.DotDotDashed:
					return ST_Border.dotDotDash;

				case RichTextBorderType.Triple:
					return ST_Border.triple;

				case RichTextBorderType.ThinThickSmallGap:
					return ST_Border.thinThickSmallGap;

				case RichTextBorderType.ThickThinSmallGap:
					return ST_Border.thickThinSmallGap;

				case RichTextBorderType.ThinThickThinSmallGap:
					return ST_Border.thinThickThinSmallGap;

				case RichTextBorderType.ThinThickMediumGap:
					return ST_Border.thinThickMediumGap;

				case RichTextBorderType.ThickThinMediumGap:
					return ST_Border.thickThinMediumGap;

				case RichTextBorderType.ThinThickThinMediumGap:
					return ST_Border.thinThickThinMediumGap;

				case RichTextBorderType.ThinThickLargeGap:
					return ST_Border.thinThickLargeGap;

				case RichTextBorderType.ThickThinLargeGap:
					return ST_Border.thickThinLargeGap;

				case RichTextBorderType.ThinThickThinLargeGap:
					return ST_Border.thinThickThinLargeGap;

				case RichTextBorderType.Wave:
					return ST_Border.wave;

				case RichTextBorderType.DoublWave:
					return ST_Border.doubleWave;

				case RichTextBorderType.DashSmallGap:
					return ST_Border.dashSmallGap;

				case RichTextBorderType.DashDotStroked:
					return ST_Border.dashDotStroked;

				case RichTextBorderType.Embossed:
					return ST_Border.threeDEmboss;

				case RichTextBorderType.Engraved:
					return ST_Border.threeDEngrave;

				case RichTextBorderType.Outset:
					return ST_Border.outset;

				case RichTextBorderType.Inset:
					return ST_Border.inset;

				// An unlisted model value is written as none and so removes the border, while the
				// reader's fallback for unknown Word values is Single.
				default:
					return ST_Border.none;
			}
        }

		/// <summary>
		/// Inverse of ToLineBreakClearMode for the four listed modes.
		/// </summary>
		public static ST_BrClear ToST_BrClear(this LineBreakClearMode rtdBrClear)
		{
			switch (rtdBrClear)
			{
				case LineBreakClearMode.None:
					return ST_BrClear.none;

				case LineBreakClearMode.All:
					return ST_BrClear.all;

				case LineBreakClearMode.Left:
					return ST_BrClear.left;

				case LineBreakClearMode.Right:
					return ST_BrClear.right;

				default:
					return ST_BrClear.none;
			}
		}

		public static ST_BrType ToST_BrType(this LineBreakType rtdBrType)
		{
			switch (rtdBrType)
			{
				case LineBreakType.TextWrapping:
					return ST_BrType.textWrapping;

				case LineBreakType.Page:
					return ST_BrType.page;

				case LineBreakType.Column:
					return ST_BrType.column;

				default:
					return ST_BrType.textWrapping;
			}
		}

        /// <summary>
        /// Writes an optional drop-cap setting; null stays null.
        /// </summary>
        public static ST_DropCap? ToST_DropCap(this TextFrameDropCap? rtdDropCap)
        {
			if (!rtdDropCap.HasValue)
			{
				return null;
			}

			return rtdDropCap.GetValueOrDefault().ToST_DropCap();
        }

        /// <summary>
        /// Drop, Margin and None map by name; unknown values are written as none, the same fallback
        /// as ToTextFrameDropCap.
        /// </summary>
        public static ST_DropCap ToST_DropCap(this TextFrameDropCap rtdDropCap)
        {
			switch (rtdDropCap)
			{
				case TextFrameDropCap.Drop:
					return ST_DropCap.drop;

				case TextFrameDropCap.Margin:
					return ST_DropCap.margin;

				case TextFrameDropCap.None:
					return ST_DropCap.none;

				default:
					return ST_DropCap.none;
			}
        }

        /// <summary>
        /// Inverse of ToCharacterEmphasisMark; unknown marks are written as none.
        /// </summary>
        public static ST_Em ToST_Em(this CharacterEmphasisMark rtdEm)
        {
			switch (rtdEm)
			{
				case CharacterEmphasisMark.None:
					return ST_Em.none;

				case CharacterEmphasisMark.Dot:
					return ST_Em.dot;

				case CharacterEmphasisMark.Comma:
					return ST_Em.comma;

				case CharacterEmphasisMark.Circle:
					return ST_Em.circle;

				case CharacterEmphasisMark.UnderDot:
					return ST_Em.underDot;

				default:
					return ST_Em.none;
			}
        }

		/// <summary>
		/// Horizontal and vertical anchors share the model enum TextFrameAnchor; this overload
		/// targets the horizontal Word enum.
		/// </summary>
		public static ST_HAnchor? ToST_HAnchor(this TextFrameAnchor? rtdHAnchor)
		{
			if (!rtdHAnchor.HasValue)
			{
				return null;
			}

			return rtdHAnchor.GetValueOrDefault().ToST_HAnchor();
		}

		public static ST_HAnchor ToST_HAnchor(this TextFrameAnchor rtdHAnchor)
		{
			switch (rtdHAnchor)
			{
				// The model's Paragraph anchor is Word's text anchor, in both the horizontal and
				// vertical conversions.
				case TextFrameAnchor.Paragraph:
					return ST_HAnchor.text;

				case TextFrameAnchor.Page:
					return ST_HAnchor.page;

				case TextFrameAnchor.Margin:
					return ST_HAnchor.margin;

				// Unknown anchors are written as margin; ToTextFrameAnchor uses the same fallback,
				// so margin is the default in both directions.
				default:
					return ST_HAnchor.margin;
			}
		}

        public static ST_HeightRule? ToST_HeightRule(this ExtentRule? rtdHeightRule)
        {
			if (!rtdHeightRule.HasValue)
			{
				return null;
			}

			return rtdHeightRule.GetValueOrDefault().ToST_HeightRule();
        }

        /// <summary>
        /// Writes an ExtentRule as a row height rule; auto is the fallback here and in
        /// ToExtentRule.
        /// </summary>
        public static ST_HeightRule ToST_HeightRule(this ExtentRule rtdHeightRule)
        {
			switch (rtdHeightRule)
			{
				case ExtentRule.Auto:
					return ST_HeightRule.auto;

				case ExtentRule.Exact:
					return ST_HeightRule.exact;

				case ExtentRule.AtLeast:
					return ST_HeightRule.atLeast;

				default:
					return ST_HeightRule.auto;
			}
        }

        /// <summary>
        /// Inverse of ToHighlightColor for all seventeen colours; an unknown value is written as
        /// none.
        /// </summary>
        public static ST_HighlightColor ToST_HighlightColor(this HighlightColor rtdHighlightColor)
        {
			switch (rtdHighlightColor)
			{
				case HighlightColor.None:
					return ST_HighlightColor.none;

				case HighlightColor.Black:
					return ST_HighlightColor.black;

				case HighlightColor.Blue:
					return ST_HighlightColor.blue;

				case HighlightColor.Cyan:
					return ST_HighlightColor.cyan;

				case HighlightColor.Green:
					return ST_HighlightColor.green;

				case HighlightColor.Magenta:
					return ST_HighlightColor.magenta;

				case HighlightColor.Red:
					return ST_HighlightColor.red;

				case HighlightColor.Yellow:
					return ST_HighlightColor.yellow;

				case HighlightColor.White:
					return ST_HighlightColor.white;

				case HighlightColor.DarkBlue:
					return ST_HighlightColor.darkBlue;

				case HighlightColor.DarkCyan:
					return ST_HighlightColor.darkCyan;

				case HighlightColor.DarkGreen:
					return ST_HighlightColor.darkGreen;

				case HighlightColor.DarkMagenta:
					return ST_HighlightColor.darkMagenta;

				case HighlightColor.DarkRed:
					return ST_HighlightColor.darkRed;

				case HighlightColor.DarkYellow:
					return ST_HighlightColor.darkYellow;

				case HighlightColor.DarkGray:
					return ST_HighlightColor.darkGray;

				case HighlightColor.LightGray:
					return ST_HighlightColor.lightGray;

				default:
					return ST_HighlightColor.none;
			}
        }

		public static ST_Hint? ToST_Hint(this FontUsageHint? rtdHint)
		{
			if (!rtdHint.HasValue)
			{
				return null;
			}

			return rtdHint.GetValueOrDefault().ToST_Hint();
		}

		/// <summary>
		/// Inverse of ToFontUsageHint; ComplexScript is written as cs and unknown hints as default.
		/// </summary>
		public static ST_Hint ToST_Hint(this FontUsageHint rtdHint)
		{
			switch (rtdHint)
			{
				case FontUsageHint.Default:
					return ST_Hint.@default;

				case FontUsageHint.EastAsian:
					return ST_Hint.eastAsia;

				case FontUsageHint.ComplexScript:
					return ST_Hint.cs;

				default:
					return ST_Hint.@default;
			}
		}

        /// <summary>
        /// The same ST_Jc enum serves numbers and paragraphs, so there are two ToST_Jc overloads
        /// chosen by the model type.
        /// </summary>
        public static ST_Jc? ToST_Jc(this NumberAlignment? rtdAlignment)
        {
			if (!rtdAlignment.HasValue)
			{
				return null;
			}

			return rtdAlignment.GetValueOrDefault().ToST_Jc();
        }

        /// <summary>
        /// Only left, right and center are produced for numbers; unknown values become left.
        /// </summary>
        public static ST_Jc ToST_Jc(this NumberAlignment rtdAlignment)
        {
			switch (rtdAlignment)
			{
				case NumberAlignment.Left:
					return ST_Jc.left;

				case NumberAlignment.Right:
					return ST_Jc.right;

				case NumberAlignment.Center:
					return ST_Jc.center;

				default:
					return ST_Jc.left;
			}
        }

        public static ST_Jc? ToST_Jc(this ParagraphAlignment? rtdAlignment)
        {
			if (!rtdAlignment.HasValue)
			{
				return null;
			}

			return rtdAlignment.GetValueOrDefault().ToST_Jc();
        }

        /// <summary>
        /// Justified writes both and JustifiedDistributed writes distribute, the inverse of
        /// ToParagraphAlignment; unknown values become left.
        /// </summary>
        public static ST_Jc ToST_Jc(this ParagraphAlignment rtdAlignment)
        {
			switch (rtdAlignment)
			{
				case ParagraphAlignment.Left:
					return ST_Jc.left;

				case ParagraphAlignment.Center:
					return ST_Jc.center;

				case ParagraphAlignment.Right:
					return ST_Jc.right;

				case ParagraphAlignment.Justified:
					return ST_Jc.both;

				case ParagraphAlignment.JustifiedDistributed:
					return ST_Jc.distribute;

				default:
					return ST_Jc.left;
			}
        }

        /// <summary>
        /// Table alignment uses its own ST_JcTable enum, separate from the paragraph ST_Jc.
        /// </summary>
        public static ST_JcTable? ToST_JcTable(this TableAlignment? rtdAlignment)
        {
			if (!rtdAlignment.HasValue)
			{
				return null;
			}

			return rtdAlignment.GetValueOrDefault().ToST_JcTable();
        }

        /// <summary>
        /// Left, right and center only; unknown values become left, as in ToTableAlignment.
        /// </summary>
        public static ST_JcTable ToST_JcTable(this TableAlignment rtdAlignment)
        {
			switch (rtdAlignment)
			{
				case TableAlignment.Left:
					return ST_JcTable.left;

				case TableAlignment.Right:
					return ST_JcTable.right;

				case TableAlignment.Center:
					return ST_JcTable.center;

				default:
					return ST_JcTable.left;
			}
        }

        /// <summary>
        /// Inverse of ToNumberSuffix; unknown values are written as nothing.
        /// </summary>
        public static ST_LevelSuffix ToST_LevelSuffix(this NumberSuffix rtdLevelSuffix)
        {
			switch (rtdLevelSuffix)
			{
				case NumberSuffix.Tab:
					return ST_LevelSuffix.tab;

				case NumberSuffix.Space:
					return ST_LevelSuffix.space;

				case NumberSuffix.Nothing:
					return ST_LevelSuffix.nothing;

				default:
					return ST_LevelSuffix.nothing;
			}
        }

        /// <summary>
        /// Writes an ExtentRule as a line spacing rule; choose this or ToST_HeightRule by the
        /// property being written, since both accept the same model enum.
        /// </summary>
        public static ST_LineSpacingRule ToST_LineSpacingRule(this ExtentRule rtdLineSpacingRule)
        {
			switch (rtdLineSpacingRule)
			{
				case ExtentRule.Auto:
					return ST_LineSpacingRule.auto;

				case ExtentRule.Exact:
					return ST_LineSpacingRule.exact;

				case ExtentRule.AtLeast:
					return ST_LineSpacingRule.atLeast;

				default:
					return ST_LineSpacingRule.auto;
			}
        }

        /// <summary>
        /// Restart and Continue map by name; unknown values become restart, matching
        /// ToTableCellVerticalMerge.
        /// </summary>
        public static ST_Merge ToST_Merge(this TableCellVerticalMerge rtdMerge)
        {
			switch (rtdMerge)
			{
				case TableCellVerticalMerge.Restart:
					return ST_Merge.restart;

				case TableCellVerticalMerge.Continue:
					return ST_Merge.@continue;

				default:
					return ST_Merge.restart;
			}
        }

        /// <summary>
        /// Inverse of ToListType; unknown values become multilevel.
        /// </summary>
        public static ST_MultiLevelType ToST_MultiLevelType(this ListType rtdMultiLevelType)
        {
			switch (rtdMultiLevelType)
			{
				case ListType.Simple:
					return ST_MultiLevelType.singleLevel;

				case ListType.Multi:
					return ST_MultiLevelType.multilevel;

				case ListType.MixedMulti:
					return ST_MultiLevelType.hybridMultilevel;

				default:
					return ST_MultiLevelType.multilevel;
			}
        }

        /// <summary>
        /// Inverse of ToShadingPattern for every named pattern; Clear is written as clear, never as
        /// nil.
        /// </summary>
        public static ST_Shd ToST_Shd(this ShadingPattern rtdShd)
        {
			switch (rtdShd)
			{
				case ShadingPattern.Clear:
					return ST_Shd.clear;

				case ShadingPattern.Solid:
					return ST_Shd.solid;

				case ShadingPattern.HorizontalStripe:
					return ST_Shd.horzStripe;

				case ShadingPattern.VerticalStripe:
					return ST_Shd.vertStripe;

				case ShadingPattern.ReverseDiagonalStripe:
					return ST_Shd.reverseDiagStripe;

				case ShadingPattern.DiagonalStripe:
					return ST_Shd.diagStripe;

				case ShadingPattern.HorizontalCross:
					return ST_Shd.horzCross;

				case ShadingPattern.DiagonalCross:
					return ST_Shd.diagCross;

				case ShadingPattern.ThinHorizontalStripe:
					return ST_Shd.thinHorzStripe;

				case ShadingPattern.ThinVerticalStripe:
					return ST_Shd.thinVertStripe;

				case ShadingPattern.ThinReverseDiagonalStripe:
					return ST_Shd.thinReverseDiagStripe;

				case ShadingPattern.ThinDiagonalStripe:
					return ST_Shd.thinDiagStripe;

				case ShadingPattern.ThinHorizontalCross:
					return ST_Shd.thinHorzCross;

				case ShadingPattern.ThinDiagonalCross:
					return ST_Shd.thinDiagCross;

				case ShadingPattern.Pct5:
					return ST_Shd.pct5;

				case ShadingPattern.Pct10:
					return ST_Shd.pct10;

				case ShadingPattern.Pct12:
					return ST_Shd.pct12;

				case ShadingPattern.Pct15:
					return ST_Shd.pct15;

				case ShadingPattern.Pct20:
					return ST_Shd.pct20;

				case ShadingPattern.Pct25:
					return ST_Shd.pct25;

				case ShadingPattern.Pct30:
					return ST_Shd.pct30;

				case ShadingPattern.Pct35:
					return ST_Shd.pct35;

				case ShadingPattern.Pct37:
					return ST_Shd.pct37;

				case ShadingPattern.Pct40:
					return ST_Shd.pct40;

				case ShadingPattern.Pct45:
					return ST_Shd.pct45;

				case ShadingPattern.Pct50:
					return ST_Shd.pct50;

				case ShadingPattern.Pct55:
					return ST_Shd.pct55;

				case ShadingPattern.Pct60:
					return ST_Shd.pct60;

				case ShadingPattern.Pct62:
					return ST_Shd.pct62;

				case ShadingPattern.Pct65:
					return ST_Shd.pct65;

				case ShadingPattern.Pct70:
					return ST_Shd.pct70;

				case ShadingPattern.Pct75:
					return ST_Shd.pct75;

				case ShadingPattern.Pct80:
					return ST_Shd.pct80;

				case ShadingPattern.Pct85:
					return ST_Shd.pct85;

				case ShadingPattern.Pct87:
					return ST_Shd.pct87;

				case ShadingPattern.Pct90:
					return ST_Shd.pct90;

				case ShadingPattern.Pct95:
					return ST_Shd.pct95;

				// The writer falls back to clear while the reader falls back to Solid.
				default:
					return ST_Shd.clear;
			}
        }

        public static ST_SignedTwipsMeasure? ToST_SignedTwipsMeasure(this Extent? extent)
        {
			if (!extent.HasValue)
			{
				return null;
			}

			return extent.GetValueOrDefault().ToST_SignedTwipsMeasure();
        }

        /// <summary>
        /// Extent.Twips is passed to the signed measure constructor; ToExtent reverses it through
        /// GetTwips.
        /// </summary>
        public static ST_SignedTwipsMeasure ToST_SignedTwipsMeasure(this Extent extent)
        {
			return new ST_SignedTwipsMeasure(extent.Twips);
        }

        /// <summary>
        /// Writes a tab stop alignment; unknown values become left.
        /// </summary>
        public static ST_TabJc ToST_TabJc(this TabStopAlignment rtdTabJc)
        {
			switch (rtdTabJc)
			{
				case TabStopAlignment.Left:
					return ST_TabJc.left;

				case TabStopAlignment.Center:
					return ST_TabJc.center;

				case TabStopAlignment.Right:
					return ST_TabJc.right;

				case TabStopAlignment.Decimal:
					return ST_TabJc.@decimal;

				case TabStopAlignment.Bar:
					return ST_TabJc.bar;

				// The model's None is written as clear, and ToTabStopAlignment reads clear back as
				// None.
				case TabStopAlignment.None:
					return ST_TabJc.clear;

				default:
					return ST_TabJc.left;
			}
        }

        /// <summary>
        /// Writes an optional tab leader; null stays null.
        /// </summary>
        public static ST_TabTlc? ToST_TabTlc(this TabStopLeader? rtdVAnchor)
        {
			if (!rtdVAnchor.HasValue)
			{
				return null;
			}

			return rtdVAnchor.GetValueOrDefault().ToST_TabTlc();
        }

        /// <summary>
        /// Dot, Hyphen, Underscore, None and MiddleDot map by name; unknown values become
        /// middleDot. ToTabStopLeader reads heavy as MiddleDot, so a heavy leader is saved back as
        /// middleDot.
        /// </summary>
        public static ST_TabTlc ToST_TabTlc(this TabStopLeader rtdVAnchor)
        {
			switch (rtdVAnchor)
			{
				case TabStopLeader.Dot:
					return ST_TabTlc.dot;

				case TabStopLeader.Hyphen:
					return ST_TabTlc.hyphen;

				case TabStopLeader.Underscore:
					return ST_TabTlc.underscore;

				case TabStopLeader.None:
					return ST_TabTlc.none;

				case TabStopLeader.MiddleDot:
					return ST_TabTlc.middleDot;

				default:
					return ST_TabTlc.middleDot;
			}
        }

        /// <summary>
        /// Fixed and Auto map by name; unknown values become fixed, which is also the reader's
        /// fallback.
        /// </summary>
        public static ST_TblLayoutType ToST_TblLayoutType(this TableLayout rtdTblLayoutType)
        {
			switch (rtdTblLayoutType)
			{
				case TableLayout.Fixed:
					return ST_TblLayoutType.@fixed;

				case TableLayout.Auto:
					return ST_TblLayoutType.auto;

				default:
					return ST_TblLayoutType.@fixed;
			}
        }

        /// <summary>
        /// Writes the table region of a style override. Odd rows and columns are band1 and even
        /// ones band2, so OddRow becomes band1Horz and EvenColumn becomes band2Vert; corner cells
        /// use compass names. Unknown values become wholeTable.
        /// </summary>
        public static ST_TblStyleOverrideType ToST_TblStyleOverrideType(this TableArea rtdTblStyleOverrideType)
        {
			switch (rtdTblStyleOverrideType)
			{
				case TableArea.WholeTable:
					return ST_TblStyleOverrideType.wholeTable;

				case TableArea.FirstRow:
					return ST_TblStyleOverrideType.firstRow;

				case TableArea.LastRow:
					return ST_TblStyleOverrideType.lastRow;

				case TableArea.FirstColumn:
					return ST_TblStyleOverrideType.firstCol;

				case TableArea.LastColumn:
					return ST_TblStyleOverrideType.lastCol;

				case TableArea.EvenRow:
					return ST_TblStyleOverrideType.band2Horz;

				case TableArea.EvenColumn:
					return ST_TblStyleOverrideType.band2Vert;

				case TableArea.OddRow:
					return ST_TblStyleOverrideType.band1Horz;

				case TableArea.OddColumn:
					return ST_TblStyleOverrideType.band1Vert;

				case TableArea.NorthwestCell:
					return ST_TblStyleOverrideType.nwCell;

				case TableArea.NortheastCell:
					return ST_TblStyleOverrideType.neCell;

				case TableArea.SouthwestCell:
					return ST_TblStyleOverrideType.swCell;

				case TableArea.SoutheastCell:
					return ST_TblStyleOverrideType.seCell;

				default:
					return ST_TblStyleOverrideType.wholeTable;
			}
        }

        /// <summary>
        /// Writes the unit of a table width; unknown units become auto.
        /// </summary>
        public static ST_TblWidth ToST_TblWidth(this TableExtentUnitType rtdTblWidth)
        {
			switch (rtdTblWidth)
			{
				case TableExtentUnitType.Auto:
					return ST_TblWidth.auto;

				// FiftiethPercent is Word's pct, so with TableExtentPercentMultiplier a 50 percent
				// width is held as 2500.
				case TableExtentUnitType.FiftiethPercent:
					return ST_TblWidth.pct;

				case TableExtentUnitType.Twips:
					return ST_TblWidth.dxa;

				case TableExtentUnitType.Nil:
					return ST_TblWidth.nil;

				default:
					return ST_TblWidth.auto;
			}
        }

        /// <summary>
        /// Inverse of ToParagraphTextAlignment; unknown values become top.
        /// </summary>
        public static ST_TextAlignment ToST_TextAlignment(this ParagraphTextAlignment rtdTextAlignment)
        {
			switch (rtdTextAlignment)
			{
				case ParagraphTextAlignment.Top:
					return ST_TextAlignment.top;

				case ParagraphTextAlignment.Center:
					return ST_TextAlignment.center;

				case ParagraphTextAlignment.Baseline:
					return ST_TextAlignment.baseline;

				case ParagraphTextAlignment.Bottom:
					return ST_TextAlignment.bottom;

				case ParagraphTextAlignment.Auto:
					return ST_TextAlignment.auto;

				default:
					return ST_TextAlignment.top;
			}
        }

        /// <summary>
        /// Inverse of ToLineFlowDirection for all six directions; unknown values become lrTb.
        /// </summary>
        public static ST_TextDirection ToST_TextDirection(this LineFlowDirection rtdTextDirection)
        {
			switch (rtdTextDirection)
			{
				case LineFlowDirection.LeftRightTopBottom:
					return ST_TextDirection.lrTb;

				case LineFlowDirection.TopBottomRightLeft:
					return ST_TextDirection.tbRl;

				case LineFlowDirection.BottomTopLeftRight:
					return ST_TextDirection.btLr;

				case LineFlowDirection.LeftRightTopBottomVertical:
					return ST_TextDirection.lrTbV;

				case LineFlowDirection.TopBottomRightLeftVertical:
					return ST_TextDirection.tbRlV;

				case LineFlowDirection.TopBottomLeftRightVertical:
					return ST_TextDirection.tbLrV;

				default:
					return ST_TextDirection.lrTb;
			}
        }

        /// <summary>
        /// Picks a theme font slot from two inputs: the model's Minor or Major choice and the
        /// character type being written. For example Major with EastAsian gives majorEastAsia, and
        /// Minor with ComplexScript gives minorBidi.
        /// </summary>
        public static ST_Theme? ToST_Theme(this ThemeFontType rtdThemeFont, CharacterType characterType)
        {
			switch (rtdThemeFont)
			{
				// None returns null, meaning no theme font slot; the default branch does the same
				// for any other theme type.
				case ThemeFontType.None:
					return null;

				case ThemeFontType.Minor:
					switch (characterType)
					{
						case CharacterType.Ascii:
							return ST_Theme.minorAscii;

						case CharacterType.HighAnsi:
							return ST_Theme.minorHAnsi;

						case CharacterType.EastAsian:
							return ST_Theme.minorEastAsia;

						// ComplexScript maps to the Bidi slot, for minor and major alike.
						case CharacterType.ComplexScript:
							return ST_Theme.minorBidi;

						// An unknown character type falls back to the Ascii slot of the chosen
						// theme.
						default:
							return ST_Theme.minorAscii;
					}

				case ThemeFontType.Major:
					switch (characterType)
					{
						case CharacterType.Ascii:
							return ST_Theme.majorAscii;

						case CharacterType.HighAnsi:
							return ST_Theme.majorHAnsi;

						case CharacterType.EastAsian:
							return ST_Theme.majorEastAsia;

						case CharacterType.ComplexScript:
							return ST_Theme.majorBidi;

						default:
							return ST_Theme.majorAscii;
					}

				default:
					return null;
			}
        }

        /// <summary>
        /// Writes a theme colour. Text and background colours use the dark1, light1, dark2 and
        /// light2 names; accents and hyperlinks map by name. Unknown values become none.
        /// </summary>
        public static ST_ThemeColor ToST_ThemeColor(this ThemeColorType rtdThemeColor)
        {
			switch (rtdThemeColor)
			{
				case ThemeColorType.Text1:
					return ST_ThemeColor.dark1;

				case ThemeColorType.Background1:
					return ST_ThemeColor.light1;

				case ThemeColorType.Text2:
					return ST_ThemeColor.dark2;

				case ThemeColorType.Background2:
					return ST_ThemeColor.light2;

				case ThemeColorType.Accent1:
					return ST_ThemeColor.accent1;

				case ThemeColorType.Accent2:
					return ST_ThemeColor.accent2;

				case ThemeColorType.Accent3:
					return ST_ThemeColor.accent3;

				case ThemeColorType.Accent4:
					return ST_ThemeColor.accent4;

				case ThemeColorType.Accent5:
					return ST_ThemeColor.accent5;

				case ThemeColorType.Accent6:
					return ST_ThemeColor.accent6;

				case ThemeColorType.Hyperlink:
					return ST_ThemeColor.hyperlink;

				case ThemeColorType.HyperlinkFollowed:
					return ST_ThemeColor.followedHyperlink;

				default:
					return ST_ThemeColor.none;
			}
        }

        public static ST_TwipsMeasure? ToST_TwipsMeasure(this Extent? extent)
        {
			if (!extent.HasValue)
			{
				return null;
			}

			return extent.GetValueOrDefault().ToST_TwipsMeasure();
        }

        /// <summary>
        /// Extent.Twips goes into the unsigned measure; ToExtent reads it back as a Twips extent.
        /// </summary>
        public static ST_TwipsMeasure ToST_TwipsMeasure(this Extent extent)
        {
			return new ST_TwipsMeasure(extent.Twips);
        }

		/// <summary>
		/// Writes an optional underline style; null stays null.
		/// </summary>
		public static ST_Underline? ToST_Underline(this UnderlineType? rtdUnderline)
		{
			if (!rtdUnderline.HasValue)
			{
				return null;
			}

			return rtdUnderline.GetValueOrDefault().ToST_Underline();
		}

		/// <summary>
		/// The Thick variants map to Word's Heavy names, so DotThick becomes dottedHeavy and
		/// ThickWave becomes wavyHeavy; unknown values become none. ToUnderlineType is the exact
		/// inverse for all eighteen styles.
		/// </summary>
		public static ST_Underline ToST_Underline(this UnderlineType rtdUnderline)
		{
			switch (rtdUnderline)
			{
				case UnderlineType.None:
					return ST_Underline.none;

				case UnderlineType.Single:
					return ST_Underline.single;

				case UnderlineType.Double:
					return ST_Underline.@double;

				case UnderlineType.Dotted:
					return ST_Underline.dotted;

				case UnderlineType.Dashed:
					return ST_Underline.dash;

				case UnderlineType.DotDashed:
					return ST_Underline.dotDash;

				case UnderlineType.DotDotDashed:
					return ST_Underline.dotDotDash;

				case UnderlineType.Words:
					return ST_Underline.words;

				case UnderlineType.Thick:
					return ST_Underline.thick;

				case UnderlineType.DotThick:
					return ST_Underline.dottedHeavy;

				case UnderlineType.DashedThick:
					return ST_Underline.dashedHeavy;

				case UnderlineType.DotDashedThick:
					return ST_Underline.dashDotHeavy;

				case UnderlineType.DotDotDashedThick:
					return ST_Underline.dashDotDotHeavy;

				case UnderlineType.LongDashed:
					return ST_Underline.dashLong;

				case UnderlineType.LongDashedThick:
					return ST_Underline.dashLongHeavy;

				case UnderlineType.ThickWave:
					return ST_Underline.wavyHeavy;

				case UnderlineType.DoubleWave:
					return ST_Underline.wavyDouble;

				case UnderlineType.Wave:
					return ST_Underline.wave;

				default:
					return ST_Underline.none;
			}
		}

		public static ST_VAnchor? ToST_VAnchor(this TextFrameAnchor? rtdVAnchor)
		{
			if (!rtdVAnchor.HasValue)
			{
				return null;
			}

			return rtdVAnchor.GetValueOrDefault().ToST_VAnchor();
		}

		/// <summary>
		/// Vertical counterpart of ToST_HAnchor with the same mapping and the same margin fallback.
		/// </summary>
		public static ST_VAnchor ToST_VAnchor(this TextFrameAnchor rtdVAnchor)
		{
			switch (rtdVAnchor)
			{
				case TextFrameAnchor.Paragraph:
					return ST_VAnchor.text;

				case TextFrameAnchor.Page:
					return ST_VAnchor.page;

				case TextFrameAnchor.Margin:
					return ST_VAnchor.margin;

				default:
					return ST_VAnchor.margin;
			}
		}

        public static ST_VerticalAlignRun? ToST_VerticalAlignRun(this RunVerticalAlignment? rtdVerticalAlignRun)
        {
			if (!rtdVerticalAlignRun.HasValue)
			{
				return null;
			}

			return rtdVerticalAlignRun.GetValueOrDefault().ToST_VerticalAlignRun();
        }

        /// <summary>
        /// Inverse of ToRunVerticalAlignment; unknown values become baseline.
        /// </summary>
        public static ST_VerticalAlignRun ToST_VerticalAlignRun(this RunVerticalAlignment rtdVerticalAlignRun)
        {
			switch (rtdVerticalAlignRun)
			{
				case RunVerticalAlignment.Baseline:
					return ST_VerticalAlignRun.baseline;

				case RunVerticalAlignment.Superscript:
					return ST_VerticalAlignRun.superscript;

				case RunVerticalAlignment.Subscript:
					return ST_VerticalAlignRun.subscript;

				default:
					return ST_VerticalAlignRun.baseline;
			}
        }

        /// <summary>
        /// Writes a cell's vertical alignment; Justified becomes both, and unknown values become
        /// top.
        /// </summary>
        public static ST_VerticalJc ToST_VerticalJc(this TableCellVerticalAlignment rtdVerticalJc)
        {
			switch (rtdVerticalJc)
			{
				case TableCellVerticalAlignment.Bottom:
					return ST_VerticalJc.bottom;

				case TableCellVerticalAlignment.Top:
					return ST_VerticalJc.top;

				case TableCellVerticalAlignment.Center:
					return ST_VerticalJc.center;

				case TableCellVerticalAlignment.Justified:
					return ST_VerticalJc.both;

				default:
					return ST_VerticalJc.top;
			}
        }

		public static ST_Wrap? ToST_Wrap(this TextFrameWrap? wordWrap)
		{
			if (!wordWrap.HasValue)
			{
				return null;
			}

			return wordWrap.GetValueOrDefault().ToST_Wrap();
		}

		/// <summary>
		/// Six wrap modes map by name; unknown values become auto, the same fallback as
		/// ToTextFrameWrap.
		/// </summary>
		public static ST_Wrap ToST_Wrap(this TextFrameWrap wordWrap)
		{
			switch (wordWrap)
			{
				case TextFrameWrap.Around:
					return ST_Wrap.around;

				case TextFrameWrap.Auto:
					return ST_Wrap.auto;

				case TextFrameWrap.NotBeside:
					return ST_Wrap.notBeside;

				case TextFrameWrap.None:
					return ST_Wrap.none;

				case TextFrameWrap.Through:
					return ST_Wrap.through;

				case TextFrameWrap.Tight:
					return ST_Wrap.tight;

				default:
					return ST_Wrap.auto;
			}
		}

		public static ST_XAlign? ToST_XAlign(this TextFrameHorizontalAlignment? rtdXAlign)
		{
			if (!rtdXAlign.HasValue)
			{
				return null;
			}

			return rtdXAlign.GetValueOrDefault().ToST_XAlign();
		}

		/// <summary>
		/// Five horizontal frame alignments map by name; unknown values become left, the reader's
		/// fallback too.
		/// </summary>
		public static ST_XAlign ToST_XAlign(this TextFrameHorizontalAlignment rtdXAlign)
		{
			switch (rtdXAlign)
			{
				case TextFrameHorizontalAlignment.Left:
					return ST_XAlign.left;

				case TextFrameHorizontalAlignment.Center:
					return ST_XAlign.center;

				case TextFrameHorizontalAlignment.Right:
					return ST_XAlign.right;

				case TextFrameHorizontalAlignment.Inside:
					return ST_XAlign.inside;

				case TextFrameHorizontalAlignment.Outside:
					return ST_XAlign.outside;

				default:
					return ST_XAlign.left;
			}
        }

        public static ST_YAlign? ToST_YAlign(this TextFrameVerticalAlignment? rtdYAlign)
        {
			if (!rtdYAlign.HasValue)
			{
				return null;
			}

			return rtdYAlign.GetValueOrDefault().ToST_YAlign();
        }

        /// <summary>
        /// Six vertical frame alignments, including inline, map by name; unknown values become
        /// bottom, the same fallback as ToTextFrameVerticalAlignment.
        /// </summary>
        public static ST_YAlign ToST_YAlign(this TextFrameVerticalAlignment rtdYAlign)
        {
			switch (rtdYAlign)
			{
				case TextFrameVerticalAlignment.Inline:
					return ST_YAlign.inline;

				case TextFrameVerticalAlignment.Top:
					return ST_YAlign.top;

				case TextFrameVerticalAlignment.Center:
					return ST_YAlign.center;

				case TextFrameVerticalAlignment.Bottom:
					return ST_YAlign.bottom;

				case TextFrameVerticalAlignment.Inside:
					return ST_YAlign.inside;

				case TextFrameVerticalAlignment.Outside:
					return ST_YAlign.outside;

				default:
					return ST_YAlign.bottom;
			}
        }

        public static TableAlignment? ToTableAlignment(this ST_JcTable? wordAlignment)
        {
			if (!wordAlignment.HasValue)
			{
				return null;
			}

			return wordAlignment.GetValueOrDefault().ToTableAlignment();
        }

        /// <summary>
        /// Inverse of ToST_JcTable; unknown values read as Left.
        /// </summary>
        public static TableAlignment ToTableAlignment(this ST_JcTable wordAlignment)
        {
			switch (wordAlignment)
			{
				case ST_JcTable.left:
					return TableAlignment.Left;

				case ST_JcTable.right:
					return TableAlignment.Right;

				case ST_JcTable.center:
					return TableAlignment.Center;

				default:
					return TableAlignment.Left;
			}
        }

        /// <summary>
        /// Reads a table style override region; band1 is read as the odd row or column and band2 as
        /// the even one, making this the exact inverse of ToST_TblStyleOverrideType. Unknown values
        /// read as WholeTable.
        /// </summary>
        public static TableArea ToTableArea(this ST_TblStyleOverrideType wordTblStyleOverrideType)
        {
			switch (wordTblStyleOverrideType)
			{
				case ST_TblStyleOverrideType.wholeTable:
					return TableArea.WholeTable;

				case ST_TblStyleOverrideType.firstRow:
					return TableArea.FirstRow;

				case ST_TblStyleOverrideType.lastRow:
					return TableArea.LastRow;

				case ST_TblStyleOverrideType.firstCol:
					return TableArea.FirstColumn;

				case ST_TblStyleOverrideType.lastCol:
					return TableArea.LastColumn;

				case ST_TblStyleOverrideType.band1Vert:
					return TableArea.OddColumn;

				case ST_TblStyleOverrideType.band2Vert:
					return TableArea.EvenColumn;

				case ST_TblStyleOverrideType.band1Horz:
					return TableArea.OddRow;

				case ST_TblStyleOverrideType.band2Horz:
					return TableArea.EvenRow;

				case ST_TblStyleOverrideType.neCell:
					return TableArea.NortheastCell;

				case ST_TblStyleOverrideType.nwCell:
					return TableArea.NorthwestCell;

				case ST_TblStyleOverrideType.seCell:
					return TableArea.SoutheastCell;

				case ST_TblStyleOverrideType.swCell:
					return TableArea.SouthwestCell;

				default:
					return TableArea.WholeTable;
			}
        }

        /// <summary>
        /// Reads a cell's vertical alignment; both becomes Justified and unknown values read as
        /// Top.
        /// </summary>
        public static TableCellVerticalAlignment ToTableCellVerticalAlignment(this ST_VerticalJc wordVerticalJc)
        {
			switch (wordVerticalJc)
			{
				case ST_VerticalJc.bottom:
					return TableCellVerticalAlignment.Bottom;

				case ST_VerticalJc.top:
					return TableCellVerticalAlignment.Top;

				case ST_VerticalJc.center:
					return TableCellVerticalAlignment.Center;

				case ST_VerticalJc.both:
					return TableCellVerticalAlignment.Justified;

				default:
					return TableCellVerticalAlignment.Top;
			}
        }

        /// <summary>
        /// restart and continue map by name; unknown values read as Restart.
        /// </summary>
        public static TableCellVerticalMerge ToTableCellVerticalMerge(this ST_Merge wordMerge)
        {
			switch (wordMerge)
			{
				case ST_Merge.restart:
					return TableCellVerticalMerge.Restart;

				case ST_Merge.@continue:
					return TableCellVerticalMerge.Continue;

				default:
					return TableCellVerticalMerge.Restart;
			}
        }

        /// <summary>
        /// fixed and auto map by name; unknown values read as Fixed.
        /// </summary>
        public static TableLayout ToTableLayout(this ST_TblLayoutType wordTblLayoutType)
        {
			switch (wordTblLayoutType)
			{
				case ST_TblLayoutType.@fixed:
					return TableLayout.Fixed;

				case ST_TblLayoutType.auto:
					return TableLayout.Auto;

				default:
					return TableLayout.Fixed;
			}
        }

        /// <summary>
        /// Reads a table width's unit; pct becomes FiftiethPercent, which pairs with
        /// TableExtentPercentMultiplier, and dxa becomes Twips. Unknown units read as Auto.
        /// </summary>
        public static TableExtentUnitType ToTableWidthUnitType(this ST_TblWidth wordTblWidth)
        {
			switch (wordTblWidth)
			{
				case ST_TblWidth.auto:
					return TableExtentUnitType.Auto;

				case ST_TblWidth.pct:
					return TableExtentUnitType.FiftiethPercent;

				case ST_TblWidth.dxa:
					return TableExtentUnitType.Twips;

				case ST_TblWidth.nil:
					return TableExtentUnitType.Nil;

				default:
					return TableExtentUnitType.Auto;
			}
        }

        /// <summary>
        /// Reads a tab stop alignment; clear becomes None, the inverse of ToST_TabJc.
        /// </summary>
        public static TabStopAlignment ToTabStopAlignment(this ST_TabJc wordTabJc)
        {
			switch (wordTabJc)
			{
				case ST_TabJc.left:
					return TabStopAlignment.Left;

				case ST_TabJc.center:
					return TabStopAlignment.Center;

				case ST_TabJc.right:
					return TabStopAlignment.Right;

				case ST_TabJc.@decimal:
					return TabStopAlignment.Decimal;

				case ST_TabJc.bar:
					return TabStopAlignment.Bar;

				case ST_TabJc.clear:
					return TabStopAlignment.None;

				// num has no model counterpart; it is reported and read as Left.
				case ST_TabJc.num:
					DebugFailNotSupported("Unsupported ST_TabJc: " + wordTabJc);
					return TabStopAlignment.Left;

				default:
					return TabStopAlignment.Left;
			}
        }

        public static TabStopLeader? ToTabStopLeader(this ST_TabTlc? tabTlc)
        {
			if (!tabTlc.HasValue)
			{
				return null;
			}

			return tabTlc.GetValueOrDefault().ToTabStopLeader();
        }

        /// <summary>
        /// Reads a tab leader; the five shared leaders map by name.
        /// </summary>
        public static TabStopLeader ToTabStopLeader(this ST_TabTlc tabTlc)
        {
			switch (tabTlc)
			{
				case ST_TabTlc.dot:
					return TabStopLeader.Dot;

				case ST_TabTlc.underscore:
					return TabStopLeader.Underscore;

				case ST_TabTlc.hyphen:
					return TabStopLeader.Hyphen;

				case ST_TabTlc.middleDot:
					return TabStopLeader.MiddleDot;

				case ST_TabTlc.none:
					return TabStopLeader.None;

				// heavy has no model value and reads as MiddleDot, the same result as the fallback
				// for any other unknown leader, and no report is made.
				case ST_TabTlc.heavy:
					return TabStopLeader.MiddleDot;

				default:
					return TabStopLeader.MiddleDot;
			}
        }

		public static TextFrameAnchor? ToTextFrameAnchor(this ST_HAnchor? wordHAnchor)
		{
			if (!wordHAnchor.HasValue)
			{
				return null;
			}

			return wordHAnchor.GetValueOrDefault().ToTextFrameAnchor();
		}

		/// <summary>
		/// text reads as Paragraph; unknown anchors read as Margin.
		/// </summary>
		public static TextFrameAnchor ToTextFrameAnchor(this ST_HAnchor wordHAnchor)
		{
			switch (wordHAnchor)
			{
				case ST_HAnchor.text:
					return TextFrameAnchor.Paragraph;

				case ST_HAnchor.page:
					return TextFrameAnchor.Page;

				case ST_HAnchor.margin:
					return TextFrameAnchor.Margin;

				default:
					return TextFrameAnchor.Margin;
			}
		}

		public static TextFrameAnchor? ToTextFrameAnchor(this ST_VAnchor? wordVAnchor)
		{
			if (!wordVAnchor.HasValue)
			{
				return null;
			}

			return wordVAnchor.GetValueOrDefault().ToTextFrameAnchor();
		}

		/// <summary>
		/// Same mapping as the horizontal anchor; unknown vertical anchors read as Margin.
		/// </summary>
		public static TextFrameAnchor ToTextFrameAnchor(this ST_VAnchor wordVAnchor)
		{
			switch (wordVAnchor)
			{
				case ST_VAnchor.text:
					return TextFrameAnchor.Paragraph;

				case ST_VAnchor.page:
					return TextFrameAnchor.Page;

				case ST_VAnchor.margin:
					return TextFrameAnchor.Margin;

				default:
					return TextFrameAnchor.Margin;
			}
		}

		public static TextFrameDropCap? ToTextFrameDropCap(this ST_DropCap? wordDropCap)
		{
			if (!wordDropCap.HasValue)
			{
				return null;
			}

			return wordDropCap.GetValueOrDefault().ToTextFrameDropCap();
		}

		/// <summary>
		/// Inverse of ToST_DropCap; unknown values read as None.
		/// </summary>
		public static TextFrameDropCap ToTextFrameDropCap(this ST_DropCap wordDropCap)
		{
			switch (wordDropCap)
			{
				case ST_DropCap.drop:
					return TextFrameDropCap.Drop;

				case ST_DropCap.margin:
					return TextFrameDropCap.Margin;

				case ST_DropCap.none:
					return TextFrameDropCap.None;

				default:
					return TextFrameDropCap.None;
			}
        }

		public static TextFrameHorizontalAlignment? ToTextFrameHorizontalAlignment(this ST_XAlign? wordXAlign)
		{
			if (!wordXAlign.HasValue)
			{
				return null;
			}

			return wordXAlign.GetValueOrDefault().ToTextFrameHorizontalAlignment();
		}

		/// <summary>
		/// Inverse of ToST_XAlign; unknown values read as Left.
		/// </summary>
		public static TextFrameHorizontalAlignment ToTextFrameHorizontalAlignment(this ST_XAlign wordXAlign)
		{
			switch (wordXAlign)
			{
				case ST_XAlign.left:
					return TextFrameHorizontalAlignment.Left;

				case ST_XAlign.center:
					return TextFrameHorizontalAlignment.Center;

				case ST_XAlign.right:
					return TextFrameHorizontalAlignment.Right;

				case ST_XAlign.inside:
					return TextFrameHorizontalAlignment.Inside;

				case ST_XAlign.outside:
					return TextFrameHorizontalAlignment.Outside;

				default:
					return TextFrameHorizontalAlignment.Left;
			}
		}

		public static TextFrameVerticalAlignment? ToTextFrameVerticalAlignment(this ST_YAlign? wordYAlign)
		{
			if (!wordYAlign.HasValue)
			{
				return null;
			}

			return wordYAlign.GetValueOrDefault().ToTextFrameVerticalAlignment();
		}

		/// <summary>
		/// Inverse of ToST_YAlign; unknown values read as Bottom.
		/// </summary>
		public static TextFrameVerticalAlignment ToTextFrameVerticalAlignment(this ST_YAlign wordYAlign)
		{
			switch (wordYAlign)
			{
				case ST_YAlign.inline:
					return TextFrameVerticalAlignment.Inline;

				case ST_YAlign.top:
					return TextFrameVerticalAlignment.Top;

				case ST_YAlign.center:
					return TextFrameVerticalAlignment.Center;

				case ST_YAlign.bottom:
					return TextFrameVerticalAlignment.Bottom;

				case ST_YAlign.inside:
					return TextFrameVerticalAlignment.Inside;

				case ST_YAlign.outside:
					return TextFrameVerticalAlignment.Outside;

				default:
					return TextFrameVerticalAlignment.Bottom;
			}
        }

		public static TextFrameWrap? ToTextFrameWrap(this ST_Wrap? wordWrap)
		{
			if (!wordWrap.HasValue)
			{
				return null;
			}

			return wordWrap.GetValueOrDefault().ToTextFrameWrap();
		}

		/// <summary>
		/// Inverse of ToST_Wrap; unknown values read as Auto.
		/// </summary>
		public static TextFrameWrap ToTextFrameWrap(this ST_Wrap wordWrap)
		{
			switch (wordWrap)
			{
				case ST_Wrap.around:
					return TextFrameWrap.Around;

				case ST_Wrap.auto:
					return TextFrameWrap.Auto;

				case ST_Wrap.notBeside:
					return TextFrameWrap.NotBeside;

				case ST_Wrap.none:
					return TextFrameWrap.None;

				case ST_Wrap.through:
					return TextFrameWrap.Through;

				case ST_Wrap.tight:
					return TextFrameWrap.Tight;

				default:
					return TextFrameWrap.Auto;
			}
        }

		/// <summary>
		/// Reads a theme colour. Word has two names for each of the four base colours;
		/// ToST_ThemeColor writes only the dark and light names, so text1 is saved back as dark1.
		/// </summary>
		public static ThemeColorType ToThemeColorType(this ST_ThemeColor wordThemeColor)
		{
			switch (wordThemeColor)
			{
				case ST_ThemeColor.dark1:
					return ThemeColorType.Text1;

				case ST_ThemeColor.light1:
					return ThemeColorType.Background1;

				case ST_ThemeColor.dark2:
					return ThemeColorType.Text2;

				case ST_ThemeColor.light2:
					return ThemeColorType.Background2;

				// background1, text1, background2 and text2 read to the same model values as
				// light1, dark1, light2 and dark2.
				case ST_ThemeColor.background1:
					return ThemeColorType.Background1;

				case ST_ThemeColor.text1:
					return ThemeColorType.Text1;

				case ST_ThemeColor.background2:
					return ThemeColorType.Background2;

				case ST_ThemeColor.text2:
					return ThemeColorType.Text2;

				case ST_ThemeColor.accent1:
					return ThemeColorType.Accent1;

				case ST_ThemeColor.accent2:
					return ThemeColorType.Accent2;

				case ST_ThemeColor.accent3:
					return ThemeColorType.Accent3;

				case ST_ThemeColor.accent4:
					return ThemeColorType.Accent4;

				case ST_ThemeColor.accent5:
					return ThemeColorType.Accent5;

				case ST_ThemeColor.accent6:
					return ThemeColorType.Accent6;

				case ST_ThemeColor.hyperlink:
					return ThemeColorType.Hyperlink;

				case ST_ThemeColor.followedHyperlink:
					return ThemeColorType.HyperlinkFollowed;

				// Unknown values, including none, which ToST_ThemeColor writes for unknown model
				// colours, read as Accent1.
				default:
					return ThemeColorType.Accent1;
			}
        }

        public static UnderlineType? ToUnderlineType(this ST_Underline? wordUnderline)
        {
			if (!wordUnderline.HasValue)
			{
				return null;
			}

			return wordUnderline.GetValueOrDefault().ToUnderlineType();
        }

        /// <summary>
        /// Reads an underline style; the Heavy names read as the Thick variants and unknown values
        /// read as None.
        /// </summary>
        public static UnderlineType ToUnderlineType(this ST_Underline wordUnderline)
        {
			switch (wordUnderline)
			{
				case ST_Underline.none:
					return UnderlineType.None;

				case ST_Underline.single:
					return UnderlineType.Single;

				case ST_Underline.@double:
					return UnderlineType.Double;

				case ST_Underline.dotted:
					return UnderlineType.Dotted;

				case ST_Underline.dottedHeavy:
					return UnderlineType.DotThick;

				case ST_Underline.dash:
					return UnderlineType.Dashed;

				case ST_Underline.dashedHeavy:
					return UnderlineType.DashedThick;

				case ST_Underline.dashLong:
					return UnderlineType.LongDashed;

				case ST_Underline.dashLongHeavy:
					return UnderlineType.LongDashedThick;

				case ST_Underline.dotDash:
					return UnderlineType.DotDashed;

				case ST_Underline.dashDotHeavy:
					return UnderlineType.DotDashedThick;

				case ST_Underline.dotDotDash:
					return UnderlineType.DotDotDashed;

				case ST_Underline.dashDotDotHeavy:
					return UnderlineType.DotDotDashedThick;

				case ST_Underline.wave:
					return UnderlineType.Wave;

				case ST_Underline.wavyDouble:
					return UnderlineType.DoubleWave;

				case ST_Underline.wavyHeavy:
					return UnderlineType.ThickWave;

				case ST_Underline.words:
					return UnderlineType.Words;

				case ST_Underline.thick:
					return UnderlineType.Thick;

				default:
					return UnderlineType.None;
			}
        }

        /// <summary>
        /// Returns the value of the current XML element's node-id extension attribute, or null when
        /// the element has none. Each attribute's strict qualified name is resolved through the
        /// part manager's DocumentManager and compared with one fixed namespace-qualified name; the
        /// first match wins.
        /// </summary>
        public static string GetNodeId(XmlPartManagerBase partManager)
        {
			var nodeIdAttributeValue = partManager.XmlReadManager.CurrentElementAttributes
				.FirstOrDefault(a =>
					a.AttributeName.GetStrictQualifiedName(partManager.DocumentManager) == "http://schemas.synetors.com/officeExtensions/nodeId");

			// When nothing matches, FirstOrDefault returns the default attribute value; the code
			// treats that IsEmpty value as absent and returns null.
			if (nodeIdAttributeValue.IsEmpty)
				return null;
			else
				return nodeIdAttributeValue.Value;
        }

		/// <summary>
		/// Runs every content item inside a graphic object's data through the load visitor and
		/// hands each result to unpackagedNodeAction. A null object or null GraphicData produces no
		/// calls.
		/// </summary>
		public static void UnpackageGraphicalObject(XmlPartManagerBase partManager, CT_GraphicalObject graphicalObject, Action<NodeBase> unpackagedNodeAction)
		{
			if (graphicalObject == null || graphicalObject.GraphicData == null)
				return;

			// Items are visited in the order ContentByStrictElementName yields them, with one
			// callback for each item that is graphical content.
			graphicalObject.GraphicData.ContentByStrictElementName.ForEach(t => UnpackageGraphicalObject(partManager, t, unpackagedNodeAction));
		}

		/// <summary>
		/// Handles one content item: Item2 must implement IGraphicalObjectContent, otherwise the
		/// item is skipped without calling the action.
		/// </summary>
		public static void UnpackageGraphicalObject(XmlPartManagerBase partManager, Tuple<string, object> contentItem, Action<NodeBase> unpackagedNodeAction)
		{
			var graphicalContent = contentItem.Item2 as IGraphicalObjectContent;

			if (graphicalContent == null)
				return;

			// The visitor returns an ImageNode only for pictures; every other content kind yields
			// null, and that null is still passed to the action, so callers must accept null.
			unpackagedNodeAction(graphicalContent.Accept(GraphicalObjectContentLoadVisitor.Instance, partManager));
		}

		/// <summary>
		/// Converts loaded image bytes to a RichTextImage once and caches it in imageData.Tag, so
		/// repeated calls on the same ImageData object return the same instance.
		/// </summary>
		public static RichTextImage ToRichTextImage(this ImageData imageData)
		{
			// A Tag holding anything other than a RichTextImage counts as no cache and is
			// overwritten below.
			var returnValue = imageData.Tag as RichTextImage;

			if (returnValue == null)
			{
				// Bitmap is the starting value, so Bmp and any format matched by none of the tests
				// below both end up as Bitmap.
				var richTextImageFormat = RichTextImageFormat.Bitmap;

				// Formats are compared with Equals against the known ImageFormat values in turn;
				// the first match sets the model format.
				if (imageData.Format.Equals(ImageFormat.Png))
				{
					richTextImageFormat = RichTextImageFormat.Png;
				}
				else if (imageData.Format.Equals(ImageFormat.Jpeg))
				{
					richTextImageFormat = RichTextImageFormat.Jpeg;
				}
				else if (imageData.Format.Equals(ImageFormat.Bmp))
				{
					richTextImageFormat = RichTextImageFormat.Bitmap;
				}
				else if (imageData.Format.Equals(ImageFormat.Dib))
				{
					richTextImageFormat = RichTextImageFormat.DeviceIndependentBitmap;
				}
				else if (imageData.Format.Equals(ImageFormat.Emf))
				{
					richTextImageFormat = RichTextImageFormat.EnhancedWindowsMetafile;
				}
				else if (imageData.Format.Equals(ImageFormat.Wmf))
				{
					richTextImageFormat = RichTextImageFormat.WindowsMetaFile;
				}
				else if (imageData.Format.Equals(ImageFormat.Gif))
				{
					richTextImageFormat = RichTextImageFormat.Gif;
				}
				else if (imageData.Format.Equals(ImageFormat.Tiff))
				{
					richTextImageFormat = RichTextImageFormat.Tiff;
				}

				returnValue = new RichTextImage(imageData.Data, richTextImageFormat);
				// Storing the result in Tag lets later calls for this ImageData skip format
				// detection.
				imageData.Tag = returnValue;
			}

			return returnValue;
		}

		/// <summary>
		/// Reads a DrawingML size: CX and CY become extents in EMU_inch units, the reverse of
		/// ToCT_PositiveSize2D, which writes Emus.
		/// </summary>
		public static RichTextSize ToRichTextSize(this CT_PositiveSize2D positiveSize2D)
		{
			return new RichTextSize(
				new Extent(positiveSize2D.CX, ExtentUnitType.EMU_inch),
				new Extent(positiveSize2D.CY, ExtentUnitType.EMU_inch));
		}

		/// <summary>
		/// Writes a system colour using Word's short names, so InfoBackground becomes infoBk and
		/// ThreeDimensionalDarkShadow becomes threeDDKShadow.
		/// </summary>
		public static ST_SystemColorVal ToST_SystemColorVal(this SystemColorType rtdSystemColorVal)
		{
			switch (rtdSystemColorVal)
			{
				case SystemColorType.ActiveBorder:
					return ST_SystemColorVal.activeBorder;

				case SystemColorType.ActiveCaption:
					return ST_SystemColorVal.activeCaption;

				case SystemColorType.AppWorkspace:
					return ST_SystemColorVal.appWorkspace;

				case SystemColorType.Background:
					return ST_SystemColorVal.background;

				case SystemColorType.ButtonFace:
					return ST_SystemColorVal.btnFace;

				case SystemColorType.ButtonHighlight:
					return ST_SystemColorVal.btnHighlight;

				case SystemColorType.ButtonShadow:
					return ST_SystemColorVal.btnShadow;

				case SystemColorType.ButtonText:
					return ST_SystemColorVal.btnText;

				case SystemColorType.CaptionText:
					return ST_SystemColorVal.captionText;

				case SystemColorType.GrayText:
					return ST_SystemColorVal.grayText;

				case SystemColorType.Highlight:
					return ST_SystemColorVal.highlight;

				case SystemColorType.HighlightText:
					return ST_SystemColorVal.highlightText;

				case SystemColorType.HotLight:
					return ST_SystemColorVal.hotLight;

				case SystemColorType.InactiveBorder:
					return ST_SystemColorVal.inactiveBorder;

				case SystemColorType.InactiveCaption:
					return ST_SystemColorVal.inactiveCaption;

				case SystemColorType.InactiveCaptionText:
					return ST_SystemColorVal.inactiveCaptionText;

				case SystemColorType.InfoBackground:
					return ST_SystemColorVal.infoBk;

				case SystemColorType.InfoText:
					return ST_SystemColorVal.infoText;

				case SystemColorType.Menu:
					return ST_SystemColorVal.menu;

				case SystemColorType.MenuHighlight:
					return ST_SystemColorVal.menuHighlight;

				case SystemColorType.MenuBar:
					return ST_SystemColorVal.menuBar;

				case SystemColorType.MenuText:
					return ST_SystemColorVal.menuText;

				case SystemColorType.ScrollBar:
					return ST_SystemColorVal.scrollBar;

				case SystemColorType.ThreeDimensionalDarkShadow:
					return ST_SystemColorVal.threeDDKShadow;

				case SystemColorType.ThreeDimensionalFace:
					return ST_SystemColorVal.threeDFace;

				case SystemColorType.ThreeDimensionalHighlight:
					return ST_SystemColorVal.threeDHighlight;

				case SystemColorType.ThreeDimensionalShadow:
					return ST_SystemColorVal.threeDShadow;

				case SystemColorType.Window:
					return ST_SystemColorVal.window;

				case SystemColorType.WindowFrame:
					return ST_SystemColorVal.windowFrame;

				case SystemColorType.WindowText:
					return ST_SystemColorVal.windowText;

				// The fallback menuText matches the reader's fallback, so an unknown value in
				// either direction becomes the menu text colour.
				default:
					return ST_SystemColorVal.menuText;
			}
		}

		/// <summary>
		/// Inverse of ToST_SystemColorVal for all thirty named colours; unknown values read as
		/// MenuText.
		/// </summary>
		public static SystemColorType ToSystemColorType(this ST_SystemColorVal wordSystemColorVal)
		{
			switch (wordSystemColorVal)
			{
				case ST_SystemColorVal.activeBorder:
					return SystemColorType.ActiveBorder;

				case ST_SystemColorVal.activeCaption:
					return SystemColorType.ActiveCaption;

				case ST_SystemColorVal.appWorkspace:
					return SystemColorType.AppWorkspace;

				case ST_SystemColorVal.background:
					return SystemColorType.Background;

				case ST_SystemColorVal.btnFace:
					return SystemColorType.ButtonFace;

				case ST_SystemColorVal.btnHighlight:
					return SystemColorType.ButtonHighlight;

				case ST_SystemColorVal.btnShadow:
					return SystemColorType.ButtonShadow;

				case ST_SystemColorVal.btnText:
					return SystemColorType.ButtonText;

				case ST_SystemColorVal.captionText:
					return SystemColorType.CaptionText;

				case ST_SystemColorVal.grayText:
					return SystemColorType.GrayText;

				case ST_SystemColorVal.highlight:
					return SystemColorType.Highlight;

				case ST_SystemColorVal.highlightText:
					return SystemColorType.HighlightText;

				case ST_SystemColorVal.hotLight:
					return SystemColorType.HotLight;

				case ST_SystemColorVal.inactiveBorder:
					return SystemColorType.InactiveBorder;

				case ST_SystemColorVal.inactiveCaption:
					return SystemColorType.InactiveCaption;

				case ST_SystemColorVal.inactiveCaptionText:
					return SystemColorType.InactiveCaptionText;

				case ST_SystemColorVal.infoBk:
					return SystemColorType.InfoBackground;

				case ST_SystemColorVal.infoText:
					return SystemColorType.InfoText;

				case ST_SystemColorVal.menu:
					return SystemColorType.Menu;

				case ST_SystemColorVal.menuHighlight:
					return SystemColorType.MenuHighlight;

				case ST_SystemColorVal.menuBar:
					return SystemColorType.MenuBar;

				case ST_SystemColorVal.menuText:
					return SystemColorType.MenuText;

				case ST_SystemColorVal.scrollBar:
					return SystemColorType.ScrollBar;

				case ST_SystemColorVal.threeDDKShadow:
					return SystemColorType.ThreeDimensionalDarkShadow;

				case ST_SystemColorVal.threeDFace:
					return SystemColorType.ThreeDimensionalFace;

				case ST_SystemColorVal.threeDHighlight:
					return SystemColorType.ThreeDimensionalHighlight;

				case ST_SystemColorVal.threeDShadow:
					return SystemColorType.ThreeDimensionalShadow;

				case ST_SystemColorVal.window:
					return SystemColorType.Window;

				case ST_SystemColorVal.windowFrame:
					return SystemColorType.WindowFrame;

				case ST_SystemColorVal.windowText:
					return SystemColorType.WindowText;

				default:
					return SystemColorType.MenuText;
			}
		}

		/// <summary>
		/// Answers whether a shape geometry can be kept on a plain picture; LoadSpPr reports
		/// unsupported content when it returns false. It holds no state, so one shared instance
		/// serves every call.
		/// </summary>
		private class GeometryLoadVisitor : IEG_GeometryVisitor<XmlPartManagerBase, bool>
		{
			public static readonly GeometryLoadVisitor Instance = new GeometryLoadVisitor();

			private GeometryLoadVisitor()
			{
			}

			bool IEG_GeometryVisitor<XmlPartManagerBase, bool>.VisitCT_PresetGeometry2D(CT_PresetGeometry2D value, XmlPartManagerBase argument)
			{
				// Only the preset rectangle with no guides passes: rect with an absent or empty
				// list returns true, while rect with one guide, or any other preset, returns
				// false.
				return value.Prst == ST_ShapeType.rect && (value.AvLst == null || value.AvLst.Gd.Count == 0);
			}

			/// <summary>
			/// Any custom geometry is reported as unsupported.
			/// </summary>
			bool IEG_GeometryVisitor<XmlPartManagerBase, bool>.VisitCT_CustomGeometry2D(CT_CustomGeometry2D value, XmlPartManagerBase argument)
			{
				return false;
			}
		}

		/// <summary>
		/// Every fill kind returns false, so LoadSpPr reports any fill set on a picture's shape
		/// properties, including a no-fill element.
		/// </summary>
		private class FillPropertiesLoadVisitor : IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>
		{
			public static readonly FillPropertiesLoadVisitor Instance = new FillPropertiesLoadVisitor();

			private FillPropertiesLoadVisitor()
			{
			}

			bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_BlipFillProperties(CT_BlipFillProperties value, XmlPartManagerBase argument)
			{
				return false;
			}

			bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_GroupFillProperties(CT_GroupFillProperties value, XmlPartManagerBase argument)
			{
				return false;
			}

			bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_NoFillProperties(CT_NoFillProperties value, XmlPartManagerBase argument)
			{
				return false;
			}

			bool IEG_FillPropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_SolidFillProperties(CT_SolidFillProperties value, XmlPartManagerBase argument)
			{
				return false;
			}
		}

		/// <summary>
		/// Decides whether the blip's fill mode is one the ImageNode can hold; LoadBlipFill reports
		/// unsupported content on false.
		/// </summary>
		private class FillModePropertiesLoadVisitor : IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>
		{
			public static readonly FillModePropertiesLoadVisitor Instance = new FillModePropertiesLoadVisitor();

			private FillModePropertiesLoadVisitor()
			{
			}

			bool IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_StretchInfoProperties(CT_StretchInfoProperties value, XmlPartManagerBase argument)
			{
				// A stretch is accepted only with no fill rectangle or an empty one; a stretch
				// with a non-empty rectangle is reported.
				return value.FillRect == null || value.FillRect.IsEmpty;
			}

			/// <summary>
			/// Tiling is never accepted.
			/// </summary>
			bool IEG_FillModePropertiesVisitor<XmlPartManagerBase, bool>.VisitCT_TileInfoProperties(CT_TileInfoProperties value, XmlPartManagerBase argument)
			{
				return false;
			}
		}

		/// <summary>
		/// Turns one graphical content item into a model node. Only pictures produce a node;
		/// alternate content, connectors, frames, group shapes and shapes all return null, which
		/// UnpackageGraphicalObject still passes on.
		/// </summary>
		private class GraphicalObjectContentLoadVisitor : IGraphicalObjectContentVisitor<XmlPartManagerBase, NodeBase>
		{
			public static readonly GraphicalObjectContentLoadVisitor Instance = new GraphicalObjectContentLoadVisitor();

			private GraphicalObjectContentLoadVisitor()
			{
			}

			NodeBase IGraphicalObjectContentVisitor<XmlPartManagerBase, NodeBase>.VisitAlternateGraphicalObjectContent(AlternateGraphicalObjectContent value, XmlPartManagerBase argument)
			{
				return null;
			}

			NodeBase IGraphicalObjectContentVisitor<XmlPartManagerBase, NodeBase>.VisitCT_Connector(CT_Connector value, XmlPartManagerBase argument)
			{
				return null;
			}

			NodeBase IGraphicalObjectContentVisitor<XmlPartManagerBase, NodeBase>.VisitCT_GraphicalObjectFrame(CT_GraphicalObjectFrame value, XmlPartManagerBase argument)
			{
				return null;
			}

			NodeBase IGraphicalObjectContentVisitor<XmlPartManagerBase, NodeBase>.VisitCT_GroupShape(CT_GroupShape value, XmlPartManagerBase argument)
			{
				return null;
			}

			/// <summary>
			/// Builds an ImageNode from a picture: the non-visual properties are only checked for
			/// unsupported features, then the blip fill supplies image data and cropping, then the
			/// shape properties supply the transform. Reports do not stop loading; the node is
			/// always returned.
			/// </summary>
			NodeBase IGraphicalObjectContentVisitor<XmlPartManagerBase, NodeBase>.VisitCT_Picture(CT_Picture value, XmlPartManagerBase partManager)
			{
				var returnValue = new ImageNode();

				if (value.NvPicPr != null)
				{
					if (value.NvPicPr.CNvPr != null)
					{
						// Description, hidden flag, hyperlinks and title have no place on
						// ImageNode; any one or more of them triggers a single report.
						if (value.NvPicPr.CNvPr.Descr != null ||
							value.NvPicPr.CNvPr.Hidden ||
							value.NvPicPr.CNvPr.HlinkClick != null ||
							value.NvPicPr.CNvPr.HlinkHover != null ||
							value.NvPicPr.CNvPr.Title != null)
						{
							partManager.DocumentManager.OnUnsupportedContentDetected();
						}
					}

					if (value.NvPicPr.CNvPicPr != null)
					{
						// Picture locks, or PreferRelativeResize being false, are reported;
						// PreferRelativeResize being true with no locks passes.
						if (value.NvPicPr.CNvPicPr.PicLocks != null ||
							!value.NvPicPr.CNvPicPr.PreferRelativeResize)
						{
							partManager.DocumentManager.OnUnsupportedContentDetected();
						}
					}
				}

				// Both loaders return early on null, so a picture without blipFill or spPr still
				// yields an ImageNode with those parts unset.
				LoadBlipFill(value.BlipFill, returnValue, partManager);
				LoadSpPr(value.SpPr, returnValue, partManager);

				return returnValue;
			}

			NodeBase IGraphicalObjectContentVisitor<XmlPartManagerBase, NodeBase>.VisitCT_Shape(CT_Shape value, XmlPartManagerBase argument)
			{
				return null;
			}

			/// <summary>
			/// Sets ImageUri from a linked image and Image from an embedded one; a blip carrying
			/// both sets both. A null blip leaves the node untouched.
			/// </summary>
			private static void LoadBlip(CT_Blip blip, ImageNode imageNode, XmlPartManagerBase partManager)
			{
				if (blip == null)
					return;

				// Any compression state other than none is reported; the image is still loaded.
				if (blip.CState != ST_BlipCompression.none)
				{
					partManager.DocumentManager.OnUnsupportedContentDetected();
				}

				if (blip.Link != null)
				{
					var relationship = partManager.DocumentManager.GetRelationshipFromActivePart(blip.Link);

					if (relationship != null)
					{
						// Only external link targets set ImageUri; a link that resolves to an
						// internal relationship, or to no relationship, is ignored without a
						// report.
						if (relationship.TargetMode == RelationshipTargetMode.External)
						{
							imageNode.ImageUri = relationship.TargetUri.ToString();
						}
					}
				}

				if (blip.Embed != null)
				{
					// The relationship's loaded data must be ImageData; anything else, null
					// included, is reported and Image stays unset.
					var imageData = partManager.DocumentManager.GetRelationshipDataFromActivePart(blip.Embed) as ImageData;

					if (imageData != null)
					{
						// ToRichTextImage caches on the ImageData, so data that is reached again
						// yields the same RichTextImage.
						imageNode.Image = imageData.ToRichTextImage();
					}
					else
					{
						partManager.DocumentManager.OnUnsupportedContentDetected();
					}
				}
			}

			/// <summary>
			/// Reads the picture's blip fill: image data first, then checks on dpi, fill mode and
			/// rotate-with-shape, then the source rectangle becomes the crop.
			/// </summary>
			private static void LoadBlipFill(CT_BlipFillProperties blipFillProperties, ImageNode imageNode, XmlPartManagerBase partManager)
			{
				if (blipFillProperties == null)
				{
					return;
				}

				LoadBlip(blipFillProperties.Blip, imageNode, partManager);

				if (blipFillProperties.Dpi != null)
				{
					partManager.DocumentManager.OnUnsupportedContentDetected();
				}

				// A missing fill mode passes; only a present one is run through the visitor.
				if (blipFillProperties.FillMode != null)
				{
					if (!blipFillProperties.FillMode.Accept(FillModePropertiesLoadVisitor.Instance, partManager))
					{
						partManager.DocumentManager.OnUnsupportedContentDetected();
					}
				}

				// Only an explicit true is reported; false and absent both pass, so the two checks
				// together equal rotWithShape == true.
				bool? rotWithShape = blipFillProperties.RotWithShape;
				if (rotWithShape.GetValueOrDefault() && rotWithShape.HasValue)
				{
					partManager.DocumentManager.OnUnsupportedContentDetected();
				}

				// SrcRect values are cast to double one by one; ToCT_RelativeRect copies them back
				// unchanged on write.
				if (blipFillProperties.SrcRect != null)
				{
					imageNode.Cropping = new RectOffsets()
					{
						Bottom = (double)blipFillProperties.SrcRect.B,
						Left = (double)blipFillProperties.SrcRect.L,
						Right = (double)blipFillProperties.SrcRect.R,
						Top = (double)blipFillProperties.SrcRect.T
					};
				}
			}

			/// <summary>
			/// Reads the picture's shape properties: the transform is copied onto the node, while
			/// black-and-white mode, non-rectangle geometry, any fill and any outline are reported.
			/// </summary>
			private static void LoadSpPr(CT_ShapeProperties shapeProperties, ImageNode imageNode, XmlPartManagerBase partManager)
			{
				if (shapeProperties == null)
				{
					return;
				}

				// Checked before the transform is loaded; the report does not stop the steps that
				// follow.
				if (shapeProperties.BwMode.HasValue)
				{
					partManager.DocumentManager.OnUnsupportedContentDetected();
				}

				LoadXfrm(shapeProperties.Xfrm, imageNode, partManager);

				// Geometry is optional; when it is absent nothing is reported.
				if (shapeProperties.Geom != null && !shapeProperties.Geom.Accept(GeometryLoadVisitor.Instance, partManager))
				{
					partManager.DocumentManager.OnUnsupportedContentDetected();
				}

				if (shapeProperties.Fill != null && !shapeProperties.Fill.Accept(FillPropertiesLoadVisitor.Instance, partManager))
				{
					partManager.DocumentManager.OnUnsupportedContentDetected();
				}

				// Any outline element is reported, whatever it contains.
				if (shapeProperties.Ln != null)
				{
					partManager.DocumentManager.OnUnsupportedContentDetected();
				}
			}

			/// <summary>
			/// Copies flip, rotation and any extents into a new transform on the node. An absent xfrm
			/// leaves Transform as it was.
			/// </summary>
			private static void LoadXfrm(CT_Transform2D transform2D, ImageNode imageNode, XmlPartManagerBase partManager)
			{
				if (transform2D == null)
				{
					return;
				}

				// Rotation is copied unrounded here; ToCT_Transform2D rounds it on write.
				var transform = new RichTextImageTransform()
				{
					FlipHorizontally = transform2D.HorizontalFlip,
					FlipVertically = transform2D.VerticalFlip,
					RotationAngle = transform2D.Rotation,
				};

				// Without extents, StretchSize keeps whatever value a new RichTextImageTransform
				// starts with.
				if (transform2D.Extents != null)
				{
					transform.StretchSize = transform2D.Extents.ToRichTextSize();
				}

				// The node's transform is replaced whole, not merged with one set earlier.
				imageNode.Transform = transform;
			}
		}
    }
}
