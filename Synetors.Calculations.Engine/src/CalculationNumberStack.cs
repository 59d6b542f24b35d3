using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// A CalculationNumberStack instance represents a LIFO stack of
	/// <see cref="CalculationValue"/> instances. 
	/// </summary>
	/// <seealso cref="CalculationValue"/>
	/// <seealso cref="BuiltInFunctionBase"/>
	public class CalculationNumberStack
	{
        #region Private Vars

        private List<CalculationValue> numberStack;

        /// <summary>
        /// One pool per thread, so pooled values are never shared between threads and the pool
        /// needs no locking.
        /// </summary>
        [ThreadStatic]
        private static ObjectPool<CalculationValue, object> _valuePool;

        #endregion // Private Vars

        #region Constructor

        /// <summary>
		/// Initializes a new <see cref="CalculationNumberStack"/>
		/// instance. 
		/// </summary>
		public CalculationNumberStack()
		{                        
			numberStack = new System.Collections.Generic.List<CalculationValue>();

            // The pool is created lazily, per thread, by the first stack constructed on that
            // thread. The first delegate makes a new value when the pool is empty. The second
            // re-initializes a recycled one.
            if ( _valuePool == null )
                _valuePool = new ObjectPool<CalculationValue, object>( ( value ) => { return new CalculationValue( value ); }, ( value, v ) => { value.Initialize( v ); } );
		}
        #endregion //Constructor

        #region Internal
        /// <summary>
        /// Precondition: a CalculationNumberStack must already have been constructed on the calling
        /// thread, or the pool for that thread is still null.
        /// </summary>
        internal static CalculationValue CreateReusableValue( object value )
        {
            return _valuePool.GetItem( value );
        }

        /// <summary>
        /// Hands the value back to the calling thread's pool, so it should be released on the
        /// thread that created it.
        /// </summary>
        internal static void OnReusableValueReleased( CalculationValue value )
        {
            _valuePool.OnItemReleased( value );
        }
        #endregion // Internal

        #region IPoppable Members

        /// <summary>
        /// Pushes a new <see cref="CalculationValue"/> onto the top of the 
        /// stack.
        /// </summary>
        /// <param name="value">A <see cref="CalculationValue"/> to add to the
        /// top of the stack.</param>
        public void Push( CalculationValue value )
        {
            // Nulls are rejected here, so Pop and Peek never return null.
            if ( null == value )
                throw new ArgumentNullException();
            
            numberStack.Add( value );            
        }

        /// <summary>
        /// Returns the <see cref="CalculationValue"/> at the top of the stack
        /// and removes from the stack.
        /// </summary>
        /// <returns>A <see cref="CalculationValue"/>from the top of the stack.
        /// </returns>
        public CalculationValue Pop()
        {
            // On an empty stack the index is -1 and List throws ArgumentOutOfRangeException.
            CalculationValue value = numberStack[ numberStack.Count - 1 ];
            numberStack.RemoveAt( numberStack.Count - 1 );
            return value;
        }

        /// <summary>
        /// Returns the <see cref="CalculationValue"/> at the top of the stack 
        /// without removing it from the stack.
        /// </summary>
        /// <returns>The <see cref="CalculationValue"/> at the top of the stack.
        /// </returns>
        public CalculationValue Peek()
        {
            return numberStack[ numberStack.Count - 1 ];
        }

        /// <summary>
        /// Clears the <c><see cref="CalculationValue"/></c> stack.
        /// </summary>
        public void Clear()
        {
            numberStack.Clear();
        }

        /// <summary>
        /// Removes elements from the top of the stack until there are no more
        /// than the specified number of elements.
        /// </summary>
        public void Reset( int elements )
        {
            // Keeps the bottom 'elements' items. 'elements' must be between 0 and Count.
            numberStack.RemoveRange( elements, numberStack.Count - elements );
        }

        /// <summary>
        /// Returns the number of elements in the stack.
        /// </summary>
        public int Count()
        {
            return numberStack.Count;
        }

        #endregion //IPoppable Members

        #region Culture

        /// <summary>
        /// Always the invariant culture, whatever the thread culture is.
        /// </summary>
        internal System.Globalization.CultureInfo Culture { get { return System.Globalization.CultureInfo.InvariantCulture; } }

        #endregion // Culture
    }

} // namespace Synetors.Calculations.Engine
