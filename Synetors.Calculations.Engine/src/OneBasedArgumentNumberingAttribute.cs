/*
 * Attribute that stores one integer argument index, supplied to its constructor and read back
 * unchanged through ArgumentIndex.
 */
using System;

namespace Synetors.Calculations.Engine
{
    /// <remarks>
    /// For internal use only.
    /// </remarks>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class OneBasedArgumentNumberingAttribute : Attribute
    {
        /// <summary>
        /// Assigned only in the constructor, so the index stays fixed for the attribute's lifetime.
        /// </summary>
        private int argumentIndex;

        public OneBasedArgumentNumberingAttribute(int argumentIndex)
        {
            this.argumentIndex = argumentIndex;
        }

        public int ArgumentIndex
        {
            get { return this.argumentIndex; }
        }
    }
}
