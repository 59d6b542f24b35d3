using System;
using System.ComponentModel;
using Synetors.Olap.Data;

namespace Synetors.Olap
{
	/// <summary>
	/// Base view model class for both the CalculatedMemberViewModel and CalculatedColumnViewModel classes.
	/// </summary>
	public abstract class CalculatedItemViewModel : ICalculatedItemViewModel
	{
		#region Private Members

		private string _expression;
		private string _originalExpression;
		private string _originalCaption;
		private string _caption;

		#endregion

		#region Constructor

		protected CalculatedItemViewModel(string memberName, string caption, string expression)
            : this(memberName, caption, expression, false)
		{
		}

	    protected CalculatedItemViewModel(string memberName, string caption, string expression, bool isReadOnly)
	    {
	        IsReadOnly = isReadOnly;

			Name = memberName;
			_expression = expression;
			_originalExpression = expression;
			_caption = caption;
			_originalCaption = caption;
		}

		#endregion
		#region Event

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region abstract

		public abstract string UniqueName { get; }

		public abstract object CompareKey { get; }

		#endregion
		#region Public Methods (sync)

		/// <summary>
		/// Gets or sets the solve order of the calculated item.
		/// </summary>
		public int SolveOrder { get; set; }

		/// <summary>
		/// Sets the format string of the calculated item.
		/// </summary>
		public string FormatString { get; set; }

        /// <summary>
        /// Sets the Name property.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Sets the Expression property.
        /// </summary>
        public string Expression
        {
            get { return _expression; }
            set
            {
                if (_expression != value)
                {
                    _expression = value;
                    OnPropertyChanged("Expression");
                }
            }
        }

        /// <summary>
        /// Sets the Caption property.
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set
            {
                if (_caption != value)
                {
                    _caption = value;
                    OnPropertyChanged("Caption");
                }
            }
        }

        /// <summary>
        /// Gets a boolean that queries if any changes for the calculated item model were performed without committing them.
        /// </summary>
        public bool HasPendingChanges 
		{ 
			// Compares with the values captured at construction or the last CommitChanges;
			// FormatString and SolveOrder are not tracked.
			get { return _originalCaption != Caption || _originalExpression != Expression; }
		}

        /// <summary>
        /// Returns the raw datasource calculated item.
        /// </summary>
        public ICalculatedOlapElement Member 
		{ 
			// The view model itself serves as the calculated element.
			get { return this; }
		}

		public virtual int CompareTo(object obj)
		{
			var modelViewModel = obj as IAreaItemViewModel;
			// Only 0 or -1 is returned, so this works as an equality test on CompareKey rather
			// than an ordering.
			if (modelViewModel != null && modelViewModel.CompareKey != null && modelViewModel.CompareKey.Equals(CompareKey))
				return 0;

			return -1;
		}

		/// <summary>
		/// Rolls back any changes that were not committed.
		/// </summary>
		public virtual void RollbackChanges()
		{
			// Goes through the setters so bindings receive change notifications for the restored
			// values.
			Caption = _originalCaption;
			Expression = _originalExpression;
		}

		/// <summary>
		/// Commit pending changes.
		/// </summary>
		public virtual void CommitChanges()
		{
			// Makes the current values the new baseline, so HasPendingChanges becomes false.
			_originalCaption = Caption;
			_originalExpression = Expression;
		}

		#region Internal Properties

		/// <summary>
		/// Gets a boolean that determines if the calculated item is a read only calculated item.
		/// </summary>
		public bool IsReadOnly { get; protected set; }

		#endregion
		#endregion Public Methods (non-sync)
		#region INotifyPropertyChanged
		
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
