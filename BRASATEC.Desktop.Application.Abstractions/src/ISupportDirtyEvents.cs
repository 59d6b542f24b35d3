namespace BRASATEC.Desktop.Application.Abstractions
{
    public delegate void DirtyEventHandler(object sender, DirtyEventArgs e);
    /// <summary>
    /// Implementers raise DirtyChanged with DirtyEventArgs.Dirty or NotDirty when the state
    /// changes.
    /// </summary>
    public interface ISupportDirtyEvents
    {
        event DirtyEventHandler DirtyChanged;

        /// <summary>
        /// Indicates if something changed and requires saving the file.
        /// </summary>
        bool IsDirty
        {
            get;
        }
        void SetDirty();

        void ClearDirty();
    }
}
