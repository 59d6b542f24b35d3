/*
 * Adds the concrete data pie chart settings on top of DataPieBaseChartDescription: transition
 * timings and modes, easing-function and tooltip references, the chart type, and width, height and
 * background as strings. Each setter stores its value and then calls MarkDirty with the property's
 * name. Type reports "DataPieChart". DataPieChartDescriptionMetadata uses that key both for its
 * metadata table and for the constructor delegate that creates this class.
 */
using System;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    [DontHide()]
    [DontObfuscate()]
    public class @DataPieChartDescription : @DataPieBaseChartDescription {
        /// <summary>
        /// Replaces the base "DataPieBaseChart" name. The table registered under "DataPieChart"
        /// still holds every base entry, because its FillMetadata starts from the base table.
        /// </summary>
        public override String Type {
            get {
                return "DataPieChart";
            }
        }

        /// <summary>
        /// The Int32 durations default to 0 when never set. The setter accepts negative values
        /// without a check.
        /// </summary>
        private Int32 _transitionInDuration;
        [ClientName("transitionInDuration")]
        public Int32 TransitionInDuration {
            get {
                return this._transitionInDuration;
            }
            set {
                this._transitionInDuration = value;
                this.MarkDirty("TransitionInDuration");
            }
        }

        private Int32 _transitionOutDuration;
        [ClientName("transitionOutDuration")]
        public Int32 TransitionOutDuration {
            get {
                return this._transitionOutDuration;
            }
            set {
                this._transitionOutDuration = value;
                this.MarkDirty("TransitionOutDuration");
            }
        }

        /// <summary>
        /// Held as a reference string. The metadata describes it as "MethodRef", and nothing in
        /// this class resolves or checks it.
        /// </summary>
        private String _transitionInEasingFunctionRef;
        [ClientName("transitionInEasingFunctionRef")]
        public String TransitionInEasingFunctionRef {
            get {
                return this._transitionInEasingFunctionRef;
            }
            set {
                this._transitionInEasingFunctionRef = value;
                this.MarkDirty("TransitionInEasingFunctionRef");
            }
        }

        private String _transitionOutEasingFunctionRef;
        [ClientName("transitionOutEasingFunctionRef")]
        public String TransitionOutEasingFunctionRef {
            get {
                return this._transitionOutEasingFunctionRef;
            }
            set {
                this._transitionOutEasingFunctionRef = value;
                this.MarkDirty("TransitionOutEasingFunctionRef");
            }
        }

        /// <summary>
        /// The metadata lists Auto and PieSingleRing under "ChartType@names". Any other string is
        /// stored unchecked.
        /// </summary>
        private String _chartType;
        [ClientName("chartType")]
        public String ChartType {
            get {
                return this._chartType;
            }
            set {
                this._chartType = value;
                this.MarkDirty("ChartType");
            }
        }

        /// <summary>
        /// Defaults to false. TransitionInMode and TransitionInSpeedType are stored independently
        /// of this flag.
        /// </summary>
        private Boolean _isTransitionInEnabled;
        [ClientName("isTransitionInEnabled")]
        public Boolean IsTransitionInEnabled {
            get {
                return this._isTransitionInEnabled;
            }
            set {
                this._isTransitionInEnabled = value;
                this.MarkDirty("IsTransitionInEnabled");
            }
        }

        private String _transitionInMode;
        [ClientName("transitionInMode")]
        public String TransitionInMode {
            get {
                return this._transitionInMode;
            }
            set {
                this._transitionInMode = value;
                this.MarkDirty("TransitionInMode");
            }
        }

        private String _transitionInSpeedType;
        [ClientName("transitionInSpeedType")]
        public String TransitionInSpeedType {
            get {
                return this._transitionInSpeedType;
            }
            set {
                this._transitionInSpeedType = value;
                this.MarkDirty("TransitionInSpeedType");
            }
        }

        /// <summary>
        /// Its metadata entry is added in RegisterOtherMetadata rather than in the main
        /// FillMetadata list.
        /// </summary>
        private String _tooltipTemplateRef;
        [ClientName("tooltipTemplateRef")]
        public String TooltipTemplateRef {
            get {
                return this._tooltipTemplateRef;
            }
            set {
                this._tooltipTemplateRef = value;
                this.MarkDirty("TooltipTemplateRef");
            }
        }

        /// <summary>
        /// Width, Height and Background have no ClientName attribute, unlike the other properties.
        /// Their metadata comes from RegisterOtherMetadata, and all three are strings here.
        /// </summary>
        private String _width;
        public String Width {
            get {
                return this._width;
            }
            set {
                this._width = value;
                this.MarkDirty("Width");
            }
        }

        private String _height;
        public String Height {
            get {
                return this._height;
            }
            set {
                this._height = value;
                this.MarkDirty("Height");
            }
        }

        private String _background;
        public String Background {
            get {
                return this._background;
            }
            set {
                this._background = value;
                this.MarkDirty("Background");
            }
        }

        /// <summary>
        /// Leaves every field at its default: null strings, 0 durations, false flags.
        /// </summary>
        public @DataPieChartDescription() {
        }
    }
}
