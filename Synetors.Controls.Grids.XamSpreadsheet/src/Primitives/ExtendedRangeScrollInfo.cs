using Synetors;
using System.Windows;
using System.Windows.Media.Animation;


namespace Synetors.Controls.Primitives
{
	/// <summary>
	/// Provides virtualized scrolling for horizontal or vertical panels by tracking the offsets(pixels) of individual items and scrolling depending on their layout changes.
	/// </summary>
	internal abstract class ExtendedRangeScrollInfo : ScrollInfo
	{
		#region Members

		#region Suspend Range Change

        /// <summary>
        /// Nesting depth of SuspendRangeChange calls; range checks resume only when it drops back
        /// to zero, so every suspend needs exactly one matching resume.
        /// </summary>
        private int _suspendRangeChangeCount;
		/// <summary>
		/// Offset captured by the outermost suspend; null whenever no suspension is active.
		/// </summary>
		private double? _suspendRangeOffset;

		#endregion //Suspend Range Change

		#endregion //Members

        #region Methods

        #region VerifyRange
        /// <summary>
        /// Returns the verified range that will be used when doing programmatic scrolling or when setting the <see cref="ScrollInfo.Offset"/>.
        /// </summary>
        /// <param name="newOffset">Where we are scrolling to.</param>
        /// <returns>The verified range that will be used when doing programmatic scrolling or when setting the <see cref="ScrollInfo.Offset"/>.</returns>
        protected abstract double VerifyRange(double newOffset);

		#endregion //VerifyRange

        #region ScrollTo

        internal override void ScrollTo(double newOffset)
        {
            // While suspended the requested offset is applied unchecked, so it may lie outside the
            // valid range until ResumeRangeChange re-verifies it.
            if (this.IsRangeChangeSuspended == false)
            {
                newOffset = this.VerifyRange(newOffset);
            }

            base.ScrollTo(newOffset);
        }

        #endregion //ScrollTo

        #endregion //Methods

		#region Properties

        #region Public Properties

		#region IsRangeChangeSuspended

		/// <summary>
		/// Gets whether the scroll info is in suspension for range change.
		/// </summary>
        public bool IsRangeChangeSuspended
		{
			get 
			{ 
				return this._suspendRangeChangeCount > 0; 
			}
		}

		#endregion //IsRangeChangeSuspended

		#endregion //Public Properties

        #region Internal Properties

		#region SuspendRangeOffset

		/// <summary>
		/// Gets the position of the scroll info before it was suspended for range change.
		/// </summary>
		internal double? SuspendRangeOffset
		{
			get 
			{ 
				return this._suspendRangeOffset;
			}
		}

		#endregion //SuspendRangeOffset

        #endregion //Internal Properties


		#region Internal Methods

        #region ResumeRangeChange

        /// <summary>
        /// Must pair with an earlier SuspendRangeChange; an extra call drives the count below zero,
        /// and no later suspend would then reach one and capture an offset.
        /// </summary>
        internal void ResumeRangeChange()
        {
            this._suspendRangeChangeCount--;
            // Only the outermost resume clears the saved offset and re-verifies, so inner resumes
            // leave the suspended state untouched.
            if (this._suspendRangeChangeCount == 0)
            {
                this._suspendRangeOffset = null;

                this.OnPropertyChanged("IsRangeChangeSuspended");

                // The current offset is verified again now that checks apply, and the verified
                // result becomes the new offset.
                this.Offset = this.VerifyRange(this.Offset);
            }
        }

        #endregion //ResumeRangeChange	
    
        #region SetTouchScrollOffet

        /// <summary>
        /// Assigns Offset directly instead of going through ScrollTo.
        /// </summary>
        protected internal virtual void SetTouchScrollOffet(double newOffset) 
        {
            this.Offset = newOffset;
        }

        #endregion //SetTouchScrollOffet

		#region SuspendRangeChange

        /// <summary>
        /// Calls nest: with two suspends and one resume, range checks stay off until the second
        /// resume.
        /// </summary>
        internal void SuspendRangeChange(double? preScrollValue = null)
        {
            this._suspendRangeChangeCount++;
            if (this._suspendRangeChangeCount == 1)
            {
                // Only the first suspend records the offset, so nested calls never overwrite the
                // position from before scrolling began; a null argument falls back to the current
                // Offset.
                this._suspendRangeOffset = preScrollValue ?? this.Offset;

                this.OnPropertyChanged("IsRangeChangeSuspended");
            }
        }

        #endregion //SuspendRangeChange

		#endregion //Internal Methods

		#endregion //Properties
	}
}
