/*
 * Internal contract to reset a column or apply insert, remove and replace range updates; each
 * operation returns a bool.
 */
namespace Synetors
{
    internal interface IFastItemColumnInternal
    {
        bool Reset();

        bool InsertRange(int position, int count);

        bool RemoveRange(int position, int count);

        bool ReplaceRange(int position, int count);

        string PropertyName { get; }
    }
}
