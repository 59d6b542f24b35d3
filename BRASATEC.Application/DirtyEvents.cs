using System;

namespace BRASATEC.Application
{
    public delegate void DirtyEventHandler(object sender, DirtyEventArgs e);

    /// <summary>
    /// Tells whether an object now holds unsaved changes.
    /// </summary>
    public class DirtyEventArgs : EventArgs
    {
        public static readonly DirtyEventArgs Dirty = new DirtyEventArgs(true);

        public static readonly DirtyEventArgs NotDirty = new DirtyEventArgs(false);

        private DirtyEventArgs(bool isDirty)
        {
            IsDirty = isDirty;
        }

        public bool IsDirty { get; private set; }
    }

    /// <summary>
    /// An object that tracks unsaved changes and raises DirtyChanged when they come or go.
    /// </summary>
    public interface ISupportDirtyEvents
    {
        event DirtyEventHandler DirtyChanged;

        bool IsDirty { get; }

        void SetDirty();

        void ClearDirty();
    }
}
