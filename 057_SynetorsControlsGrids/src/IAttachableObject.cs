using System;
using System.Linq;
using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Represents the <see cref="T:Synetors.Controls.Grids.IAttachableObject" />.
    /// </summary>
    public interface IAttachableObject
    {
        /// <summary>
        /// Gets the associated object.
        /// </summary>
        DependencyObject AssociatedObject { get; }

        /// <summary>
        /// Attaches the specified dependency object to the role.
        /// </summary>
        /// <param name="dependencyObject">The role's associated object.</param>
        /// <remarks>
        /// <para class="body">
        /// This method is called to associate the behavior with an object. If your behavior requires that the object
        /// have certain characteristics, then this is the place to perform the type validation. If the type validation
        /// fails, throw an exception.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> Type validation should be done lightly. You want to enforce the minimum level of constraint you
        /// need for proper operation.
        /// </para>
        /// </remarks>
        void Attach(DependencyObject dependencyObject);

        /// <summary>
        /// Called when the behavior is being detached from its associated object.
        /// </summary>
        void Detach();
    }
}
