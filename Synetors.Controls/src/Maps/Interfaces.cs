namespace Synetors.Controls.Maps
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;

    /// <summary>
    /// An event handler raised when the download of a multi scale image is being cancelled.
    /// </summary>
    [TSWidget]
    public delegate void CancellingMultiScaleImageEventHandler(object sender, CancellingMultiScaleImageEventArgs args);

    /// <summary>
    /// An event handler raised when a multi scale image is being downloaded.
    /// </summary>
    [TSWidget]
    public delegate void DownloadingMultiScaleImageEventHandler(object sender, DownloadingMultiScaleImageEventArgs args);

    /// <summary>
    /// An event handler used to resolve the uri of a tile image.
    /// </summary>
    [TSWidget]
    public delegate void GetTileImageUriEventHandler(object sender, GetTileImageUriArgs e);

    /// <summary>
    /// Defers map render refreshes for registered sources.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IMapRenderDeferralHandler
    {
        /// <summary>
        /// Registers a refresh callback for the source; it runs when deferred refreshes are
        /// flushed.
        /// </summary>
        void Register(DependencyObject source, Action<bool> refresh);
        /// <summary>
        /// Stops deferred refreshes for the source; call it when the source goes away so its
        /// callback is not kept.
        /// </summary>
        void UnRegister(DependencyObject source);
        /// <summary>
        /// Runs the pending refreshes of the registered sources.
        /// </summary>
        void DeferredRefresh();
    }

    /// <summary>
    /// An event handler deciding whether an image stream is valid.
    /// </summary>
    public delegate bool ImageStreamValidEventHandler(object sender, ImageStreamValidEventArgs args);

    /// <summary>
    /// The shape drawn at the end of a line.
    /// </summary>
    public enum LineCap
    {
        /// <summary>
        /// End-of-line cap shapes; None draws nothing at the line end.
        /// </summary>
        None,
        Ellipse,
        Arrow,
        SolidArrow,
        Diamond,
        Tee,
        Square,
        Cross,
    }

    /// <summary>
    /// An event handler used to filter shape records.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [HybridJavaWidget]
    public delegate void ShapeRecordFilterEventHandler(object sender, ShapeFilterRecordEventArgs e);

    /// <summary>
    /// The type of a shape in a shape file.
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// Numeric values are the shape type codes stored in the shapefile header and records, so
        /// they must not be renumbered.
        /// </summary>
        None = 0,
        Point = 1,
        PolyLine = 3,
        Polygon = 5,
        PolyPoint = 8,
        PointZ = 11,
        PolyLineZ = 13,
        PolygonZ = 15,
        PolyPointZ = 18,
        PointM = 21,
        PolyLineM = 23,
        PolygonM = 25,
        PolyPointM = 28,
        PolyPatch = 31,
    }

    /// <summary>
    /// The data type of an XBase field.
    /// </summary>
    public enum XBaseDataType
    {
        /// <summary>
        /// Field types of the XBase attribute table; the values come from member order.
        /// </summary>
        Character,
        Number,
        Logical,
        Date,
        Memo,
        FloatingPoint,
        Binary,
        General,
        Picture,
        Currency,
        DateTime,
        Integer,
        VariField,
        Variant,
        Timestamp,
        Double,
        AutoIncrement,
    }
}
