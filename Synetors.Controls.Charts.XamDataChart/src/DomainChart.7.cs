/*
 * Declares part of the partial DomainChart class: settable options for callouts, value lines, the
 * view scrollbars, minimum window sizes and user annotations, plus virtual hooks for setting up a
 * XamDataChart and its series. Every setter stores into a private backing field. It calls
 * OnPropertyUpdated with the property's name constant, the old value and the new value only when
 * the two differ, so assigning an equal value raises nothing. The two platform hooks copy this
 * chart's title, subtitle, tooltip and transition settings onto a XamDataChart or a Series at call
 * time. The remaining hooks have empty bodies for derived classes to override.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors;
using Synetors.Shared;
using Synetors.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using System.Windows;
using System.Windows.Media;
using Synetors.PDF;
using Synetors.Controls.Primitives;
using System.Windows.Controls;
using Synetors.Controls.Toolbar;
using System.Windows.Threading;
using System.Windows.Media.Media3D;
 

namespace Synetors.Controls.Charts
{
    internal abstract partial class DomainChart : System.Runtime.CompilerServices.IWidgetInternalObject, INotifyPropertyChanged, IDataLegendTarget, IToolbarTarget, IDomainChartLike
    {
        #region Callouts
        #region CalloutsUseItemColorForOutline



        /// <summary>
        /// Flag stored in _CalloutsUseItemColorForOutline. Assigning true twice in a row raises one
        /// notification, because the second assignment fails the inequality test.
        /// </summary>
        public bool CalloutsUseItemColorForOutline
        {
            get
            {
                return this._CalloutsUseItemColorForOutline;
            }
            set
            {
                // The getter returns the field unchanged, so reading the old value through the
                // property gives the same result as reading _CalloutsUseItemColorForOutline
                // directly.
                bool oldValue = this.CalloutsUseItemColorForOutline;
                if (value != oldValue)
                {
                    this._CalloutsUseItemColorForOutline = value;
                    // The last argument is read after the field was written, so listeners receive
                    // the new value in that position and the previous one in the middle.
                    this.OnPropertyUpdated(CalloutsUseItemColorForOutlinePropertyName, oldValue, this.CalloutsUseItemColorForOutline);
                }
            }
        }

        #endregion // CalloutsUseItemColorForOutline   

        #region CalloutsUseAutoContrastingLabelColors



        /// <summary>
        /// Same compare, store and notify pattern as the outline flag, reported under
        /// CalloutsUseAutoContrastingLabelColorsPropertyName. Going from false to true raises one
        /// notification, and true to true raises none.
        /// </summary>
        public bool CalloutsUseAutoContrastingLabelColors
        {
            get
            {
                return this._CalloutsUseAutoContrastingLabelColors;
            }
            set
            {
                bool oldValue = this.CalloutsUseAutoContrastingLabelColors;
                if (value != oldValue)
                {
                    this._CalloutsUseAutoContrastingLabelColors = value;
                    this.OnPropertyUpdated(CalloutsUseAutoContrastingLabelColorsPropertyName, oldValue, this.CalloutsUseAutoContrastingLabelColors);
                }
            }
        }

        #endregion // CalloutsUseAutoContrastingLabelColors     

        #region CalloutsStrokeThickness



        /// <summary>
        /// Thickness is accepted as given, with no check for negative values or zero. The change
        /// test uses double inequality, so 2.0 followed by 2.0 is silent, while NaN followed by NaN
        /// still notifies because NaN is unequal to itself.
        /// </summary>
        public double CalloutsStrokeThickness
        {
            get
            {
                return this._CalloutsStrokeThickness;
            }
            set
            {
                double oldValue = this.CalloutsStrokeThickness;
                // Only a differing value passes on to the store and the notification, so the field
                // and the reported old value stay in step.
                if (value != oldValue)
                {
                    this._CalloutsStrokeThickness = value;
                    this.OnPropertyUpdated(CalloutsStrokeThicknessPropertyName, oldValue, this.CalloutsStrokeThickness);
                }
            }
        }

        #endregion // CalloutsStrokeThickness  

        #region CalloutsBackground



        /// <summary>
        /// Holds whichever Brush object is assigned. Assigning null over a brush that was set
        /// counts as a change and reports null as the new value.
        /// </summary>
        public Brush CalloutsBackground
        {
            get
            {
                return this._CalloutsBackground;
            }
            set
            {
                Brush oldValue = this.CalloutsBackground;
                // The inequality test runs before the store. On equal input the field is never
                // written, and OnPropertyUpdated is not called.
                if (value != oldValue)
                {
                    this._CalloutsBackground = value;
                    this.OnPropertyUpdated(CalloutsBackgroundPropertyName, oldValue, this.CalloutsBackground);
                }
            }
        }

        #endregion // CalloutsBackground    

        #region CalloutsOutline



        /// <summary>
        /// Outline brush for callouts, stored separately from CalloutsBackground. Each brush
        /// notifies under its own name constant, so changing one never reports the other.
        /// </summary>
        public Brush CalloutsOutline
        {
            get
            {
                return this._CalloutsOutline;
            }
            set
            {
                Brush oldValue = this.CalloutsOutline;
                if (value != oldValue)
                {
                    this._CalloutsOutline = value;
                    this.OnPropertyUpdated(CalloutsOutlinePropertyName, oldValue, this.CalloutsOutline);
                }
            }
        }

        #endregion // CalloutsOutline 

        #region CalloutsTextColor



        /// <summary>
        /// Text brush for callouts. The setter does not touch CalloutsLightTextColor or
        /// CalloutsDarkTextColor, and each of the three keeps its own field and notification name.
        /// </summary>
        public Brush CalloutsTextColor
        {
            get
            {
                return this._CalloutsTextColor;
            }
            set
            {
                Brush oldValue = this.CalloutsTextColor;
                if (value != oldValue)
                {
                    this._CalloutsTextColor = value;
                    this.OnPropertyUpdated(CalloutsTextColorPropertyName, oldValue, this.CalloutsTextColor);
                }
            }
        }

        #endregion // CalloutsTextColor 

        #region CalloutsLightTextColor



        /// <summary>
        /// Independent brush field. Setting it raises CalloutsLightTextColorPropertyName only, and
        /// leaves CalloutsUseAutoContrastingLabelColors unchanged.
        /// </summary>
        public Brush CalloutsLightTextColor
        {
            get
            {
                return this._CalloutsLightTextColor;
            }
            set
            {
                Brush oldValue = this.CalloutsLightTextColor;
                if (value != oldValue)
                {
                    this._CalloutsLightTextColor = value;
                    this.OnPropertyUpdated(CalloutsLightTextColorPropertyName, oldValue, this.CalloutsLightTextColor);
                }
            }
        }

        #endregion // CalloutsLightTextColor    

        #region CalloutsDarkTextColor



        /// <summary>
        /// Independent brush field that mirrors CalloutsLightTextColor. Setting it raises
        /// CalloutsDarkTextColorPropertyName only.
        /// </summary>
        public Brush CalloutsDarkTextColor
        {
            get
            {
                return this._CalloutsDarkTextColor;
            }
            set
            {
                Brush oldValue = this.CalloutsDarkTextColor;
                if (value != oldValue)
                {
                    this._CalloutsDarkTextColor = value;
                    this.OnPropertyUpdated(CalloutsDarkTextColorPropertyName, oldValue, this.CalloutsDarkTextColor);
                }
            }
        }

        #endregion // CalloutsDarkTextColor    

        #region CalloutsLeaderBrush



        /// <summary>
        /// Brush for callout leaders, with the same compare, store and notify pattern as the other
        /// callout brushes.
        /// </summary>
        public Brush CalloutsLeaderBrush
        {
            get
            {
                return this._CalloutsLeaderBrush;
            }
            set
            {
                Brush oldValue = this.CalloutsLeaderBrush;
                if (value != oldValue)
                {
                    this._CalloutsLeaderBrush = value;
                    this.OnPropertyUpdated(CalloutsLeaderBrushPropertyName, oldValue, this.CalloutsLeaderBrush);
                }
            }
        }

        #endregion // CalloutsLeaderBrush 

        #region CalloutsAutoLabelPrecision



        /// <summary>
        /// Any int is stored as given. No clamping is done here, so a value such as -1 is kept and
        /// reported unchanged.
        /// </summary>
        public int CalloutsAutoLabelPrecision
        {
            get
            {
                return this._CalloutsAutoLabelPrecision;
            }
            set
            {
                int oldValue = this.CalloutsAutoLabelPrecision;
                // Integer inequality: 3 followed by 3 is silent, and 3 followed by 4 notifies with
                // old value 3 and new value 4.
                if (value != oldValue)
                {
                    this._CalloutsAutoLabelPrecision = value;
                    this.OnPropertyUpdated(CalloutsAutoLabelPrecisionPropertyName, oldValue, this.CalloutsAutoLabelPrecision);
                }
            }
        }

        #endregion // CalloutsAutoLabelPrecision 

        #region CalloutsItemsSource  

        /// <summary>
        /// The attributes carry the member names calloutsDataSource and CalloutsDataSource as they
        /// stand. The property itself stores whatever enumerable is assigned, including null.
        /// </summary>
        [System.Runtime.CompilerServices.TSSuppressWidgetMemberAttribute]
        [System.Runtime.CompilerServices.TSWidgetMemberNameAttribute("calloutsDataSource")]
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        [System.Runtime.CompilerServices.JsonAPIIncludeMemberAttribute()]
        [System.Runtime.CompilerServices.WFWidgetMemberNameAttribute("CalloutsDataSource")]
        [System.Runtime.CompilerServices.JsonAPITreatAsRefAttribute]

        public IEnumerable CalloutsItemsSource
        {
            get
            {
                return this._CalloutsItemsSource;
            }
            set
            {
                IEnumerable oldValue = this.CalloutsItemsSource;
                // Both operands are typed as the interface IEnumerable, so != compares references.
                // Adding items to the same collection instance raises nothing here; only assigning
                // a different object does.
                if (value != oldValue)
                {
                    this._CalloutsItemsSource = value;
                    this.OnPropertyUpdated(CalloutsItemsSourcePropertyName, oldValue, this.CalloutsItemsSource);
                }
            }
        }

        #endregion // CalloutsItemsSource    

        #region CalloutsAllowedPositions



        /// <summary>
        /// Only assignment of a collection object passes through this setter. Edits made inside the
        /// current collection never reach this inequality test.
        /// </summary>
        [System.Runtime.CompilerServices.WFSuppressWidgetMemberAttribute]
        [System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute]
        public CalloutPlacementPositionsCollection CalloutsAllowedPositions
        {
            get
            {
                return this._CalloutsAllowedPositions;
            }
            set
            {
                CalloutPlacementPositionsCollection oldValue = this.CalloutsAllowedPositions;
                // Replacing the collection with a new instance notifies even when both hold the
                // same positions, because the test compares the objects and not their contents.
                if (value != oldValue)
                {
                    this._CalloutsAllowedPositions = value;
                    this.OnPropertyUpdated(CalloutsAllowedPositionsPropertyName, oldValue, this.CalloutsAllowedPositions);
                }
            }
        }

        #endregion // CalloutsAllowedPositions   

        #region CalloutsXMemberPath



        /// <summary>
        /// Member path strings use the string != operator, which compares content. An equal path
        /// built at run time is treated as unchanged and raises no notification.
        /// </summary>
        public string CalloutsXMemberPath
        {
            get
            {
                return this._CalloutsXMemberPath;
            }
            set
            {
                string oldValue = this.CalloutsXMemberPath;
                // Changing the path from null to a name, or from one name to another, counts as a
                // change. Listeners receive both strings.
                if (value != oldValue)
                {
                    this._CalloutsXMemberPath = value;
                    this.OnPropertyUpdated(CalloutsXMemberPathPropertyName, oldValue, this.CalloutsXMemberPath);
                }
            }
        }

        #endregion // CalloutsXMemberPath 

        #region CalloutsYMemberPath



        /// <summary>
        /// Same content-compared string pattern as CalloutsXMemberPath, reported under
        /// CalloutsYMemberPathPropertyName.
        /// </summary>
        public string CalloutsYMemberPath
        {
            get
            {
                return this._CalloutsYMemberPath;
            }
            set
            {
                string oldValue = this.CalloutsYMemberPath;
                if (value != oldValue)
                {
                    this._CalloutsYMemberPath = value;
                    this.OnPropertyUpdated(CalloutsYMemberPathPropertyName, oldValue, this.CalloutsYMemberPath);
                }
            }
        }

        #endregion // CalloutsYMemberPath 

        #region CalloutsLabelMemberPath



        /// <summary>
        /// Content-compared path string. Assigning the same text a second time is silent.
        /// </summary>
        public string CalloutsLabelMemberPath
        {
            get
            {
                return this._CalloutsLabelMemberPath;
            }
            set
            {
                string oldValue = this.CalloutsLabelMemberPath;
                if (value != oldValue)
                {
                    this._CalloutsLabelMemberPath = value;
                    this.OnPropertyUpdated(CalloutsLabelMemberPathPropertyName, oldValue, this.CalloutsLabelMemberPath);
                }
            }
        }

        #endregion // CalloutsLabelMemberPath    

        #region CalloutsContentMemberPath



        /// <summary>
        /// Content-compared path string with its own field and name constant, independent of the
        /// label path.
        /// </summary>
        public string CalloutsContentMemberPath
        {
            get
            {
                return this._CalloutsContentMemberPath;
            }
            set
            {
                string oldValue = this.CalloutsContentMemberPath;
                if (value != oldValue)
                {
                    this._CalloutsContentMemberPath = value;
                    this.OnPropertyUpdated(CalloutsContentMemberPathPropertyName, oldValue, this.CalloutsContentMemberPath);
                }
            }
        }

        #endregion // CalloutsContentMemberPath  

        #region CalloutsTextStyle     

        /// <summary>
        /// The attribute lists the values Callouts, callouts, Verdana, 13 and two false flags. The
        /// setter itself applies none of them and only stores the FontInfo it is given.
        /// </summary>
        [System.Runtime.CompilerServices.WidgetFontPropertyAttribute("Callouts", "callouts", "Verdana", 13d, false, false)]
        public FontInfo CalloutsTextStyle
        {
            get
            {
                return this._CalloutsTextStyle;
            }
            set
            {
                // The old FontInfo is captured before the store, so the notification can carry
                // both the previous and the replacement instance.
                FontInfo oldValue = this.CalloutsTextStyle;
                if (value != oldValue)
                {
                    this._CalloutsTextStyle = value;
                    this.OnPropertyUpdated(CalloutsTextStylePropertyName, oldValue, this.CalloutsTextStyle);
                }
            }
        }

        #endregion // CalloutsTextStyle   
        #endregion

        #region ValueLines     



        /// <summary>
        /// Unlike the callout setters, this one reads and reports _ValueLines directly instead of
        /// going through the getter. The result is the same, because the getter returns the field
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.WFSuppressWidgetMemberAttribute]
        [System.Runtime.CompilerServices.JsonAPITreatAsCollectionAttribute]
        public ValueModeCollection ValueLines
        {
            get
            {
                return this._ValueLines;
            }
            set
            {
                ValueModeCollection oldValue = this._ValueLines;
                // Only a different collection object passes. Changes made inside the existing
                // ValueModeCollection do not go through this setter.
                if (value != oldValue)
                {
                    this._ValueLines = value;
                    this.OnPropertyUpdated(ValueLinesPropertyName, oldValue, this._ValueLines);
                }
            }
        }
        #endregion // ValueLines     

        #region ValueLinesBrushes     



        /// <summary>
        /// Brush collection for value lines, replaced as a whole. As with ValueLines, only
        /// assigning another object reaches OnPropertyUpdated.
        /// </summary>
        [System.Runtime.CompilerServices.WFSuppressWidgetMemberAttribute]
        public BrushCollection ValueLinesBrushes
        {
            get
            {
                return this._ValueLinesBrushes;
            }
            set
            {
                BrushCollection oldValue = this._ValueLinesBrushes;
                if (value != oldValue)
                {
                    this._ValueLinesBrushes = value;
                    this.OnPropertyUpdated(ValueLinesBrushesPropertyName, oldValue, this._ValueLinesBrushes);
                }
            }
        }
        #endregion // ValueLinesBrushes    

        #region ValueLinesThickness     



        /// <summary>
        /// The attribute gives double.NaN as its default number. Because NaN != NaN is true,
        /// assigning NaN while the field already holds NaN passes the test and raises a
        /// notification each time.
        /// </summary>
        [System.Runtime.CompilerServices.TreatAsDPAttribute]
        [System.Runtime.CompilerServices.WidgetDefaultNumberAttribute(double.NaN)]
        public double ValueLinesThickness
        {
            get
            {
                return this._ValueLinesThickness;
            }
            set
            {
                double oldValue = this._ValueLinesThickness;
                // For ordinary numbers the test behaves as expected: 1.5 followed by 1.5 is
                // silent, and 1.5 followed by 2 notifies once.
                if (value != oldValue)
                {
                    this._ValueLinesThickness = value;
                    this.OnPropertyUpdated(ValueLinesThicknessPropertyName, oldValue, this._ValueLinesThickness);
                }
            }
        }
        #endregion // ValueLinesThickness     
        #region SeriesValueLayerUseLegend     



        /// <summary>
        /// Virtual, so a derived class may replace the accessors. The base setter reads and reports
        /// the field directly, so an overridden getter does not change the old or new values this
        /// setter sends.
        /// </summary>
        [System.Runtime.CompilerServices.WidgetDefaultBooleanAttribute(false)]
        public virtual bool SeriesValueLayerUseLegend
        {
            get
            {
                return this._SeriesValueLayerUseLegend;
            }
            set
            {
                bool oldValue = this._SeriesValueLayerUseLegend;
                if (value != oldValue)
                {
                    // The field is written only after the inequality check, matching the callout
                    // setters' compare-first order.
                    this._SeriesValueLayerUseLegend = value;
                    this.OnPropertyUpdated(SeriesValueLayerUseLegendPropertyName, oldValue, this._SeriesValueLayerUseLegend);
                }
            }
        }
        #endregion // SeriesValueLayerUseLegend     

        #region HorizontalViewScrollbarMode

        /// <summary>
        /// The attribute gives the string none as its default. The setter compares enum values, so
        /// assigning the current mode again raises nothing.
        /// </summary>
        [System.Runtime.CompilerServices.WidgetDefaultStringAttribute("none")]
        public SeriesViewerScrollbarMode HorizontalViewScrollbarMode
        {
            get
            {
                return this._HorizontalViewScrollbarMode;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarMode;
                // The field is written before the comparison, which differs from the compare-first
                // setters above. With equal values the write leaves the state as it was, so the
                // outcome matches.
                this._HorizontalViewScrollbarMode = value;

                // The comparison uses the captured old value and the freshly written field. A real
                // change therefore notifies once, with both values.
                if (oldValue != this._HorizontalViewScrollbarMode)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarModePropertyName, oldValue, this._HorizontalViewScrollbarMode);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarMode

        [System.Runtime.CompilerServices.WidgetDefaultStringAttribute("none")]
        public SeriesViewerScrollbarMode VerticalViewScrollbarMode
        {
            get
            {
                return this._VerticalViewScrollbarMode;
            }
            set
            {
                // Same store-then-compare order as the horizontal mode, kept on a separate field
                // and name constant.
                var oldValue = this._VerticalViewScrollbarMode;
                this._VerticalViewScrollbarMode = value;

                if (oldValue != this._VerticalViewScrollbarMode)
                {
                    OnPropertyUpdated(VerticalViewScrollbarModePropertyName, oldValue, this._VerticalViewScrollbarMode);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarPosition

        /// <summary>
        /// Enum position of the horizontal scrollbar. It uses store-then-compare, and notifies only
        /// when the enum value actually differs.
        /// </summary>
        public SeriesViewerHorizontalScrollbarPosition HorizontalViewScrollbarPosition
        {
            get
            {
                return this._HorizontalViewScrollbarPosition;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarPosition;
                this._HorizontalViewScrollbarPosition = value;

                if (oldValue != this._HorizontalViewScrollbarPosition)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarPositionPropertyName, oldValue, this._HorizontalViewScrollbarPosition);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarPosition

        /// <summary>
        /// Vertical counterpart of HorizontalViewScrollbarPosition, using its own enum type
        /// SeriesViewerVerticalScrollbarPosition.
        /// </summary>
        public SeriesViewerVerticalScrollbarPosition VerticalViewScrollbarPosition
        {
            get
            {
                return this._VerticalViewScrollbarPosition;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarPosition;
                this._VerticalViewScrollbarPosition = value;

                if (oldValue != this._VerticalViewScrollbarPosition)
                {
                    OnPropertyUpdated(VerticalViewScrollbarPositionPropertyName, oldValue, this._VerticalViewScrollbarPosition);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarFill
        /// <summary>
        /// The notification passes the getter rather than the field as the new value. Since the
        /// field was just written, both give the brush that was assigned.
        /// </summary>
        public Brush HorizontalViewScrollbarFill
        {
            get
            {
                return this._HorizontalViewScrollbarFill;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarFill;
                this._HorizontalViewScrollbarFill = value;

                // Assigning null over a fill that was set counts as a change, and null is reported
                // as the new value.
                if (oldValue != this._HorizontalViewScrollbarFill)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarFillPropertyName, oldValue, this.HorizontalViewScrollbarFill);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarOutline
        /// <summary>
        /// Outline brush with the same store, compare and notify order as the fill, reported under
        /// its own name constant.
        /// </summary>
        public Brush HorizontalViewScrollbarOutline
        {
            get
            {
                return this._HorizontalViewScrollbarOutline;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarOutline;
                this._HorizontalViewScrollbarOutline = value;

                if (oldValue != this._HorizontalViewScrollbarOutline)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarOutlinePropertyName, oldValue, this.HorizontalViewScrollbarOutline);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarStrokeThickness
        /// <summary>
        /// No range check is made; zero or negative thickness is stored and reported unchanged. NaN
        /// assigned over NaN still notifies, because NaN is unequal to itself.
        /// </summary>
        public double HorizontalViewScrollbarStrokeThickness
        {
            get
            {
                return this._HorizontalViewScrollbarStrokeThickness;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarStrokeThickness;
                this._HorizontalViewScrollbarStrokeThickness = value;

                if (oldValue != this._HorizontalViewScrollbarStrokeThickness)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarStrokeThicknessPropertyName, oldValue, this.HorizontalViewScrollbarStrokeThickness);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarMaxOpacity
        /// <summary>
        /// No clamping to any opacity range is done here. A value such as 1.5 is stored and passed
        /// to OnPropertyUpdated exactly as given.
        /// </summary>
        public double HorizontalViewScrollbarMaxOpacity
        {
            get
            {
                return this._HorizontalViewScrollbarMaxOpacity;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarMaxOpacity;
                this._HorizontalViewScrollbarMaxOpacity = value;

                if (oldValue != this._HorizontalViewScrollbarMaxOpacity)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarMaxOpacityPropertyName, oldValue, this.HorizontalViewScrollbarMaxOpacity);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarCornerRadius
        /// <summary>
        /// Corner radius is stored without validation, with the same double comparison as the other
        /// scrollbar measures.
        /// </summary>
        public double HorizontalViewScrollbarCornerRadius
        {
            get
            {
                return this._HorizontalViewScrollbarCornerRadius;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarCornerRadius;
                this._HorizontalViewScrollbarCornerRadius = value;

                if (oldValue != this._HorizontalViewScrollbarCornerRadius)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarCornerRadiusPropertyName, oldValue, this.HorizontalViewScrollbarCornerRadius);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarHeight
        /// <summary>
        /// Height applies only to the horizontal bar; its vertical counterpart is
        /// VerticalViewScrollbarWidth. It is stored as given.
        /// </summary>
        public double HorizontalViewScrollbarHeight
        {
            get
            {
                return this._HorizontalViewScrollbarHeight;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarHeight;
                this._HorizontalViewScrollbarHeight = value;

                if (oldValue != this._HorizontalViewScrollbarHeight)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarHeightPropertyName, oldValue, this.HorizontalViewScrollbarHeight);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarInset
        /// <summary>
        /// Inset is a plain double with no range check, notified only on a numeric change.
        /// </summary>
        public double HorizontalViewScrollbarInset
        {
            get
            {
                return this._HorizontalViewScrollbarInset;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarInset;
                this._HorizontalViewScrollbarInset = value;

                if (oldValue != this._HorizontalViewScrollbarInset)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarInsetPropertyName, oldValue, this.HorizontalViewScrollbarInset);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarTrackStartInset
        /// <summary>
        /// The start and end track insets are independent fields. Setting one never reports the
        /// other.
        /// </summary>
        public double HorizontalViewScrollbarTrackStartInset
        {
            get
            {
                return this._HorizontalViewScrollbarTrackStartInset;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarTrackStartInset;
                this._HorizontalViewScrollbarTrackStartInset = value;

                if (oldValue != this._HorizontalViewScrollbarTrackStartInset)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarTrackStartInsetPropertyName, oldValue, this.HorizontalViewScrollbarTrackStartInset);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarTrackEndInset
        /// <summary>
        /// End-side counterpart of the start inset, with its own field and name constant.
        /// </summary>
        public double HorizontalViewScrollbarTrackEndInset
        {
            get
            {
                return this._HorizontalViewScrollbarTrackEndInset;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarTrackEndInset;
                this._HorizontalViewScrollbarTrackEndInset = value;

                if (oldValue != this._HorizontalViewScrollbarTrackEndInset)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarTrackEndInsetPropertyName, oldValue, this.HorizontalViewScrollbarTrackEndInset);
                }
            }
        }
        #endregion

        #region HorizontalViewScrollbarShouldAddAutoTrackInsets
        /// <summary>
        /// Boolean option, with the same store, compare and notify steps. Only a flip from false to
        /// true or the reverse raises a notification.
        /// </summary>
        public bool HorizontalViewScrollbarShouldAddAutoTrackInsets
        {
            get
            {
                return this._HorizontalViewScrollbarShouldAddAutoTrackInsets;
            }
            set
            {
                var oldValue = this._HorizontalViewScrollbarShouldAddAutoTrackInsets;
                this._HorizontalViewScrollbarShouldAddAutoTrackInsets = value;

                if (oldValue != this._HorizontalViewScrollbarShouldAddAutoTrackInsets)
                {
                    OnPropertyUpdated(HorizontalViewScrollbarShouldAddAutoTrackInsetsPropertyName, oldValue, this.HorizontalViewScrollbarShouldAddAutoTrackInsets);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarFill
        /// <summary>
        /// Vertical counterparts follow, one for each horizontal option. Each has its own field and
        /// name constant, so horizontal and vertical settings never affect each other.
        /// </summary>
        public Brush VerticalViewScrollbarFill
        {
            get
            {
                return this._VerticalViewScrollbarFill;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarFill;
                this._VerticalViewScrollbarFill = value;

                if (oldValue != this._VerticalViewScrollbarFill)
                {
                    OnPropertyUpdated(VerticalViewScrollbarFillPropertyName, oldValue, this.VerticalViewScrollbarFill);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarOutline
        public Brush VerticalViewScrollbarOutline
        {
            get
            {
                return this._VerticalViewScrollbarOutline;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarOutline;
                this._VerticalViewScrollbarOutline = value;

                if (oldValue != this._VerticalViewScrollbarOutline)
                {
                    OnPropertyUpdated(VerticalViewScrollbarOutlinePropertyName, oldValue, this.VerticalViewScrollbarOutline);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarStrokeThickness
        /// <summary>
        /// Stored without validation. The double comparison means NaN assigned over NaN still
        /// notifies.
        /// </summary>
        public double VerticalViewScrollbarStrokeThickness
        {
            get
            {
                return this._VerticalViewScrollbarStrokeThickness;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarStrokeThickness;
                this._VerticalViewScrollbarStrokeThickness = value;

                if (oldValue != this._VerticalViewScrollbarStrokeThickness)
                {
                    OnPropertyUpdated(VerticalViewScrollbarStrokeThicknessPropertyName, oldValue, this.VerticalViewScrollbarStrokeThickness);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarMaxOpacity
        /// <summary>
        /// No clamping is applied, matching HorizontalViewScrollbarMaxOpacity.
        /// </summary>
        public double VerticalViewScrollbarMaxOpacity
        {
            get
            {
                return this._VerticalViewScrollbarMaxOpacity;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarMaxOpacity;
                this._VerticalViewScrollbarMaxOpacity = value;

                if (oldValue != this._VerticalViewScrollbarMaxOpacity)
                {
                    OnPropertyUpdated(VerticalViewScrollbarMaxOpacityPropertyName, oldValue, this.VerticalViewScrollbarMaxOpacity);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarCornerRadius
        public double VerticalViewScrollbarCornerRadius
        {
            get
            {
                return this._VerticalViewScrollbarCornerRadius;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarCornerRadius;
                this._VerticalViewScrollbarCornerRadius = value;

                if (oldValue != this._VerticalViewScrollbarCornerRadius)
                {
                    OnPropertyUpdated(VerticalViewScrollbarCornerRadiusPropertyName, oldValue, this.VerticalViewScrollbarCornerRadius);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarWidth
        /// <summary>
        /// Width of the vertical bar, the counterpart of the horizontal bar's height, stored as
        /// given.
        /// </summary>
        public double VerticalViewScrollbarWidth
        {
            get
            {
                return this._VerticalViewScrollbarWidth;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarWidth;
                this._VerticalViewScrollbarWidth = value;

                if (oldValue != this._VerticalViewScrollbarWidth)
                {
                    OnPropertyUpdated(VerticalViewScrollbarWidthPropertyName, oldValue, this.VerticalViewScrollbarWidth);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarInset
        public double VerticalViewScrollbarInset
        {
            get
            {
                return this._VerticalViewScrollbarInset;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarInset;
                this._VerticalViewScrollbarInset = value;

                if (oldValue != this._VerticalViewScrollbarInset)
                {
                    OnPropertyUpdated(VerticalViewScrollbarInsetPropertyName, oldValue, this.VerticalViewScrollbarInset);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarTrackStartInset
        /// <summary>
        /// Independent of the end inset; each side notifies under its own name.
        /// </summary>
        public double VerticalViewScrollbarTrackStartInset
        {
            get
            {
                return this._VerticalViewScrollbarTrackStartInset;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarTrackStartInset;
                this._VerticalViewScrollbarTrackStartInset = value;

                if (oldValue != this._VerticalViewScrollbarTrackStartInset)
                {
                    OnPropertyUpdated(VerticalViewScrollbarTrackStartInsetPropertyName, oldValue, this.VerticalViewScrollbarTrackStartInset);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarTrackEndInset
        public double VerticalViewScrollbarTrackEndInset
        {
            get
            {
                return this._VerticalViewScrollbarTrackEndInset;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarTrackEndInset;
                this._VerticalViewScrollbarTrackEndInset = value;

                if (oldValue != this._VerticalViewScrollbarTrackEndInset)
                {
                    OnPropertyUpdated(VerticalViewScrollbarTrackEndInsetPropertyName, oldValue, this.VerticalViewScrollbarTrackEndInset);
                }
            }
        }
        #endregion

        #region VerticalViewScrollbarShouldAddAutoTrackInsets
        /// <summary>
        /// Vertical counterpart of HorizontalViewScrollbarShouldAddAutoTrackInsets, stored and
        /// notified separately.
        /// </summary>
        public bool VerticalViewScrollbarShouldAddAutoTrackInsets
        {
            get
            {
                return this._VerticalViewScrollbarShouldAddAutoTrackInsets;
            }
            set
            {
                var oldValue = this._VerticalViewScrollbarShouldAddAutoTrackInsets;
                this._VerticalViewScrollbarShouldAddAutoTrackInsets = value;

                if (oldValue != this._VerticalViewScrollbarShouldAddAutoTrackInsets)
                {
                    OnPropertyUpdated(VerticalViewScrollbarShouldAddAutoTrackInsetsPropertyName, oldValue, this.VerticalViewScrollbarShouldAddAutoTrackInsets);
                }
            }
        }
        #endregion

        #region WindowRectMinWidth
        /// <summary>
        /// Minimum width for the window rectangle. No check ties it to WindowRectMinHeight or to
        /// the WindowSize minimums, and any double, including negative values, is stored.
        /// </summary>
        public double WindowRectMinWidth
        {
            get
            {
                return this._WindowRectMinWidth;
            }
            set
            {
                var oldValue = this._WindowRectMinWidth;
                this._WindowRectMinWidth = value;

                if (oldValue != this._WindowRectMinWidth)
                {
                    OnPropertyUpdated(WindowRectMinWidthPropertyName, oldValue, this.WindowRectMinWidth);
                }
            }
        }
        #endregion

        #region WindowRectMinHeight
        /// <summary>
        /// Minimum height stored on its own field. Setting it never changes WindowRectMinWidth.
        /// </summary>
        public double WindowRectMinHeight
        {
            get
            {
                return this._WindowRectMinHeight;
            }
            set
            {
                var oldValue = this._WindowRectMinHeight;
                this._WindowRectMinHeight = value;

                if (oldValue != this._WindowRectMinHeight)
                {
                    OnPropertyUpdated(WindowRectMinHeightPropertyName, oldValue, this.WindowRectMinHeight);
                }
            }
        }
        #endregion

        #region WindowSizeMinWidth
        /// <summary>
        /// Separate from the WindowRect minimums, with its own field and notification name.
        /// </summary>
        public double WindowSizeMinWidth
        {
            get
            {
                return this._WindowSizeMinWidth;
            }
            set
            {
                var oldValue = this._WindowSizeMinWidth;
                this._WindowSizeMinWidth = value;

                if (oldValue != this._WindowSizeMinWidth)
                {
                    OnPropertyUpdated(WindowSizeMinWidthPropertyName, oldValue, this.WindowSizeMinWidth);
                }
            }
        }
        #endregion

        #region WindowSizeMinHeight
        /// <summary>
        /// Height minimum paired by name with WindowSizeMinWidth, but set and reported
        /// independently.
        /// </summary>
        public double WindowSizeMinHeight
        {
            get
            {
                return this._WindowSizeMinHeight;
            }
            set
            {
                var oldValue = this._WindowSizeMinHeight;
                this._WindowSizeMinHeight = value;

                if (oldValue != this._WindowSizeMinHeight)
                {
                    OnPropertyUpdated(WindowSizeMinHeightPropertyName, oldValue, this.WindowSizeMinHeight);
                }
            }
        }
        #endregion

        #region IsUserAnnotationsEnabled
        /// <summary>
        /// The attribute gives false as its default. The setter notifies only when the flag
        /// actually flips.
        /// </summary>
        [System.Runtime.CompilerServices.WidgetDefaultBooleanAttribute(false)]
        public bool IsUserAnnotationsEnabled
        {
            get
            {
                return this._IsUserAnnotationsEnabled;
            }
            set
            {
                var oldValue = this._IsUserAnnotationsEnabled;
                this._IsUserAnnotationsEnabled = value;

                if (oldValue != this._IsUserAnnotationsEnabled)
                {
                    OnPropertyUpdated(IsUserAnnotationsEnabledPropertyName, oldValue, this._IsUserAnnotationsEnabled);
                }
            }
        }
        #endregion

        #region OnPropertyUpdatedOverride 



        /// <summary>
        /// Copies title and subtitle styling and the tooltip style from this chart onto the given
        /// XamDataChart. Values are read once at call time, so later changes to these properties
        /// are not carried over by this method.
        /// </summary>
        protected virtual void InitializeChartOverridePlatform(XamDataChart dataChart)
        {
            // Set unconditionally on every call; no property of this class is consulted for it.
            dataChart.IsDragCrosshairEnabled = true;

            // The six title settings are copied as a group: foreground, size, style, family,
            // weight and stretch.
            dataChart.TitleForeground = this.TitleForeground;
            dataChart.TitleFontSize = this.TitleFontSize;
            dataChart.TitleFontStyle = this.TitleFontStyle;
            dataChart.TitleFontFamily = this.TitleFontFamily;
            dataChart.TitleFontWeight = this.TitleFontWeight;
            dataChart.TitleFontStretch = this.TitleFontStretch;

            // The subtitle group mirrors the title group, one assignment for each font aspect.
            dataChart.SubtitleForeground = this.SubtitleForeground;
            dataChart.SubtitleFontSize = this.SubtitleFontSize;
            dataChart.SubtitleFontStyle = this.SubtitleFontStyle;
            dataChart.SubtitleFontFamily = this.SubtitleFontFamily;
            dataChart.SubtitleFontWeight = this.SubtitleFontWeight;
            dataChart.SubtitleFontStretch = this.SubtitleFontStretch;

            dataChart.ToolTipStyle = this.ToolTipStyle;
        }



        /// <summary>
        /// Prepares one series at position index. It copies the transition settings for the
        /// general, in and out phases, then assigns a tooltip chosen by that index.
        /// </summary>
        protected virtual void InitializeSeriesOverridePlatform(Series series, int index)
        {
            // Durations and easing functions are copied in pairs, so each phase gets its duration
            // and its easing function from this chart together.
            series.TransitionDuration = this.TransitionDuration;
            series.TransitionEasingFunction = this.TransitionEasingFunction;
            series.TransitionInDuration = this.TransitionInDuration;
            series.TransitionInEasingFunction = this.TransitionInEasingFunction;
            series.TransitionOutDuration = this.TransitionOutDuration;
            series.TransitionOutEasingFunction = this.TransitionOutEasingFunction;

            // The tooltip is picked from ToolTips through ArrayUtil.GetModulusObject using the
            // series index, so each series gets the entry chosen for its own position.
            series.ToolTip = ArrayUtil.GetModulusObject(this.ToolTips, index);

            // Called after ToolTip is assigned, so the update runs against the tooltip just set.
            series.UpdateShowDefaultTooltip();
        }



        /// <summary>
        /// Empty virtual hook with no parameters. A derived class may override it to adjust axes.
        /// </summary>
        protected virtual void InitializeAxesOverridePlatform()
        {
        }



        /// <summary>
        /// Empty in this class. It receives the same XamDataChart as
        /// InitializeChartOverridePlatform, leaving room for further setup in derived classes.
        /// </summary>
        protected virtual void InitializeChartOverride(XamDataChart dataChart)
        {
        }



        /// <summary>
        /// No-op hook for axes, separate from InitializeAxesOverridePlatform.
        /// </summary>
        protected virtual void InitializeAxesOverride()
        {
        }



        /// <summary>
        /// Empty per-series hook taking the same series and index as
        /// InitializeSeriesOverridePlatform.
        /// </summary>
        protected virtual void InitializeSeriesOverride(Series series, int index)
        {
        }



        /// <summary>
        /// Receives a property name with its old and new values typed as object, so value types
        /// such as bool or double arrive boxed. The body is empty here.
        /// </summary>
        protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
        }

        #endregion // OnPropertyUpdatedOverride    
    }


    
}
