using System;
using System.Windows.Input;

namespace Synetors;

/// <summary>
/// Represents a class that provides animation frame ticks. This interface is replacement for the ITickBodyTime.
/// </summary>
public interface ITickProvider
{
    /// <summary>
    /// Sets up animation frame ticks, returns a random token and calls the provided callback on each frame.
    /// </summary>
    /// <param name="callback"></param>
    /// <returns>A random token from the ticks provider.</returns>
    int SetupTicking(Action callback);

    /// <summary>
    /// Request a new frame from the animation frame host.
    /// </summary>
    /// <param name="id"></param>
    void RequestFrame(int id);

    /// <summary>
    /// Clears up any ticking set-up resources.
    /// </summary>
    void TeardownTicking(int id);
}

/// Interface representing an interactive tool.
public interface ITool
{
    /// <summary>
    /// The overload with the mouse event lets a tool decide based on which button and where the
    /// click happened.
    /// </summary>
    bool CanStart();

    bool CanStart(MouseButtonEventArgs e);

    void Start();

    void KeyDown();

    void KeyUp();

    void MouseMove();

    void MouseLeftButtonDown(MouseButtonEventArgs e);

    void MouseLeftButtonUp(MouseButtonEventArgs e);

    void OnMouseLeftButtonDoubleClick();

    void Stop();
}
