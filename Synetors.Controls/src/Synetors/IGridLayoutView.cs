/*
 * Internal view contract that holds a GridLayout model, receives a container and is told when
 * children change.
 */
namespace Synetors
{
    internal interface IGridLayoutView
    {
        GridLayout Model { get; set; }

        void ProvideContainer(object container);

        void ChildrenCollectionChanged();
    }
}
