using Itenso.Sys;
using Itenso.Sys.Collection;
using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;

namespace Itenso.Rtf.Model
{
    #region ReadOnlyBaseCollection

    /// <summary>
    /// Base class for readonly strong-typed collections.
    /// </summary>
    ///
    /// <typeparam name="T">specifies the type of the contained items</typeparam>
    internal abstract class ReadOnlyBaseCollection< T > : ReadOnlyCollection< T >
    {
        // constructors

        // ------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyBaseCollection{T}"/> class.
        /// </summary>
        public ReadOnlyBaseCollection() : base( new List<T>() )
        {} // ReadOnlyBaseCollection

        // ------------------------------------------------------------
        /// <summary>initializes a new instance of the <see cref="ReadOnlyBaseCollection{T}"/> class</summary>
        ///
        /// <param name="list">List to wrap</param>
        public ReadOnlyBaseCollection( IList< T > list ) : base( list )
        {} // ReadOnlyBaseCollection


        // public instance methods

        // ------------------------------------------------------------
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        ///
        /// <param name="obj">The object to compare with the current object. </param>
        public sealed override bool Equals( object obj )
        {
            // 1) reference check
            if ( obj == this )
            {
                return true;
            } // if

            // 2) type check
            if ( ( obj == null ) || ( GetType() != obj.GetType() ) )
            {
                // The exact runtime types must match, so a derived collection never equals a base
                // one with the same items. This keeps Equals symmetric.
                return false;
            } // if

            // IsEqual is only reached with an object of exactly the same type, so overrides can
            // cast without checking.
            return IsEqual( obj );
        } // Equals

        // ------------------------------------------------------------
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        ///
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return CollectionTool.ToString( this );
        } // ToString


        // protected instance methods

        // ------------------------------------------------------------
        /// <summary>Calculates equality.</summary>
        ///
        /// <remarks>Default implementation iterates the other list and perfroms a item-by-item comparison.</remarks>
        ///
        /// <param name="obj">Object to compare to (at least has the same type)</param>
        ///
        /// <returns>'true' when both objects are equal, 'false' otherwise</returns>
        protected virtual bool IsEqual( object obj )
        {
            return CollectionTool.AreEqual( this, obj );
        } // IsEqual


        // public instance methods

        // ------------------------------------------------------------
        /// <summary>Returns the hashcode for this instance.</summary>
        ///
        /// <remarks>Uses <seealso cref="HashTool.AddHashCode"/> to combine <seealso cref="ComputeHashCode"/>
        /// with the hashcode of the type.</remarks>
        ///
        /// <returns>The hashcode for this instance.</returns>
        public sealed override int GetHashCode()
        {
            // The type's hash is mixed in so that different collection types holding the same
            // items tend to hash differently.
            return HashTool.AddHashCode( GetType().GetHashCode(), ComputeHashCode() );
        } // GetHashCode

        // ------------------------------------------------------------
        /// <summary>Calculates the hashcode for this instance.</summary>
        ///
        /// <returns>The hashcode.</returns>
        protected virtual int ComputeHashCode()
        {
            // An override of IsEqual needs a matching override here. Otherwise equal collections
            // could hash differently and break dictionaries and sets.
            return HashTool.ComputeHashCode( this );
        } // ComputeHashCode
    }
    #endregion

}
