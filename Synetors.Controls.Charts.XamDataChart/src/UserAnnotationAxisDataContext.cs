using System.ComponentModel;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Class that wraps a UserBasedAnnotation and provides binding properties. Do not use.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class UserAnnotationDataContext : INotifyPropertyChanged
    {
        #region Pseudo-Private Members

        private UserBaseAnnotation _anno;

        #endregion Pseudo-Private Members

        #region Pseudo-Internal Constructor

        /// <summary>
        /// The annotation is dereferenced here, so it must not be null. Every data context
        /// subscribes to it for its own lifetime.
        /// </summary>
        internal UserAnnotationDataContext(UserBaseAnnotation anno) {
            this._anno = anno;
            this._anno.PropertyChanged += this._anno_PropertyChanged;
        }

        [System.Runtime.CompilerServices.Weak]
        private void _anno_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // With no listeners, the change is not forwarded.
            if (this.PropertyChanged != null) {
                // Re-raised with this context as sender and the same property name, so bindings to
                // Label, Value and the other wrappers refresh.
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(e.PropertyName));
            }
        }

        #endregion Pseudo-Internal Constructor

        #region Internal Methods

        /// <summary>
        /// Lets internal code get back from a bound context to its annotation.
        /// </summary>
        internal UserBaseAnnotation UserAnnotation {  get { return this._anno; } }

        #endregion Internal Methods

        #region Public Members

        /// <summary>
        /// Event that notifies that binding engine of changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Return the text of the UserAnnotation
        /// </summary>
        public string Label { get { return this._anno.Label; } }

        #endregion Public Members
    }

    /// <summary>
    /// Data context class for UserAxisAnnotation
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class UserAnnotationAxisDataContext : UserAnnotationDataContext
    {
        #region Pseudo-Private Members

        /// <summary>
        /// Holds the same instance as the base class, typed for Value.
        /// </summary>
        private UserAxisAnnotation _axis;

        #endregion Pseudo-Private Members

        #region Pseudo-Internal Constructor

        internal UserAnnotationAxisDataContext( UserAxisAnnotation anno )
            : base(anno) 
        {
            // The base constructor has already dereferenced anno, so this field is set whenever
            // construction succeeds.
            this._axis = anno;
        }

        #endregion Pseudo-Internal Constructor

        #region Public Members

        /// <summary>
        /// Returns the value of the user annotation
        /// </summary>
        public double Value { get { if (this._axis != null) return this._axis.Value; return double.NaN; } }

        #endregion Public Members
    }

    /// <summary>
    /// Data context class for UserPointAnnotation
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class UserAnnotationPointDataContext : UserAnnotationDataContext
    {
        #region Pseudo-Private Members

        /// <summary>
        /// Holds the same instance as the base class, typed for XValue and YValue.
        /// </summary>
        private UserPointAnnotation _point;

        #endregion Pseudo-Private Members

        #region Pseudo-Internal Constructor

        internal UserAnnotationPointDataContext(UserPointAnnotation anno)
            : base(anno) {
            this._point = anno;
        }

        #endregion Pseudo-Internal Constructor

        #region Public Members

        /// <summary>
        /// Returns the XValue associated with the annotation
        /// </summary>
        public double XValue { 
            // There is no null check here, unlike Value on the axis context.
            get { 
                return this._point.XValue; 
            } 
        }

        /// <summary>
        /// Returns the YValue associated with the annotation
        /// </summary>
        public double YValue { get { return this._point.YValue; } }

        #endregion Public Members
    }

    /// <summary>
    /// Data context class for UserShapeAnnotation
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class UserAnnotationShapeDataContext : UserAnnotationAxisDataContext
    {
        #region Pseudo-Private Members

        private UserShapeAnnotation _shape;

        #endregion Pseudo-Private Members

        #region Pseudo-Internal Constructor

        /// <summary>
        /// This passes a shape annotation to the axis context, so slice and strip contexts also
        /// expose Value.
        /// </summary>
        internal UserAnnotationShapeDataContext(UserShapeAnnotation anno)
            : base(anno) {
            this._shape = anno;
        }

        #endregion Pseudo-Internal Constructor

        /// <summary>
        /// Returns null only when no shape annotation is held.
        /// </summary>
        public string OverlayText { get { if (this._shape != null) return this._shape.OverlayText; return null; } }
    }

    /// <summary>
    /// Data context class for UserSliceAnnotation
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class UserAnnotationSliceDataContext : UserAnnotationShapeDataContext
    {
        #region Pseudo-Private Members

        private UserSliceAnnotation _slice;

        #endregion Pseudo-Private Members

        #region Pseudo-Internal Constructor

        /// <summary>
        /// Adds no members beyond the shape context. It exists so a slice gets its own context
        /// type.
        /// </summary>
        internal UserAnnotationSliceDataContext(UserSliceAnnotation anno)
            : base(anno) {
            this._slice = anno;
        }

        #endregion Pseudo-Internal Constructor
    }

    /// <summary>
    /// Data context class for UserStripAnnotation
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class UserAnnotationStripDataContext : UserAnnotationShapeDataContext
    {
        #region Pseudo-Private Members

        /// <summary>
        /// Holds the same instance as the base classes, typed for the start and end members.
        /// </summary>
        private UserStripAnnotation _strip;

        #endregion Pseudo-Private Members

        #region Pseudo-Internal Constructor

        internal UserAnnotationStripDataContext(UserStripAnnotation anno)
            : base(anno) {
            this._strip = anno;
        }

        #endregion Pseudo-Internal Constructor

        /// <summary>
        /// Gets the StartLabel on the UserStripAnnotation
        /// </summary>
        public string StartLabel { get { return this._strip.StartLabel; } }

        /// <summary>
        /// Gets the EndLabel on the UserStripAnnotation
        /// </summary>
        public string EndLabel { get { return this._strip.EndLabel; } }

        /// <summary>
        /// Gets the Start Value of the UserStripAnnotation
        /// </summary>
        public double StartValue { get { return this._strip.StartValue; } }

        /// <summary>
        /// Gets the EndValue of the UserStripAnnotation
        /// </summary>
        public double EndValue { get { return this._strip.EndValue; } }
    }
}
