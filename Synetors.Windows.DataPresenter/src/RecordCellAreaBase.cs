/*
 * Keeps the fixed (non-scrolling) fields of a record's cell area in view by clipping the area and
 * shifting its content. When the DataContext changes, the control finds its containing
 * RecordPresenter and binds that presenter's FixedFieldInfo. It also binds three proxy properties
 * to that info's Offset, ViewportExtent and Extent, so that any change to them re-coerces Clip.
 * Clip and RenderTransform are worked out by coerce callbacks from RenderSize, the fixed-field
 * info, MinCellPanelExtent and RenderOffset. Each setter or handler that changes one of these
 * inputs calls CoerceValue so the computed value is refreshed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Windows.Editors;
using System.Windows.Data;
using Synetors.Windows.DataPresenter.Events;
using System.Windows.Threading;

namespace Synetors.Windows.DataPresenter
{
    /// <summary>
    /// Base class for RowPresenter and CellValuePresenter.
    /// </summary>
    public abstract class RecordCellAreaBase : ContentControl
    {
        #region Member Variables

        /// <summary>
        /// Assigned only when a non-null DataContext arrives. CoerceClip produces no clip while it
        /// is null.
        /// </summary>
        private RecordPresenter _containingRp;
        /// <summary>
        /// Lower bound on the clip extent along the main axis. CoerceClip treats negative values as
        /// zero.
        /// </summary>
        private double _minCellPanelExtent;
        /// <summary>
        /// Added to the fixed-field offset in CoerceClip, and applied negated through
        /// _noScrollableTransform.
        /// </summary>
        private Vector _renderOffset;
        /// <summary>
        /// Null whenever RenderOffset is zero. CoerceRenderTransform returns it only while
        /// FixedFieldInfo has a value.
        /// </summary>
        private TranslateTransform _noScrollableTransform;

        #endregion //Member Variables

        #region DependencyProperties

        /// <summary>
        /// Private mirror of the presenter's FixedFieldInfo. Its change handler creates or clears
        /// the bindings of the three properties below.
        /// </summary>
        private static readonly DependencyProperty FixedFieldInfoProperty;
        /// <summary>
        /// This and the next two properties are filled by one-way bindings to FixedFieldInfo's
        /// Offset, ViewportExtent and Extent. A change to any of them re-coerces Clip.
        /// </summary>
        internal static readonly DependencyProperty FixedFieldOffsetProperty;
        internal static readonly DependencyProperty FixedFieldViewportExtentProperty;
        internal static readonly DependencyProperty FixedFieldExtentProperty;

        #endregion //DependencyProperties

        #region Constructor

        /// <summary>
        /// Sets up the proxy properties first, then the metadata overrides. Clip and
        /// RenderTransform get a null default, so their coerce callbacks supply the computed value
        /// unless a value is set explicitly.
        /// </summary>
        static RecordCellAreaBase()
        {
            // Note: we need this proxy because VCDRCP is internal and can't be part of the public Metadata.
            FixedFieldInfoProperty = VirtualizingDataRecordCellPanel.FixedFieldInfoProperty.AddOwner
            (
                typeof(RecordCellAreaBase),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFixedFieldInfoChanged))
            );

            // Note: this is a proxy for the attached property on VCDRCP.
            FixedFieldOffsetProperty = VirtualizingDataRecordCellPanel.FixedFieldOffsetProperty.AddOwner
            (
                typeof(RecordCellAreaBase),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFixedFieldOffsetsChanged))
            );

            // Note: this is a proxy for the attached property on VCDRCP.
            FixedFieldViewportExtentProperty = VirtualizingDataRecordCellPanel.FixedFieldViewportExtentProperty.AddOwner
            (
                typeof(RecordCellAreaBase),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFixedFieldOffsetsChanged))
            );

            // Note: this is a proxy for the attached property on VCDRCP.
            FixedFieldExtentProperty = VirtualizingDataRecordCellPanel.FixedFieldExtentProperty.AddOwner
            (
                typeof(RecordCellAreaBase),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnFixedFieldOffsetsChanged))
            );

            // Update our clip geometry and render transform when the data context is changed.
            FrameworkElement.DataContextProperty.OverrideMetadata
            (
                typeof(RecordCellAreaBase),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataContextChanged))
            );

            // CoerceClip replaces a null Clip with the computed geometry. A non-null value that is
            // set explicitly is kept as is.
            Control.ClipProperty.OverrideMetadata
            (
                typeof(RecordCellAreaBase),
                new FrameworkPropertyMetadata
                (
                    null,
                    new CoerceValueCallback(CoerceClip)
                )
            );

            // CoerceRenderTransform keeps an explicit non-identity transform and otherwise
            // substitutes the scroll-compensation transform.
            Control.RenderTransformProperty.OverrideMetadata
            (
                typeof(RecordCellAreaBase),
                new FrameworkPropertyMetadata
                (
                    null,
                    new CoerceValueCallback(CoerceRenderTransform)
                )
            );

            // Prevent call to BringIntoView from ScrollIntoView - e.g. due to scrolling via the ScrollBar.
            GridUtilities.SuppressBringIntoView(typeof(RecordCellAreaBase));
        }

        #endregion //Constructor

        #region Base class overrides

        #region OnRenderSizeChanged

        /// <summary>
        /// Called when the render size has changed.
        /// </summary>
        /// <param name="sizeInfo">Provides old and new size information.</param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Nothing is done until a DataContext change has located a containing presenter.
            FieldLayout fldLayout = _containingRp != null ? _containingRp.FieldLayout : null;

            if (fldLayout != null)
            {
                bool isHorizontal = fldLayout.IsHorizontal;

                // The computed clip rectangle is built from RenderSize, so any size change must
                // re-coerce it.
                this.CoerceValue(Control.ClipProperty);

                // Reacts only to the cross-axis size: height in horizontal layouts, width
                // otherwise.
                if ((isHorizontal && sizeInfo.HeightChanged) || (!isHorizontal && sizeInfo.WidthChanged))
                {
                    // Only the element registered as the presenter's CellArea (see
                    // OnDataContextChanged) triggers the presenter's check.
                    if (_containingRp.CellArea == this)
                        _containingRp.VerifyFixedFarTransform();
                }
            }

            base.OnRenderSizeChanged(sizeInfo);
        }

        #endregion //OnRenderSizeChanged

        #endregion //Base class overrides

        #region Properties

        #region Internal Properties

        #region MinCellPanelExtent

        internal double MinCellPanelExtent
        {
            get
            {
                return _minCellPanelExtent;
            }
            set
            {
                // AreClose ignores tiny floating-point differences, which avoids needless
                // re-coercion.
                if (value != _minCellPanelExtent
                    && !GridUtilities.AreClose(value, _minCellPanelExtent))
                {
                    _minCellPanelExtent = value;

                    // CoerceClip reads this value only when FixedFieldInfo is set, so re-coercing
                    // is skipped otherwise.
                    if (this.GetValue(FixedFieldInfoProperty) != null)
                        this.CoerceValue(Control.ClipProperty);
                }
            }
        }

        #endregion //MinCellPanelExtent

        #region RenderOffset

        internal Vector RenderOffset
        {
            get
            {
                return _renderOffset;
            }
            set
            {
                if (value != _renderOffset)
                {
                    _renderOffset = value;

                    // Kept so that RenderTransform is re-coerced only when the transform instance
                    // is created or dropped. For example, (0,0)->(10,0) creates
                    // TranslateTransform(-10,0) and coerces. (10,0)->(20,0) just sets X to -20 on
                    // the same instance. (20,0)->(0,0) nulls it and coerces again.
                    Transform oldTransform = _noScrollableTransform;

                    // Create a new transform to offset the content of this cell area to compensate
                    // for offsets while scalling out or clipping scrolled fixed cells
                    if (0 == value.X && 0 == value.Y)
                    {
                        _noScrollableTransform = null;
                    }
                    else
                    {
                        if (null == _noScrollableTransform)
                            _noScrollableTransform = new TranslateTransform(-value.X, -value.Y);
                        else
                        {
                            _noScrollableTransform.X = -value.X;
                            _noScrollableTransform.Y = -value.Y;
                        }
                    }

                    // If we created a new transform, coerce to it.
                    if (oldTransform != _noScrollableTransform)
                        this.CoerceValue(Control.RenderTransformProperty);

                    // Clip is always re-coerced, because RenderOffset shifts the clip rectangle.
                    this.CoerceValue(Control.ClipProperty);

                    // Same CellArea check as in OnRenderSizeChanged.
                    if (null != _containingRp && this == _containingRp.CellArea)
                        _containingRp.VerifyFixedFarTransform();
                }
            }
        }

        #endregion //RenderOffset

        #endregion //Internal Properties

        #endregion //Properties

        #region Event Handlers

        #region OnFixedFieldInfoChanged

        private static void OnFixedFieldInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RecordCellAreaBase recordCellArea = (RecordCellAreaBase)d;
            FixedFieldInfo info = (FixedFieldInfo)e.NewValue;

            // Bind these local properties to the FixedFieldInfo values.
            if (null != info)
            {
                // Binding one-way to the info means later changes to its Offset or extents raise
                // OnFixedFieldOffsetsChanged without rebinding.
                recordCellArea.SetBinding(RecordCellAreaBase.FixedFieldOffsetProperty,
                    Utilities.CreateBindingObject(FixedFieldInfo.OffsetProperty, BindingMode.OneWay, info));
                recordCellArea.SetBinding(RecordCellAreaBase.FixedFieldViewportExtentProperty,
                    Utilities.CreateBindingObject(FixedFieldInfo.ViewportExtentProperty, BindingMode.OneWay, info));
                recordCellArea.SetBinding(RecordCellAreaBase.FixedFieldExtentProperty,
                    Utilities.CreateBindingObject(FixedFieldInfo.ExtentProperty, BindingMode.OneWay, info));
            }
            else
            {
                // With no info, the proxies revert to their defaults and CoerceClip stops using
                // them.
                BindingOperations.ClearBinding(recordCellArea, RecordCellAreaBase.FixedFieldOffsetProperty);
                BindingOperations.ClearBinding(recordCellArea, RecordCellAreaBase.FixedFieldViewportExtentProperty);
                BindingOperations.ClearBinding(recordCellArea, RecordCellAreaBase.FixedFieldExtentProperty);
            }

            // Both coerce callbacks depend on whether FixedFieldInfo is null, so both are
            // refreshed after the bindings change.
            recordCellArea.CoerceValue(Control.ClipProperty);
            recordCellArea.CoerceValue(Control.RenderTransformProperty);
        }

        #endregion //OnFixedFieldInfoChanged

        #region OnFixedFieldOffsetsChanged

        private static void OnFixedFieldOffsetsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(Control.ClipProperty);
        }

        #endregion //OnFixedFieldOffsetsChanged

        #region OnDataContextChanged

        private static void OnDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RecordCellAreaBase rca = d as RecordCellAreaBase;
            if (e.NewValue != null)
            {
                // Check to see if the new data context implies a containing RecordPresenter.
                Record record = e.NewValue as Record;
                RecordPresenter containingRp = null;

                if (record != null)
                {
                    // Prefers the presenter registered for the record. When there is none, the
                    // visual tree is searched instead.
                    containingRp = RecordPresenter.FromRecord(record);
                }

                if (containingRp == null)
                {
                    // If not, search up the tree looking for a RecordPresenter.
                    containingRp = Utilities.GetAncestorFromType(rca, typeof(RecordPresenter), true) as RecordPresenter;
                }

                rca._containingRp = containingRp;

                Binding b;

                if (containingRp != null)
                {
                    // Registering as CellArea lets the presenter verify its fixed far transform
                    // when this element's size or RenderOffset changes.
                    containingRp.CellArea = rca;

                    b = Utilities.CreateBindingObject(RecordPresenter.FixedFieldInfoProperty, BindingMode.OneWay, containingRp);
                }
                else
                {
                    // If no presenter is found yet, a FindAncestor binding resolves the
                    // FixedFieldInfo later, once the element is placed under a RecordPresenter.
                    RelativeSource rs = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RecordPresenter), 1);
                    b = Utilities.CreateBindingObject(RecordPresenter.FixedFieldInfoProperty, BindingMode.OneWay, rs);
                }

                // Bind the local FixedFieldInfo property to the RecordPresenter's FixedFieldInfo property
                // so it updates if the RecordPresenter's value changes.
                //
                rca.SetBinding(FixedFieldInfoProperty, b);

                // CoerceClip needs _containingRp, so coercing is pointless without it.
                if (containingRp != null)
                    rca.CoerceValue(Control.ClipProperty);
            }
            else
            {
                // Clearing raises OnFixedFieldInfoChanged with null, which removes the proxy
                // bindings and re-coerces Clip and RenderTransform.
                rca.ClearValue(FixedFieldInfoProperty);
            }
        }

        #endregion //OnDataContextChanged

        #endregion //Event Handlers

        #region Methods

        #region CoerceClip

        private static object CoerceClip(DependencyObject d, object newValue)
        {
            // An explicitly set clip takes priority over the computed one.
            if (null != newValue)
                return newValue;

            RecordCellAreaBase rca = (RecordCellAreaBase)d;
            Size renderDims = rca.RenderSize;
            RecordPresenter rp = rca._containingRp;

            // Requires a positive render size and a presenter. Scaled reports (checked below) are
            // also left unclipped.
            if (renderDims.Width > 0 && renderDims.Height > 0 && null != rp)
            {
                FixedFieldInfo fieldInfo = (FixedFieldInfo)d.GetValue(FixedFieldInfoProperty);
                FieldLayout fl = rp.FieldLayout;

                if (null != fieldInfo && null != fl && !fl.IsInScaledReport)
                {
                    bool isHorzLayout = fl.IsHorizontal;

                    Rect clipRect = new Rect(renderDims);

                    // Main axis: height in horizontal layouts, width otherwise.
                    double mainCellAreaExtent = isHorzLayout ? renderDims.Height : renderDims.Width;

                    // In case the DataContext is a Record and clipping is enabled then
                    // base the clipping on the layout of the record otherwise use this
                    // layout.
                    object dataContext = rca.DataContext;

                    // Calculate the fixed extent using the helper function since
                    // the logic is somewhat involved
                    //
                    double fixedExtent = VirtualizingDataRecordCellPanel.CalculateFixedRecordAreaEdge(
                                                            isHorzLayout
                                                            , mainCellAreaExtent
                                                            , rp
                                                            , dataContext as Record
                                                            , rca
                                                            , dataContext is FieldLayout);

                    // The fixed edge is capped at the fixed-field extent reported by the info.
                    fixedExtent = System.Math.Min(fieldInfo.Extent, fixedExtent);

                    double rangeExtent = fieldInfo.ViewportExtent;
                    double offset = fieldInfo.Offset;

                    // Zero or negative: the amount by which the fixed extent overruns the viewport
                    // plus offset. For example, fixed 300, viewport 200 and offset 50 give -50, so
                    // the clip shrinks by 50. Fixed 200 with the same values gives 0.
                    double clipExtensionNeeded = -Math.Max(fixedExtent - rangeExtent - offset, 0);

                    double asbolutMinCellPanelExtent = Math.Max(rca._minCellPanelExtent, 0);

                    // Trace: height 400, Offset 50, RenderOffset.Y 10, clipExtensionNeeded -50
                    // gives Y 60 and Height max(min, 400-60-50) = 290.
                    if (isHorzLayout)
                    {
                        offset += rca._renderOffset.Y;

                        clipRect.Y += offset;

                        clipRect.Height = Math.Max(asbolutMinCellPanelExtent, clipRect.Height - offset + clipExtensionNeeded);

                        // The cross axis is widened by one unit on each side, so clipping applies
                        // only along the main axis.
                        clipRect.X -= 1;
                        clipRect.Width += 2;
                    }
                    else
                    {
                        offset += rca._renderOffset.X;

                        clipRect.X += offset;

                        // Same arithmetic as the horizontal branch, applied to X and Width.
                        clipRect.Width = Math.Max(asbolutMinCellPanelExtent, clipRect.Width - offset + clipExtensionNeeded);

                        clipRect.Y -= 1;
                        clipRect.Height += 2;
                    }

                    // An empty clip area draws nothing.
                    if (clipRect.Width == 0 || clipRect.Height == 0)
                        return Geometry.Empty;

                    // Freezing the geometry makes it unmodifiable and lets WPF share it without
                    // change tracking.
                    Geometry clip = new RectangleGeometry(clipRect);
                    clip.Freeze();

                    return clip;
                }
            }

            // Without the needed inputs, null passes through and no clip is applied.
            return newValue;
        }

        #endregion //CoerceClip

        #region CoerceRenderTransform

        private static object CoerceRenderTransform(DependencyObject d, object newValue)
        {
            Transform t = newValue as Transform;

            // Identity counts as unset, so the scroll-compensation transform may replace it.
            if (null != t && t != Transform.Identity)
                return newValue;

            RecordCellAreaBase rca = (RecordCellAreaBase)d;

            // The offset transform is applied only while fixed fields are active, that is, while
            // FixedFieldInfo has a value.
            if (null != rca._noScrollableTransform && null != rca.GetValue(FixedFieldInfoProperty))
                return rca._noScrollableTransform;

            return newValue;
        }

        #endregion //CoerceRenderTransform

        #endregion //Methods
    }
}
