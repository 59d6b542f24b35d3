using System;
using System.Collections.Generic;
using Synetors.Controls;

namespace Synetors;

/// <summary>
/// Interface for managing highlighting for series.
/// </summary>
public interface IHighlightingManager
{
    /// <summary>
    /// Starts a highlight (or animated out of a highlight)
    /// </summary>
    /// <param name="info">The highlighting info.</param>
    void StartHighlight(HighlightingInfo info);

    /// <summary>
    /// Ends a highlight (or animated out of a highlight)
    /// </summary>
    /// <param name="info">The highlighting info.</param>
    void EndHighlight(HighlightingInfo info);

    /// <summary>
    /// Clears the highlighting, e.g. when the manager is released.
    /// </summary>
    void Clear();

    /// <summary>
    /// Gets the highlighting info object for a given item or category.
    /// </summary>
    /// <param name="owner">The owner of the highlighting.</param>
    /// <param name="itemsSource">The items source of the item being highlighted.</param>
    /// <param name="startIndex">The index of the item.</param>
    /// <param name="endIndex">The end index if it is a range highlight.</param>
    /// <returns>The appropriate highlighting info.</returns>
    HighlightingInfo GetHighlightingInfo(object owner, IFastItemsSource itemsSource, int startIndex, int endIndex, bool isMarker);

    /// <summary>
    /// Advances the animation process, should be called on every frame while highlighting
    /// is in progress to update the UI.
    /// </summary>
    /// <param name="progress">The progress of the animation.</param>
    /// <returns>Whether the highlighting animation is in progress.</returns>
    bool Tick(double progress);

    /// <summary>
    /// Gets or sets whether a highlighting animation is in progress.
    /// </summary>
    bool InProgress { get; set; }

    /// <summary>
    /// The list of highlighted item sources each of which may involve
    /// double buffered owners. Will be null if IsExclusiveHighlight is false.
    /// </summary>
    List<object> DirtyContexts { get; }

    /// <summary>
    /// Gets whether all are dirty.
    /// </summary>
    bool AllDirty { get; }

    /// <summary>
    /// Gets whether the context of an item being highlighted is the result of a cross context highlight.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns>Whether the context is the result of a cross context highlight.</returns>
    bool IsCrossContextHighlight(object context);

    /// <summary>
    /// Gets whether the context of an item being highlighted should be considered valid.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns>Whether the context is valid.</returns>
    bool IsContextValid(object context);

    /// <summary>
    /// A context object for the highlighting related to the last series hovered.
    /// </summary>
    IExecutionContext ExecutionContext { get; set; }

    /// <summary>
    /// An optional action to call to ask the host animation timer to ensure its running.
    /// </summary>
    Action EnsureAnimator { get; set; }

    /// <summary>
    /// The maximum actual progress that is currently being animated across all highlights.
    /// </summary>
    double MaxHighlightingProgress { get; set; }

    /// <summary>
    /// The sum of the actual progress across all highlights.
    /// </summary>
    double SumHighlightingProgress { get; set; }

    /// <summary>
    /// The maximum actual progress that is currently being animated across all marker highlights.
    /// </summary>
    double MaxMarkerHighlightingProgress { get; set; }

    /// <summary>
    /// The sum of the actual progress across all marker highlights.
    /// </summary>
    double SumMarkerHighlightingProgress { get; set; }

    /// <summary>
    /// Maximum sum of actual progress across all highlights during the lifecycle of a large animation.
    /// </summary>
    double TotalHighWaterMark { get; set; }

    /// <summary>
    /// Last reported value of total highlighting progress.
    /// </summary>
    double TotalHighlightingProgress { get; set; }

    /// <summary>
    /// Whether to retain main shapes during highlighting and for how long.
    /// </summary>
    /// <example>
    /// <para>1 retain all main shapes while highlighting item symbols,</para>
    /// <para>2 let rogue symbols move to detached overlay layers at the end of highlighting while main layer continues to animate.</para>
    /// </example>
    bool RetainMainShapes { get; set; }

    /// <summary>
    /// Whether the graph is fading all other series as a result of series highlighting.
    /// </summary>
    bool IsExclusiveHighlight { get; set; }

    /// <summary>
    /// Number of milliseconds between the last hover end and the start of dismissal of highlighting.
    /// </summary>
    int DismissHighlightDelay { get; set; }
}
