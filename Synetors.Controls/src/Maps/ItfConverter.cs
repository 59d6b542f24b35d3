using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Windows;
using Synetors.Controls.Charts;
using System.IO;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Provides functionality for converting Global Mapper ITF files into binary format
	/// </summary>
	[DontObfuscate]
	[WidgetModule("GeographicMap")]
	[TSWidget("TriangulationDataSource")]
	public class ItfConverter : DependencyObject, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// These names are the values compared in PropertyUpdated and reported through
        /// PropertyChanged.
        /// </summary>
        private const string SourcePropertyName = "Source";
        private const string TriangulationSourcePropertyName = "TriangulationSource";

        #endregion Constants

		/// <summary>
		/// Identifies the Source dependency property
		/// </summary>
        public static readonly DependencyProperty SourceProperty =
			DependencyProperty.Register("Source", typeof(Uri), typeof(ItfConverter),
				new PropertyMetadata(null,
					(sender, e) => { (sender as ItfConverter).PropertyUpdated(SourcePropertyName, e.OldValue, e.NewValue); }));

		/// <summary>
		/// URI of the ITF source file
		/// </summary>
		/// <remarks>
		/// You can use this <see cref="DependencyProperty">DependencyProperty</see> to specify the location of 
		/// the ITF file to load when loading a Global Mapper ITF Converter control.
		/// </remarks>
		[DontObfuscate]
		[TSSuppressWidgetMember]
		public Uri Source
		{
			get { return this.GetValue(SourceProperty) as Uri; }
			set { this.SetValue(SourceProperty, value); }
		}

		private Synetors.Controls.Charts.TriangulationSource _TriangulationSource;
		
		// Properties

		/// <summary>
		/// gets/sets the TriangulationSource Property
		/// </summary>
		[TSSuppressWidgetMember]
		public Synetors.Controls.Charts.TriangulationSource TriangulationSource
		{
			set
			{
				// Assigning the same reference returns early, so no PropertyChanged is raised.
				if (value == this.TriangulationSource)
				{
					return;
				}
				var oldValue = this._TriangulationSource;
				this._TriangulationSource = value;

				this.OnPropertyChanged(TriangulationSourcePropertyName, oldValue, this.TriangulationSource);
            }
            get
            {
                return _TriangulationSource;
            }
        }


		/// <summary>
		/// Each call creates its own UriProcessor, and an earlier load keeps running. Whichever
		/// completes last sets TriangulationSource.
		/// </summary>
		private void ImportAsync()
		{
            UriProcessor uriProcessor = new UriProcessor(this.Source);
            
			uriProcessor.GetBinaryReaderCompleted += (sender, e) =>
			{
				// On cancellation, error or a null result, TriangulationSource keeps its previous
				// value.
				if (!e.Cancelled && e.Error == null && e.Result != null)
				{
					this.TriangulationSource = Synetors.Controls.Charts.TriangulationSource.LoadItf(e.Result);
				}

				// Raised whether or not loading succeeded. The args carry the load's error and
				// cancellation state.
				this.OnImportCompleted(new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, null));
			};

			// The completion handler is attached before the load starts, so an immediate
			// completion is not missed.
			uriProcessor.GetBinaryReaderAsync();
		}

		/// <summary>
		/// event to signal that the import of the binary file is complete
		/// </summary>
		public event System.ComponentModel.AsyncCompletedEventHandler ImportCompleted;

		/// <summary>
		/// handler for when the binary file is done being loaded
		/// </summary>
		/// <param name="e">Event Args</param>
		private void OnImportCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
		{
			if (this.ImportCompleted != null)
			{
				this.ImportCompleted(this, e);
			}
		}
        
        /// <summary>
		/// Implements PropertyUpdated
		/// </summary>
		/// <param name="propertyName">the name of the property that was changed</param>
		/// <param name="oldValue">the oldValue</param>
		/// <param name="newValue">the newValue</param>
		protected virtual void PropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			// Only Source starts a load. TriangulationSource changes also arrive here through
			// OnPropertyChanged and are ignored.
			if (propertyName == ItfConverter.SourcePropertyName)
			{
				// Clearing Source starts nothing and keeps the previously loaded
				// TriangulationSource.
				if (this.Source != null)
				{
					ImportAsync();
				}
			}
		}

		#region Events
		/// <summary>
		/// Handler for property change event
		/// </summary>
		/// <param name="propertyName">the name of the property that was changed</param>
		/// <param name="oldValue">the oldValue</param>
		/// <param name="newValue">the newValue</param>
		protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			// Only TriangulationSource reaches this method. Source changes go straight from the
			// dependency property callback to PropertyUpdated, so PropertyChanged is not raised
			// for Source.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

			// PropertyChanged subscribers are notified before PropertyUpdated runs.
			this.PropertyUpdated(propertyName, oldValue, newValue);
		}
		#endregion Events

		#region INotifyPropertyChanged Members

		/// <summary>
		/// eventhandler that gets tiggered when the there is a change in a property
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
        #endregion
	}


    /// <summary>
    /// Argument for the ImageStreamValid event. Contains the stream to be found valid.
    /// </summary>
    public class ImageStreamValidEventArgs : EventArgs
    {
	
	/// <summary>
	/// Initializes a new instance of the ImageStreamValidEventArgs class.
	/// </summary>
	/// <param name="stream">the stream to validate</param>
        public ImageStreamValidEventArgs(Stream stream)
        {
            this.Stream = stream;
        }

	/// <summary>
	/// the stream to validate
	/// </summary>
	public Stream Stream
	{
		get;
		set;
	}

    }
}
