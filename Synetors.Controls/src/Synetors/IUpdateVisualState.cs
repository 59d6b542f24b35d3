namespace Synetors
{
    /// <summary>
    /// Implemented by controls that update their visual state based on animations or other time varying state.
    /// </summary>
    public interface IUpdateVisualState
    {
        /// <summary>
        /// Advance visual state one animation frame, optionally using transitions between them.
        /// </summary>
        /// <param name="useTransitions">Whether to use transitions from old to new state or not.</param>
        void UpdateVisualState(bool useTransitions);
    }
}
