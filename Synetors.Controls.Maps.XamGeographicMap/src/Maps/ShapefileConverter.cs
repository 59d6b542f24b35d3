/*
 * Loads a shapefile and its dBase attribute table from two URIs and exposes the parsed shapes as
 * an observable list. Setting both ShapefileSource and DatabaseSource on ShapefileConverter starts
 * an import that fetches both streams, copies a non-seekable shape stream into memory and hands
 * the readers to ShapeFileUtil. ShapeFileUtil.ReadHeader must run first: it moves both readers
 * past their headers and records the dBase field layout. After that, each ReadShape call consumes
 * one shape record and the matching attribute row together. Each result becomes a ShapefileRecord
 * with point lists and a ShapefileRecordFields of named values, and the converter replaces its
 * records and WorldRect with these before raising ImportCompleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Acts as a list of parsed records. Every read and write goes to the private observable
    /// collection, and that collection's change events are re-raised from this object.
    /// </summary>
    [WidgetModule("GeographicMap")]
    [DontObfuscate]
    public class ShapefileConverter : DependencyObjectNotifier, IList<ShapefileRecord>, INotifyCollectionChanged
    {
        private const string WorldRectPropertyName = "WorldRect";
        /// <summary>
        /// Bounds from the shapefile header of the most recent import. Until an import parses a
        /// header, this is the default zero-sized rectangle at the origin.
        /// </summary>
        private Rect _worldRect;
        private const string ShapefileSourcePropertyName = "ShapefileSource";
        /// <summary>
        /// Both source properties use PropertyUpdated as their change callback, so a change to
        /// either one can start an import.
        /// </summary>
        public static readonly DependencyProperty ShapefileSourceProperty = DependencyProperty.Register(ShapefileSourcePropertyName, typeof(Uri), typeof(ShapefileConverter), new PropertyMetadata(null, (sender, e) => ((ShapefileConverter)sender).PropertyUpdated(ShapefileSourcePropertyName, e.OldValue, e.NewValue)));
        private const string DatabaseSourcePropertyName = "DatabaseSource";
        public static readonly DependencyProperty DatabaseSourceProperty = DependencyProperty.Register(DatabaseSourcePropertyName, typeof(Uri), typeof(ShapefileConverter), new PropertyMetadata(null, (sender, e) => ((ShapefileConverter)sender).PropertyUpdated(DatabaseSourcePropertyName, e.OldValue, e.NewValue)));
        /// <summary>
        /// Backing delegate for ImportCompleted. Each finished import raises it at most once,
        /// either on the early exit for a missing shape stream or after parsing.
        /// </summary>
        private AsyncCompletedEventHandler _ImportCompleted;

        #region Constructors

        public ShapefileConverter()
        {
            Records = new ObservableCollection<ShapefileRecord>();
            // The sender is swapped for this object, so listeners on the converter also see the
            // Clear and Add calls an import makes on the inner collection.
            Records.CollectionChanged += (sender, e) =>
            {
                if (CollectionChanged != null)
                {
                    CollectionChanged(this, e);
                }
            };
        }

        #endregion Constructors

        #region Public properties

        [DontObfuscate]
        public Rect WorldRect
        {
            get { return _worldRect; }
            private set
            {
                // Rect equality compares coordinates, so importing the same bounds again stores
                // nothing and raises no change.
                if (_worldRect != value)
                {
                    Rect oldWorldRect = _worldRect;
                    _worldRect = value;
                    PropertyUpdated(WorldRectPropertyName, oldWorldRect, _worldRect);
                }
            }
        }

        [DontObfuscate]
        public Uri ShapefileSource
        {
            get { return GetValue(ShapefileSourceProperty) as Uri; }
            set { SetValue(ShapefileSourceProperty, value); }
        }

        [DontObfuscate]
        public Uri DatabaseSource
        {
            get { return GetValue(DatabaseSourceProperty) as Uri; }
            set { SetValue(DatabaseSourceProperty, value); }
        }

        #endregion Public properties

        #region Private methods

        /// <summary>
        /// Also receives WorldRect changes. Names other than the two sources bypass the switch and
        /// only reach OnPropertyChanged.
        /// </summary>
        private void PropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            switch (propertyName)
            {
                case ShapefileSourcePropertyName:
                case DatabaseSourcePropertyName:
                    // Import starts only once both sources are set. A later change to either one
                    // starts another import, which replaces the existing Records.
                    if (ShapefileSource != null && DatabaseSource != null)
                    {
                        ImportAsync();
                    }
                    break;
            }

            OnPropertyChanged(propertyName);
        }

        public event AsyncCompletedEventHandler ImportCompleted
        {
            add { _ImportCompleted += value; }
            remove { _ImportCompleted -= value; }
        }

        private void OnImportCompleted(AsyncCompletedEventArgs e)
        {
            if (_ImportCompleted != null)
            {
                _ImportCompleted(this, e);
            }
        }

        /// <summary>
        /// Subscribes to the completion event before starting the request, so the handler is
        /// attached even if the readers arrive at once. Results reach callers only through
        /// ImportCompleted and the list's change events.
        /// </summary>
        private void ImportAsync()
        {
            MultiUriProcessor p = new MultiUriProcessor(ShapefileSource, DatabaseSource);
            p.GetBinaryReadersCompleted += (sender, e) =>
            {
                System.IO.BinaryReader shpReader = null, dbfReader = null;
                // Keys are compared with the source properties as they stand when the readers
                // arrive, not as they were when the import began. A missing dBase reader leaves
                // dbfReader null, and parsing then proceeds without attribute fields.
                foreach (Uri uri in e.Result.Keys)
                {
                    if (uri == ShapefileSource)
                    {
                        shpReader = e.Result[uri];
                    }
                    if (uri == DatabaseSource)
                    {
                        dbfReader = e.Result[uri];
                    }
                }
                // A shapefile that failed to load is reported through ImportCompleted.
                if (shpReader == null)
                {
                    // Without a shape stream nothing can be parsed, so the attribute reader is
                    // closed here rather than left open.
                    if (dbfReader != null)
                    {
                        dbfReader.Close();
                    }
                    OnImportCompleted(new AsyncCompletedEventArgs(e.Error, false, null));
                    return;
                }
                using (shpReader)
                {
                    // ValidatePartCounts and ParseShapes both read BaseStream.Length, which a
                    // non-seekable stream does not support. Such a stream is therefore copied into
                    // a MemoryStream first.
                    if (!shpReader.BaseStream.CanSeek)
                    {
                        MemoryStream ms = new MemoryStream();
                        byte[] buffer = new byte[512];
                        // Starting at 1 makes the loop run at least once. It stops when Read
                        // returns 0 at end of stream, and the final zero-length Write adds
                        // nothing.
                        int read = 1;
                        while (read > 0)
                        {
                            read = shpReader.Read(buffer, 0, buffer.Length);
                            ms.Write(buffer, 0, read);
                        }
                        // Rewinds so parsing begins at the shapefile header, not at the end of the
                        // copied data.
                        ms.Seek(0, SeekOrigin.Begin);
                        // The using block keeps the reader it was given, so the original reader is
                        // disposed on exit while parsing uses the in-memory copy.
                        shpReader = new System.IO.BinaryReader(ms);
                    }
                    ParseShapes(shpReader, dbfReader);
                    if (!shpReader.BaseStream.CanSeek)
                    {
                        shpReader.Close();
                    }
                }
                if (dbfReader != null)
                {
                    dbfReader.Close();
                    dbfReader.Dispose();
                }
                // Completion is raised only after both readers are closed, with the error of a
                // failed load. Parse exceptions propagate instead of reaching this event.
                OnImportCompleted(new AsyncCompletedEventArgs(e.Error, false, null));
            };
            p.GetBinaryReadersAsync();
        }

        /// <summary>
        /// The header is read before anything is changed, so a header that ReadHeader rejects
        /// leaves the previous records and bounds untouched. A failure in a later record leaves
        /// behind the records added before it. Every Clear and Add raises CollectionChanged through
        /// the forwarding set up in the constructor.
        /// </summary>
        private void ParseShapes(BinaryReader shpReader, BinaryReader dbfReader)
        {
            var shpHeader = ShapeFileUtil.ReadHeader(shpReader, dbfReader);

            WorldRect = shpHeader.Bounds;
            Records.Clear();

            // Each ReadShape call consumes exactly one record, so the loop ends only at end of
            // stream. The record count in the dBase header plays no part.
            while (shpReader.BaseStream.Position < shpReader.BaseStream.Length)
            {
                var record = ShapeFileUtil.ReadShape(shpHeader, shpReader, dbfReader);
                Records.Add(record);
            }
        }
        #endregion Private methods
        #region IList<ShapeRecord> Members
        /// <summary>
        /// Assigned once in the constructor. The CollectionChanged forwarding is attached to that
        /// instance.
        /// </summary>
        ObservableCollection<ShapefileRecord> _records;

        [DontObfuscate]
        private ObservableCollection<ShapefileRecord> Records
        {
            get
            {
                return _records;
            }
            set
            {
                _records = value;
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// The IList members work directly on _records. Edits made by callers therefore raise
        /// CollectionChanged through the same forwarding as an import.
        /// </summary>
        public int IndexOf(ShapefileRecord item) { return _records.IndexOf(item); }
        public void Insert(int index, ShapefileRecord item) { _records.Insert(index, item); }
        public void RemoveAt(int index) { _records.RemoveAt(index); }
        public ShapefileRecord this[int index]
        {
            get { return _records[index]; }
            set { _records[index] = value; }
        }

        public void Add(ShapefileRecord item) { _records.Add(item); }
        public void Clear() { _records.Clear(); }
        public bool Contains(ShapefileRecord item) { return _records.Contains(item); }
        public void CopyTo(ShapefileRecord[] array, int arrayIndex) { _records.CopyTo(array, arrayIndex); }
        public int Count { get { return _records.Count; } }
        /// <summary>
        /// Collection&lt;T&gt; implements IsReadOnly explicitly, so it is reached through the
        /// non-generic IList view.
        /// </summary>
        public bool IsReadOnly { get { return ((System.Collections.IList)_records).IsReadOnly; } }
        public bool Remove(ShapefileRecord item) { return _records.Remove(item); }

        public System.Collections.Generic.IEnumerator<ShapefileRecord> GetEnumerator() { return _records.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return _records.GetEnumerator(); }

        #endregion IList<ShapeRecord> Members
    }

    /// <summary>
    /// One shape. Points holds each part as its own point list. Fields holds the attribute row and
    /// stays null when no dBase stream was loaded.
    /// </summary>
    [WidgetModule("GeographicMap")]
    [DontObfuscate]
    public class ShapefileRecord : DependencyObject, global::System.ComponentModel.INotifyPropertyChanged
    {
        private ShapefileRecordFields _Fields;

        public ShapefileRecordFields Fields
        {
            get { return _Fields; }
            set
            {
                // The old collection is detached before the swap, so a replaced Fields object no
                // longer raises notifications on this record.
                if (!Object.ReferenceEquals(_Fields, value))
                {
                    if (Fields != null)
                    {
                        Fields.CollectionChanged -= Fields_CollectionChanged;
                    }
                    _Fields = value;
                    OnPropertyChanged("Fields");
                    if (Fields != null)
                    {
                        Fields.CollectionChanged += Fields_CollectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Any add, remove, replace or clear inside Fields is reported as a change to the whole
        /// Fields property, so bindings read it again.
        /// </summary>
        private void Fields_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Fields");
        }

        private List<List<System.Windows.Point>> _Points;

        public List<List<System.Windows.Point>> Points
        {
            get { return _Points; }
            set
            {
                // This compares references. A different list with equal contents still notifies,
                // while changing the current list in place does not.
                if (Points != value)
                {
                    _Points = value;
                    OnPropertyChanged("Points");
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// An ordered row of named values kept in two parallel lists: position i in KeysInternal names
    /// position i in Values. Insert and remove change both lists at the same index, and every event
    /// carries values, never keys.
    /// </summary>
    public class ShapefileRecordFields : global::System.Collections.Specialized.INotifyCollectionChanged, global::System.Collections.Generic.IEnumerable<object>
    {
        private List<object> Values { get; set; }
        private List<string> KeysInternal { get; set; }
        /// <summary>
        /// Yields keys in the same order in which the enumerator yields values, so the two can be
        /// paired by position.
        /// </summary>
        public IEnumerable<string> Keys { get { return KeysInternal; } }

        public ShapefileRecordFields()
        {
            Values = new List<object>();
            KeysInternal = new List<string>();
        }

        public object this[string key]
        {
            get
            {
                // IndexOf finds the first matching key, so with duplicate names only the first
                // entry can be reached by name. A missing key gives -1, and the list indexer then
                // throws ArgumentOutOfRangeException.
                int index = KeysInternal.IndexOf(key);
                return Values[index];
            }
            set
            {
                int index = KeysInternal.IndexOf(key);
                // On object operands != compares references. Storing a newly boxed but equal
                // number therefore still raises Replace, while storing the same reference does
                // not.
                if (Values[index] != value)
                {
                    object oldItem = Values[index];
                    Values[index] = value;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldItem, index));
                }
            }
        }

        public object this[int index]
        {
            get
            {
                return Values[index];
            }
            set
            {
                if (Values[index] != value)
                {
                    object oldItem = Values[index];
                    Values[index] = value;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldItem, index));
                }
            }
        }

        public void Add(string key, object value)
        {
            // Appends at the end, so the new pair gets index Count and the Add event reports that
            // index.
            Insert(Values.Count, key, value);
        }

        public void Insert(int index, string key, object value)
        {
            // Keys and values are inserted at the same index to keep the two lists aligned.
            KeysInternal.Insert(index, key);
            Values.Insert(index, value);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value, index));
        }

        public bool Remove(object item)
        {
            // Matches by value using Equals. The first entry with an equal value is removed
            // together with its key, whatever its name.
            int index = Values.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            // The value is captured before removal so the Remove event can carry it.
            object oldItem = Values[index];
            Values.RemoveAt(index);
            KeysInternal.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldItem, index));
        }

        public int IndexOf(object item)
        {
            return Values.IndexOf(item);
        }

        public void Clear()
        {
            KeysInternal.Clear();
            Values.Clear();
            // Reset carries no items, so listeners must read the whole row again.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(object item)
        {
            return Values.Contains(item);
        }

        public int Count { get { return Values.Count; } }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }

        public event global::System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        #region IEnumerable<object> Members

        /// <summary>
        /// Yields values only. Pair them with Keys by position.
        /// </summary>
        public IEnumerator<object> GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        #endregion IEnumerable<object> Members

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable Members
    }

    /// <summary>
    /// Apart from the type map built once in the static constructor, it keeps no state. Each call
    /// expects the readers to be positioned where the previous call left them.
    /// </summary>
    internal static class ShapeFileUtil
    {
        #region Public methods
        /// <summary>
        /// Maps the one-character dBase type code to XBaseDataType. A code missing from the map
        /// makes ReadHeader throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<char, XBaseDataType> dbfBaseDataTypes;

        /// <summary>
        /// Consumes the 100-byte shapefile header and, when a dBase reader is given, the dBase
        /// header and field descriptors. ReadShape goes by each record's own type, not by
        /// ShapeType.
        /// </summary>
        public static Header ReadHeader(BinaryReader shpReader, BinaryReader dbfReader)
        {
            var retVal = new Header();

            // The file code is stored big-endian while BinaryReader reads little-endian, hence
            // swap. A valid shapefile starts with 9994.
            int i = swap(shpReader.ReadInt32());
            if (i != 9994)
            {
                throw new Exception("Corrupt Shp file - incorrect file code");
            }
            // Five reserved integers come next, followed by the big-endian file length and the
            // version.
            shpReader.ReadInt32();
            shpReader.ReadInt32();
            shpReader.ReadInt32();
            shpReader.ReadInt32();
            shpReader.ReadInt32();
            int j = swap(shpReader.ReadInt32());
            shpReader.ReadInt32();
            // The shape type and the bounds that follow are little-endian, so they are read
            // directly.
            retVal.ShapeType = (ShapeType)shpReader.ReadInt32();

            Point min = new Point(), max = new Point();
            min.X = shpReader.ReadDouble();
            min.Y = shpReader.ReadDouble();
            max.X = shpReader.ReadDouble();
            max.Y = shpReader.ReadDouble();
            // These are now unused
            // (However, you must still read them from the file, because they *are* part of the file, and to skip them and move on would corrupt the remainder of the file.)
            shpReader.ReadDouble();
            shpReader.ReadDouble();
            shpReader.ReadDouble();
            shpReader.ReadDouble();
            // Rect takes an origin plus a size. Min (-10, 20) and max (30, 50) give X -10, Y 20,
            // width 40 and height 30. Rect rejects a negative size, so a header whose max is below
            // its min throws here.
            retVal.Bounds = new Rect(min.X, min.Y, max.X - min.X, max.Y - min.Y);

            if (dbfReader != null)
            {
                int version = dbfReader.ReadByte();
                if (version != (int)XBaseControlChars.Version3WithoutMemo)
                {
                    throw new Exception("Corrupt Dbf file - wrong version number");
                }
                // Skipped here: three date bytes, the 32-bit record count and a 16-bit header
                // size.
                dbfReader.ReadByte();
                dbfReader.ReadByte();
                dbfReader.ReadByte();
                dbfReader.ReadUInt32();
                dbfReader.ReadUInt16();
                // This value bounds the descriptor loop as a record size. Each row holds one flag
                // byte plus every field's width, so descriptors are read until the widths add up
                // to this value minus one. With widths 10, 4 and 8 the value is 23 and three
                // descriptors are read.
                var headerLength = dbfReader.ReadUInt16();
                // The remaining 20 bytes complete the 32-byte header and are skipped.
                dbfReader.ReadBytes(2);
                dbfReader.ReadBytes(1);
                dbfReader.ReadBytes(1);
                dbfReader.ReadBytes(4);
                dbfReader.ReadBytes(8);
                dbfReader.ReadBytes(1);
                dbfReader.ReadBytes(1);
                dbfReader.ReadBytes(2);

                for (int totalFieldLength = 0; totalFieldLength < headerLength - 1; )
                {
                    var f = new XBaseField();
                    // Each descriptor is 32 bytes: an 11-byte name padded with zero bytes, a
                    // one-byte type code, four skipped bytes, the field width and 15 more skipped
                    // bytes. Only the first ten name bytes are decoded, and the padding is
                    // removed.
                    f.Name = System.Text.Encoding.UTF8.GetString(dbfReader.ReadBytes(11), 0, 10).Replace("\0", "");
                    char c = System.Text.Encoding.UTF8.GetString(dbfReader.ReadBytes(1), 0, 1)[0];
                    // The lookup is case-sensitive, so only the upper-case codes in
                    // dbfBaseDataTypes are accepted.
                    f.Type = dbfBaseDataTypes[c];
                    dbfReader.ReadBytes(4);
                    f.Length = dbfReader.ReadByte();
                    dbfReader.ReadBytes(15);

                    retVal.dbfBaseFields.Add(f);
                    totalFieldLength += f.Length;
                }
                // The descriptor array must end with byte 0x0D, which is consumed here.
                if (dbfReader.ReadByte() != (int)XBaseControlChars.EndOfRecord)
                {
                    throw new Exception("Corrup Dbf file - Missing field descriptor array terminator");
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads one shape record and, when a dBase reader is given, exactly one attribute row, so
        /// records and rows pair by position. Only Point, PolyLine, Polygon, PolyLineZ and PolygonZ
        /// are parsed. Null shapes and every other type throw.
        /// </summary>
        public static ShapefileRecord ReadShape(Header shapeHeader, BinaryReader shpReader, BinaryReader dbfReader)
        {
            ShapefileRecord retVal = null;
            // The record number and content length are big-endian and the shape type
            // little-endian. Only the type steers parsing.
            int a = swap(shpReader.ReadInt32());
            int b = swap(shpReader.ReadInt32());
            ShapeType f = (ShapeType)shpReader.ReadInt32();

            switch (f)
            {
                case ShapeType.Point:
                    retVal = ReadSymbol(shpReader);
                    break;
                case ShapeType.PolyLine:
                    retVal = ReadPath(shpReader);
                    break;
                case ShapeType.Polygon:
                    retVal = ReadSurface(shpReader);
                    break;
                case ShapeType.PolyLineZ:
                    retVal = ReadPathZ(shpReader);
                    break;
                case ShapeType.PolygonZ:
                    retVal = ReadSurfaceZ(shpReader);
                    break;
            }
            if (retVal == null)
            {
                throw new Exception("Corrupt Shp file - failed to read " + f.ToString());
            }

            if (dbfReader != null)
            {
                // Skips the row's leading flag byte so the field values start at the next byte.
                dbfReader.ReadBytes(1);
                retVal.Fields = new ShapefileRecordFields();

                foreach (XBaseField field in shapeHeader.dbfBaseFields)
                {
                    // Each value is a fixed-width slice of the row. Every type except Integer is
                    // decoded as UTF-8 text.
                    byte[] bytes = dbfReader.ReadBytes(field.Length);


                    string str = System.Text.Encoding.UTF8.GetString(bytes, 0, field.Length);

                    // Date, float, number and logical fields that fail to parse are left out
                    // entirely. A record can then have fewer keys than the header declares. Memo and
                    // the other types throw.
                    switch (field.Type)
                    {
                        case XBaseDataType.Character:
                            retVal.Fields.Add(field.Name, str.Trim());
                            break;
                        case XBaseDataType.Date:
                            DateTime dt;
                            // The digits run year, month, day. A blank or malformed date fails
                            // here and is left out.
                            if (DateTime.TryParseExact(str.Trim(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                            {
                                retVal.Fields.Add(field.Name, dt);
                            }
                            break;
                        case XBaseDataType.FloatingPoint:
                            float flt;
                            // NumberStyles.Float accepts the leading spaces of right-aligned
                            // numeric fields, so no trim is needed. The invariant culture makes
                            // '.' the decimal separator.
                            if (float.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out flt))
                            {
                                retVal.Fields.Add(field.Name, flt);
                            }
                            break;
                        case XBaseDataType.Number:
                            double dbl;
                            if (double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dbl))
                            {
                                retVal.Fields.Add(field.Name, dbl);
                            }
                            break;
                        case XBaseDataType.Logical:
                            string lgc = str.Trim().ToUpperInvariant();
                            // T, Y, F and N are accepted in either case, and only T and Y give
                            // true. A blank or '?' leaves the field out.
                            if (lgc == "T" || lgc == "Y" || lgc == "F" || lgc == "N")
                            {
                                retVal.Fields.Add(field.Name, lgc == "T" || lgc == "Y");
                            }
                            break;
                        case XBaseDataType.Integer:
                            // Integer fields hold binary data, so the first four bytes are
                            // converted in the machine's byte order instead of being parsed as
                            // text.
                            retVal.Fields.Add(field.Name, BitConverter.ToInt32(bytes, 0));
                            break;
                        default:
                            throw new Exception("Unrecognized field type");
                    }
                }
            }

            return retVal;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Reverses the four bytes of a 32-bit value. The bytes 00 00 27 0A read little-endian give
        /// 0x0A270000, and swapping them gives 0x0000270A, which is 9994. The top byte is masked as
        /// unsigned, so its right shift brings in zeros.
        /// </summary>
        private static int swap(int i)
        {
            return (int)((((i) & 0xff) << 24) + (((i) & 0xff00) << 8) + (((i) & 0xff0000) >> 8) + (((uint)(i) & 0xff000000) >> 24));
        }

        private static ShapefileRecord ReadSymbol(BinaryReader shpReader)
        {
            // A point record holds only X then Y. It is stored as one part with one point, giving
            // it the same structure as multi-part records.
            return new ShapefileRecord { Points = new List<List<Point>> { new List<Point> { new Point { X = shpReader.ReadDouble(), Y = shpReader.ReadDouble() } } } };
        }

        /// <summary>
        /// The XY data matches PolyLine. After it come the Z range and one Z per point, then the M
        /// range and one M per point. All of these are read and discarded so the stream reaches the
        /// next record header.
        /// </summary>
        private static ShapefileRecord ReadPathZ(BinaryReader shpReader)
        {
            int numParts, numPoints;
            var record = ReadPath(shpReader, out numParts, out numPoints);

            shpReader.ReadDouble();
            shpReader.ReadDouble();
            for (int i = 0; i < numPoints; ++i) shpReader.ReadDouble();
            shpReader.ReadDouble();
            shpReader.ReadDouble();
            for (int i = 0; i < numPoints; ++i) shpReader.ReadDouble();

            return record;
        }

        /// <summary>
        /// After the shape type come the bounding box (four doubles), the part count, the point
        /// count, one starting index per part, and every point as X and Y doubles.
        /// </summary>
        private static ShapefileRecord ReadPath(BinaryReader shpReader, out int numParts, out int numPoints)
        {
            Point p = new Point();
            var min = new Point { X = shpReader.ReadDouble(), Y = shpReader.ReadDouble() };
            var max = new Point { X = shpReader.ReadDouble(), Y = shpReader.ReadDouble() };
            Rect bbox = new Rect(min.X, min.Y, max.X - min.X, max.Y - min.Y);

            numParts = shpReader.ReadInt32();
            numPoints = shpReader.ReadInt32();
            // The counts are checked against the bytes left in the stream before the offset array
            // is sized from them.
            ValidatePartCounts(shpReader, numParts, numPoints);
            int[] pointOffsets = new int[numParts];
            for (int i = 0; i < numParts; ++i)
            {
                pointOffsets[i] = shpReader.ReadInt32();
            }
            ValidatePointOffsets(pointOffsets, numPoints);

            var points = new List<List<Point>>();
            for (int part = 0; part < numParts; ++part)
            {
                // A part runs from its starting index to the next part's index, and the last part
                // runs to numPoints. With 7 points and offsets [0, 3] the parts hold 3 and 4
                // points.
                int l = (part < numParts - 1 ? pointOffsets[part + 1] : numPoints) - pointOffsets[part];
                var ptArr = new List<Point>(l - 1);
                for (int i = 0; i < l; ++i)
                {
                    // Point is a struct, so each Add stores a copy and reusing p does not make
                    // entries share data.
                    p.X = shpReader.ReadDouble();
                    p.Y = shpReader.ReadDouble();
                    ptArr.Add(p);
                }
                if (ptArr.Count > 0)
                {
                    points.Add(ptArr);
                }
            }

            return new ShapefileRecord { Points = points };
        }

        /// <summary>
        /// For callers that do not need the counts. Only the Z reader uses them, to skip its extra
        /// arrays.
        /// </summary>
        private static ShapefileRecord ReadPath(BinaryReader shpReader)
        {
            int dummy, dummy2;
            return ReadPath(shpReader, out dummy, out dummy2);
        }

        /// <summary>
        /// Same trailing Z and M layout as ReadPathZ, read only to advance past it.
        /// </summary>
        private static ShapefileRecord ReadSurfaceZ(BinaryReader shpReader)
        {
            int numParts, numPoints;
            var record = ReadSurface(shpReader, out numParts, out numPoints);
            shpReader.ReadDouble();
            shpReader.ReadDouble();
            for (int i = 0; i < numPoints; ++i) shpReader.ReadDouble();
            shpReader.ReadDouble();
            shpReader.ReadDouble();
            for (int i = 0; i < numPoints; ++i) shpReader.ReadDouble();
            return record;
        }

        private static ShapefileRecord ReadSurface(BinaryReader shpReader)
        {
            int dummy, dummy2;
            return ReadSurface(shpReader, out dummy, out dummy2);
        }

        /// <summary>
        /// Same record layout and validation as ReadPath. The difference lies in how each part's
        /// vertices are stored.
        /// </summary>
        private static ShapefileRecord ReadSurface(BinaryReader shpReader, out int numParts, out int numPoints)
        {
            var min = new Point { X = shpReader.ReadDouble(), Y = shpReader.ReadDouble() };
            var max = new Point { X = shpReader.ReadDouble(), Y = shpReader.ReadDouble() };
            Rect bbox = new Rect(min.X, min.Y, max.X - min.X, max.Y - min.Y);
            Point p = new Point();

            numParts = shpReader.ReadInt32();
            numPoints = shpReader.ReadInt32();
            ValidatePartCounts(shpReader, numParts, numPoints);
            var pointOffsets = new int[numParts];
            for (int i = 0; i < numParts; ++i)
            {
                pointOffsets[i] = shpReader.ReadInt32();
            }
            ValidatePointOffsets(pointOffsets, numPoints);


            var points = new List<List<Point>>();
            for (int part = 0; part < numParts; ++part)
            {
                int l = (part < numParts - 1 ? pointOffsets[part + 1] : numPoints) - pointOffsets[part];
                var pts = new List<Point>(l);
                // The first vertex of each part is read only to move the stream on and is not
                // stored. For a closed ring A, B, C, D, A the stored points are B, C, D, A, so
                // each vertex appears once.
                p.X = shpReader.ReadDouble();
                p.Y = shpReader.ReadDouble();
                for (int j = 1; j < l; ++j)
                {
                    p.X = shpReader.ReadDouble();
                    p.Y = shpReader.ReadDouble();
                    pts.Add(p);
                }
                // Parts left with fewer than two stored points are dropped. The record's parts can
                // then be fewer than the file declares.
                if (pts.Count > 1)
                {
                    points.Add(pts);
                }
            }

            return new ShapefileRecord { Points = points };
        }

        /// <summary>
        /// Each part needs a 4-byte offset and each point 16 bytes. One part with 100 points needs
        /// 1604 bytes after the counts. Long arithmetic keeps large counts from overflowing int
        /// before the comparison.
        /// </summary>
        private static void ValidatePartCounts(BinaryReader shpReader, int numParts, int numPoints)
        {
            long remaining = shpReader.BaseStream.Length - shpReader.BaseStream.Position;
            if (numParts < 0 || numPoints < 0 || (long)numParts * 4 + (long)numPoints * 16 > remaining)
            {
                throw new Exception("Corrupt Shp file - invalid part or point count");
            }
        }

        /// <summary>
        /// Offsets must not decrease and must lie between 0 and numPoints, because previous starts
        /// at 0. With numPoints 7, [0, 3] passes and [0, 5, 2] throws. This keeps every computed
        /// part length at zero or more.
        /// </summary>
        private static void ValidatePointOffsets(int[] pointOffsets, int numPoints)
        {
            int previous = 0;
            foreach (int offset in pointOffsets)
            {
                if (offset < previous || offset > numPoints)
                {
                    throw new Exception("Corrupt Shp file - invalid part offset");
                }
                previous = offset;
            }
        }

        /// <summary>
        /// Runs before any member is used, so dbfBaseDataTypes is filled before ReadHeader looks up
        /// a type code.
        /// </summary>
        static ShapeFileUtil()
        {
            InitDataTypes();
        }

        private static void InitDataTypes()
        {
            dbfBaseDataTypes = new Dictionary<char, XBaseDataType>();
            // can't use an enum because the char is only one case and they expect the database value to be upper case
            dbfBaseDataTypes['C'] = XBaseDataType.Character;
            dbfBaseDataTypes['N'] = XBaseDataType.Number;
            dbfBaseDataTypes['L'] = XBaseDataType.Logical;
            dbfBaseDataTypes['D'] = XBaseDataType.Date;
            dbfBaseDataTypes['M'] = XBaseDataType.Memo;
            dbfBaseDataTypes['F'] = XBaseDataType.FloatingPoint;
            dbfBaseDataTypes['B'] = XBaseDataType.Binary;
            dbfBaseDataTypes['G'] = XBaseDataType.General;
            dbfBaseDataTypes['P'] = XBaseDataType.Picture;
            dbfBaseDataTypes['Y'] = XBaseDataType.Currency;
            dbfBaseDataTypes['T'] = XBaseDataType.DateTime;
            dbfBaseDataTypes['I'] = XBaseDataType.Integer;
            dbfBaseDataTypes['V'] = XBaseDataType.VariField;
            dbfBaseDataTypes['X'] = XBaseDataType.Variant;
            dbfBaseDataTypes['@'] = XBaseDataType.Timestamp;
            dbfBaseDataTypes['O'] = XBaseDataType.Double;
            dbfBaseDataTypes['+'] = XBaseDataType.AutoIncrement;
        }
        #endregion Private methods
    }

    /// <summary>
    /// Member values equal the type codes stored in the file, so casting the integer that was read
    /// gives the member. Unlisted codes still cast to an unnamed value, which ReadShape rejects.
    /// </summary>
    public enum ShapeType
    {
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

    public enum XBaseDataType
    {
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

    /// <summary>
    /// Byte values checked against the dBase stream: the only version ReadHeader accepts, and the
    /// terminator after the field descriptors.
    /// </summary>
    public enum XBaseControlChars
    {
        Version3WithoutMemo = 0x03,
        EndOfRecord = 0x0D,
    }

    /// <summary>
    /// Length is a single byte, so a field spans at most 255 bytes. ReadShape reads exactly Length
    /// bytes per field in each row.
    /// </summary>
    public class XBaseField
    {
        public string Name;
        public XBaseDataType Type;
        public byte Length;
    }

    /// <summary>
    /// Holds what ReadHeader extracts, passed back into every ReadShape call.
    /// </summary>
    public class Header
    {
        public ShapeType ShapeType { get; set; }
        public Rect Bounds { get; set; }
        /// <summary>
        /// Rect's Top is its Y, so XYMin is the file's minimum corner and XYMax its maximum corner:
        /// (-10, 20) and (30, 50) for the bounds traced in ReadHeader.
        /// </summary>
        public Point XYMin { get { return new Point(Bounds.Left, Bounds.Top); } }
        public Point XYMax { get { return new Point(Bounds.Right, Bounds.Bottom); } }
        /// <summary>
        /// Filled in descriptor order, which is the order ReadShape uses to slice each row.
        /// </summary>
        public List<XBaseField> dbfBaseFields = new List<XBaseField>();
    }
}
