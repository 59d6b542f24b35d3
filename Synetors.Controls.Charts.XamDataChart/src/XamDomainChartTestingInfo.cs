/*
 * Exposes an internal testing-settings implementation through a public wrapper whose MainDataChart
 * property reads and writes straight through to it. The constructor points the implementation back
 * at this wrapper and, when the implementation raises property-change events, routes them to the
 * overridable OnImplementation_PropertyChanged. SetInnerProperty marks one property name as being
 * set while a setter runs, so the change event that setter causes is not routed back.
 */
using Synetors.Controls.Primitives.Util;
using System;
using System.Windows;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Toolbar;
using System.ComponentModel;

namespace Synetors.Controls.Charts
{
    /// <summary>
    ///   Defines common testing settings for domain charts.
    /// </summary>
    public class XamDomainChartTestingInfo : System.Runtime.CompilerServices.IWidgetExternalObject
    {
        #region Constructors

        /// <summary>
        ///    Initializes a new instance of the <see cref="XamDomainChartTestingInfo"/> class.
        /// </summary>
        public XamDomainChartTestingInfo()
            : this(new DomainChartTestingInfo())
        {
        }

        /// <summary>
        /// Binds to the given implementation for the wrapper's lifetime; the field is readonly, so
        /// it cannot be swapped later.
        /// </summary>
        internal XamDomainChartTestingInfo(DomainChartTestingInfo impl)
        {
            this._implementation = impl;
            // wire up handling property changes
            this._implementation.ExternalObject = this;
            var inpc = this._implementation as INotifyPropertyChanged;
            if (inpc != null)
            {
                // Subscription happens only if the implementation supports change notification;
                // otherwise OnImplementation_PropertyChanged is never called.
                inpc.PropertyChanged += new PropertyChangedEventHandler(this.OnImplementation_PropertyChangedImpl);
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///   Gets the underlying implementation.
        /// </summary>

        internal DomainChartTestingInfo Implementation
        {
            get { return this._implementation; }
        }
        internal readonly DomainChartTestingInfo _implementation;
        object System.Runtime.CompilerServices.IWidgetExternalObject.InternalObject
        {
            get { return this.Implementation; }
        }

        /// <summary>
        ///   Gets the main viewer.
        /// </summary>
        public XamDataChart MainDataChart
        {
            get
            {
                return this.Implementation.MainDataChart;
            }

            set
            {
                this.Implementation.MainDataChart = value;
            }
        }
        #endregion Properties

        private void OnImplementation_PropertyChangedImpl(object sender, PropertyChangedEventArgs e)
        {
            // Drops the notification echoed by a setter running inside SetInnerProperty, so
            // subclasses do not react to their own write.
            if (e.PropertyName == _innerPropertyBeingSet)
            {
                return;
            }

            this.OnImplementation_PropertyChanged(e.PropertyName);
        }

        internal virtual void OnImplementation_PropertyChanged(string propertyName)
        {
        }

        #region Methods


        
        /// <summary>
        /// Helps when implementing async setter by remembering the property being set, so don't try to handle property changed.
        /// </summary>
        protected string _innerPropertyBeingSet;

        internal static void SetInnerProperty<T>(T d, object newValue, Action<T, object> setter, string propertyName)
            where T : XamDomainChartTestingInfo
        {
            // Keeping the earlier name lets nested SetInnerProperty calls restore the outer
            // property name when the inner one finishes.
            var oldInnerPropertyBeingSet = d._innerPropertyBeingSet;
            d._innerPropertyBeingSet = propertyName;
            try
            {
                setter(d, newValue);
            }
            finally
            {
                // Restored in finally so a throwing setter does not leave later notifications for
                // that property suppressed.
                d._innerPropertyBeingSet = oldInnerPropertyBeingSet;
            }
        }
        #endregion Methods
    }
}
