using System.Collections.Generic;

namespace Synetors.Olap.Data
{
    /// <summary>
    /// Represents the information for the SchemaListSourceChanged event.
    /// </summary>
    public class DataProviderSourceChangedInfo
    {
        /// <summary>
        /// Gets or sets the original result.
        /// </summary>
        /// <value>The original result that needs to be refreshed.</value>
        public IResult OriginalResult { get; set; }

        /// <summary>
        /// Gets the state of the user.
        /// </summary>
        /// <value>The state of the user.</value>
        public object UserState { get; protected set; }

        /// <summary>
        /// Gets the new added members.
        /// </summary>
        /// <value>The new added members.</value>
        public IList<IMember> NewAddedMembers { get; protected set; }

        /// <summary>
        /// Gets the deleted members.
        /// </summary>
        /// <value>The deleted members.</value>
        public IList<IMember> DeletedMembers { get; protected set; }
    }
}
