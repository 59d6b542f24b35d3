using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class ItemToolTipLayerDescription : AnnotationLayerDescription
    {
        /// <summary>
        /// Returns the type associated with this description type.
        /// </summary>
        public override string Type { get { return "ItemToolTipLayer"; } }

        #region Regular Properties

        

        /// <summary>
        /// Gets or sets a string containing the name of the item series to target.
        /// </summary>
        private string _targetSeriesName;
        /// <summary>
        /// The name and the reference below give two ways to pick the target series.
        /// </summary>
        [ClientName("targetSeriesName")]
        public string TargetSeriesName
        {
            get { return _targetSeriesName; }
            set
            {
                _targetSeriesName = value;
                MarkDirty("TargetSeriesName");
            }
        }


        
        private string _targetSeriesRef;
        /// <summary>
        /// Gets or sets a reference to the item series to target.
        /// </summary>
        [ClientName("targetSeriesRef")]
        public string TargetSeriesRef
        {
            get { return _targetSeriesRef; }
            set
            {
                _targetSeriesRef = value;
                MarkDirty("TargetSeriesRef");
            }
        }


        /// <summary>
        /// Gets or sets whether to use interpolation to find the tooltip.
        /// </summary>
        private bool _useInterpolation;
        /// <summary>
        /// This only stores the setting; the interpolation is done elsewhere.
        /// </summary>
        [ClientName("useInterpolation")]
        public bool UseInterpolation
        {
            get { return _useInterpolation; }
            set
            {
                _useInterpolation = value;
                MarkDirty("UseInterpolation");
            }
        }


        /// <summary>
        /// Gets or sets whether to skip unknown values when doing the interpolation.
        /// </summary>
        private bool _skipUnknownValues;
        [ClientName("skipUnknownValues")]
        public bool SkipUnknownValues
        {
            get { return _skipUnknownValues; }
            set
            {
                _skipUnknownValues = value;
                MarkDirty("SkipUnknownValues");
            }
        }


        /// <summary>
        /// Gets or sets the brush used for the tooltip background.
        /// </summary>
        private string _toolTipBackground;
        /// <summary>
        /// Brushes are carried as strings, and the metadata types them as Brush.
        /// </summary>
        [ClientName("toolTipBackground")]
        public string ToolTipBackground
        {
            get { return _toolTipBackground; }
            set
            {
                _toolTipBackground = value;
                MarkDirty("ToolTipBackground");
            }
        }


        private string _toolTipBorderBrush;
        [ClientName("toolTipBorderBrush")]
        public string ToolTipBorderBrush
        {
            get { return _toolTipBorderBrush; }
            set
            {
                _toolTipBorderBrush = value;
                MarkDirty("ToolTipBorderBrush");
            }
        }


        /// <summary>
        /// The metadata types this as Number:double; no range is checked here.
        /// </summary>
        private double _toolTipBorderThickness;
        [ClientName("toolTipBorderThickness")]
        public double ToolTipBorderThickness
        {
            get { return _toolTipBorderThickness; }
            set
            {
                _toolTipBorderThickness = value;
                MarkDirty("ToolTipBorderThickness");
            }
        }


        #endregion
    }
}
