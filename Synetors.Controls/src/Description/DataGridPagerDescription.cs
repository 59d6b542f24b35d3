/*
 * Describes a data grid pager as a set of named, typed values: page numbers, a data source held
 * both as a reference string and as a BaseDataSourceDescription, font and colour settings, and a
 * reference to a page-changed handler. Every setter stores its value and then calls MarkDirty with
 * the C# property name, while the ClientName attribute carries the camelCase name. The font
 * properties and PageChangedRef also carry NativeProperty.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DataGridPagerDescription : Description
    {
        /// <summary>
        /// This is virtual, so a derived description can report a different type string.
        /// </summary>
        public virtual string Type { get { return "DataGridPager"; } }

		string _pagerText;
		int _pageSize;
		int _pageCount;
		string _dataSourceRef;
		/// <summary>
		/// This is the only field that holds another description object rather than a number or
		/// string. The setter keeps the reference as given, so assigning null clears it while still
		/// marking DataSource dirty.
		/// </summary>
		BaseDataSourceDescription _dataSource;
		int _currentPage;
		string _fontFamily;
		double _fontSize;
		string _fontStyle;
		string _fontWeight;
		string _actualBackground;
		string _background;
		string _actualBorder;
		string _border;
		string _pageChanged;

		/// <summary>
        /// Gets/sets the PagerText
        /// </summary>
		[ClientName("pagerText")]
		public string PagerText
		{
			get
			{
				return _pagerText;
			}
			set
			{
				this._pagerText = value;
				base.MarkDirty("PagerText");
			}
		}

		/// <summary>
        /// Gets/sets the PageSize
        /// </summary>
		[ClientName("pageSize")]
		public int PageSize
		{
			get
			{
				return _pageSize;
			}
			set
			{
				// PageSize, PageCount and CurrentPage accept any int, including zero or negative
				// values. No relation between them is enforced here, so CurrentPage may exceed
				// PageCount.
				this._pageSize = value;
				base.MarkDirty("PageSize");
			}
		}

		/// <summary>
        /// Gets/sets the PageCount
        /// </summary>
		[ClientName("pageCount")]
		public int PageCount
		{
			get
			{
				return _pageCount;
			}
			set
			{
				this._pageCount = value;
				base.MarkDirty("PageCount");
			}
		}

		/// <summary>
        /// Gets/sets the DataSourceRef
        /// </summary>
		[ClientName("dataSourceRef")]
		public string DataSourceRef
		{
			get
			{
				return _dataSourceRef;
			}
			set
			{
				// DataSourceRef and DataSource are independent fields; setting one leaves the
				// other unchanged and marks only its own name dirty.
				this._dataSourceRef = value;
				base.MarkDirty("DataSourceRef");
			}
		}

		/// <summary>
        /// Gets/sets the DataSource
        /// </summary>
		[ClientName("dataSource")]
		public BaseDataSourceDescription DataSource
		{
			get
			{
				return _dataSource;
			}
			set
			{
				this._dataSource = value;
				base.MarkDirty("DataSource");
			}
		}

		/// <summary>
        /// Gets/sets the CurrentPage
        /// </summary>
		[ClientName("currentPage")]
		public int CurrentPage
		{
			get
			{
				return _currentPage;
			}
			set
			{
				this._currentPage = value;
				base.MarkDirty("CurrentPage");
			}
		}

		/// <summary>
        /// Gets/sets the FontFamily
        /// </summary>
		[NativeProperty]
		[ClientName("fontFamily")]
		public string FontFamily
		{
			get
			{
				return _fontFamily;
			}
			set
			{
				this._fontFamily = value;
				base.MarkDirty("FontFamily");
			}
		}

		/// <summary>
        /// Gets/sets the FontSize
        /// </summary>
		[NativeProperty]
		[ClientName("fontSize")]
		public double FontSize
		{
			get
			{
				return _fontSize;
			}
			set
			{
				// The size is kept without range checks, so a value such as 0 or -1 is stored as
				// is.
				this._fontSize = value;
				base.MarkDirty("FontSize");
			}
		}

		/// <summary>
        /// Gets/sets the FontStyle
        /// </summary>
		[NativeProperty]
		[ClientName("fontStyle")]
		public string FontStyle
		{
			get
			{
				return _fontStyle;
			}
			set
			{
				this._fontStyle = value;
				base.MarkDirty("FontStyle");
			}
		}

		/// <summary>
        /// Gets/sets the FontWeight
        /// </summary>
		[NativeProperty]
		[ClientName("fontWeight")]
		public string FontWeight
		{
			get
			{
				return _fontWeight;
			}
			set
			{
				this._fontWeight = value;
				base.MarkDirty("FontWeight");
			}
		}

		/// <summary>
        /// Gets/sets the ActualBackground
        /// </summary>
		[ClientName("actualBackground")]
		public string ActualBackground
		{
			get
			{
				return _actualBackground;
			}
			set
			{
				// ActualBackground and Background are separate values, and writing one does not
				// update the other; the same holds for ActualBorder and Border.
				this._actualBackground = value;
				base.MarkDirty("ActualBackground");
			}
		}

		/// <summary>
        /// Gets/sets the Background
        /// </summary>
		[ClientName("background")]
		public string Background
		{
			get
			{
				return _background;
			}
			set
			{
				this._background = value;
				base.MarkDirty("Background");
			}
		}

		/// <summary>
        /// Gets/sets the ActualBorder
        /// </summary>
		[ClientName("actualBorder")]
		public string ActualBorder
		{
			get
			{
				return _actualBorder;
			}
			set
			{
				this._actualBorder = value;
				base.MarkDirty("ActualBorder");
			}
		}

		/// <summary>
        /// Gets/sets the Border
        /// </summary>
		[ClientName("border")]
		public string Border
		{
			get
			{
				return _border;
			}
			set
			{
				this._border = value;
				base.MarkDirty("Border");
			}
		}

		/// <summary>
        /// Gets/sets the reference to PageChanged event handler for this DataGridPager.
        /// </summary>
		[NativeProperty]
		[ClientName("pageChangedRef")]
		public string PageChangedRef
		{
			get
			{
				return _pageChanged;
			}
			set
			{
				// The field is named _pageChanged but holds the handler reference string. The
				// dirty name is "PageChangedRef", which matches the property, not the field.
				this._pageChanged = value;
				base.MarkDirty("PageChangedRef");
			}
		}
    }
}
