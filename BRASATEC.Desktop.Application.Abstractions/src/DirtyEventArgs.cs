/*
 * Carries a dirty flag for DirtyChanged; because the constructor is private, new instances come
 * only from Dirty and NotDirty, and each access creates a fresh one.
 */
namespace BRASATEC.Desktop.Application.Abstractions
{
    public class DirtyEventArgs
    {
        public bool IsDirty { get; }

        DirtyEventArgs(bool isDirty)
        {
            IsDirty = isDirty;
        }

        public static DirtyEventArgs Dirty => new DirtyEventArgs(true);

        public static DirtyEventArgs NotDirty => new DirtyEventArgs(false);
    }
}
