using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
#if !SILVERLIGHT
#endif
using Synetors.Controls.Charts;
using Synetors;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A class that loads ITF data files and exposes the triangulation and grid data within.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.WidgetModuleAttribute("GeographicMap")]
	public class ItfConverter: DependencyObject, INotifyPropertyChanged
	{

        private const string SourcePropertyName = "Source";
        private const string TriangulationSourcePropertyName = "TriangulationSource";
        #region Source

        /// <summary>
        /// Gets or sets the URI of the resource associated with this instance.
        /// </summary>
        public global::System.Uri Source
        {
            get
            {
                return (Uri)this.GetValue(ItfConverter.SourceProperty);
            }
            set
            {
                this.SetValue(ItfConverter.SourceProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="Source"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(SourcePropertyName, typeof(Uri), typeof(ItfConverter), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ItfConverter).PropertyUpdated(SourcePropertyName, e.OldValue, e.NewValue);
        }));
        #endregion

        #region TriangulationSource

        private TriangulationSource _TriangulationSource;

        /// <summary>
        /// Gets or sets the TriangulationSource.
        /// </summary>
        public TriangulationSource TriangulationSource
        {
            get
            {
                return _TriangulationSource;
            }
            set
            {
                if (value != this.TriangulationSource)
                {
                    object originalValue = this._TriangulationSource;
                    this._TriangulationSource = value;
                    OnPropertyChanged(TriangulationSourcePropertyName, originalValue, this.TriangulationSource);
                }
            }
        }
        #endregion

        private void ImportAsync()
        {
            UriProcessor processor = new UriProcessor(this.Source);
            processor.GetBinaryReaderCompleted += new EventHandler<UriProcessor.GetBinaryReaderCompletedEventArgs>(delegate(object sender, UriProcessor.GetBinaryReaderCompletedEventArgs e)
            {
                if (!e.Cancelled && e.Error == null && e.Result != null)
                {
                    this.TriangulationSource = TriangulationSource.LoadItf(e.Result);
                }
                this.OnImportCompleted(new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, null));
            });
            processor.GetBinaryReaderAsync();
        }

        /// <summary>
        /// Occurs when asynchronous loading of the resource completes.
        /// </summary>
        public event AsyncCompletedEventHandler ImportCompleted;

        private void OnImportCompleted(AsyncCompletedEventArgs e)
        {
            if (ImportCompleted != null)
            {
                this.ImportCompleted(this, e);
            }
        }

        /// <summary>
        /// Called when a property has been updated.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="oldValue">The previous value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void PropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            switch (propertyName)
            {
                case "Source":
                    {
                        if (this.Source != null)
                        {
                            this.ImportAsync();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Called when a property is changed.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="oldValue">The initial value of the property.</param>
        /// <param name="newValue">The new value for the property.</param>
        protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            PropertyUpdated(propertyName, oldValue, newValue);
        }

        /// <summary>
        /// Occurs when a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
