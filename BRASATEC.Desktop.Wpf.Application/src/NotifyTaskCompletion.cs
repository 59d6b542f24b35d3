using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage]
    public sealed class NotifyTaskCompletion<TResult> : INotifyPropertyChanged
    {
        public NotifyTaskCompletion(Task<TResult> task)
        {
            Task = task;

            // An already completed task raises no events, so bindings read the final values
            // directly.
            if (!task.IsCompleted)
            {
                // This is not awaited, so the constructor returns at once and notifications come
                // later. The task's own exception is caught inside WatchTaskAsync.
                WatchTaskAsync(task);
            }
        }

        /// <summary>
        /// Gets the task being watched. This property never changes and is never <c>null</c>.
        /// </summary>
        public Task<TResult> Task { get; private set; }
        
        /// <summary>
        /// Gets the result of the task. Returns the default value of <typeparamref name="TResult"/> if the task hasn't 
        /// completed successfully.
        /// </summary>
        public TResult Result => Task.Status == TaskStatus.RanToCompletion ? Task.Result : default;
        
        /// <summary>
        /// Gets the current task status. This property raises a PropertyChanged event.
        /// </summary>
        public TaskStatus Status => Task.Status;
        
        /// <summary>
        /// Gets a value that indicates whether the task has completed. 
        /// This property raises a PropertyChanged event.
        /// </summary>
        public bool IsCompleted => Task.IsCompleted;
        
        /// <summary>
        /// Gets a value that indicates whether the task has not completed.
        /// This property raises a PropertyChanged event.
        /// </summary>
        public bool IsNotCompleted => !Task.IsCompleted;

        /// <summary>
        /// Gets a value that indicates whether the task completed successfully.
        /// This property raises a PropertyChanged event.
        /// </summary>
        public bool IsSuccessfullyCompleted =>
            Task.Status == TaskStatus.RanToCompletion;

        /// <summary>
        /// Gets a value that indicates whether the task has been canceled.
        /// This property raises a PropertyChanged event.
        /// </summary>
        public bool IsCanceled =>
            Task.IsCanceled;

        /// <summary>
        /// Gets a value that indicates whether the task has already raised an exception.
        /// IsFaulted is <c>true</c> when the <see cref="Status"/> is equal to 
        /// <see cref="System.Threading.Tasks.TaskStatus.Faulted"/>. This property raises a PropertyChanged event.
        /// </summary>
        public bool IsFaulted =>
            Task.IsFaulted;

        /// <summary>
        /// Gets the <see cref="System.AggregateException"/> that caused the task to end
        /// prematurely. If the task completed successfully or has not yet thrown any 
        /// exceptions, this will return <c>null</c>.
        /// </summary>
        public AggregateException Exception => Task.Exception;

        /// <summary>
        /// Gets the <see cref="System.Exception"/> that caused the task to end prematurely. If
        /// the task completed successfully or has not yet thrown any exceptions, this will return
        /// <c>null</c>.
        /// </summary>
        public Exception InnerException =>
            Exception?.InnerException;
        
        /// <summary>
        /// Gets a message that describes the exception. 
        /// </summary>
        public string ErrorMessage =>
            InnerException?.Message;

        public event PropertyChangedEventHandler PropertyChanged;

        private async Task WatchTaskAsync(Task task)
        {
            try
            {
                // Without ConfigureAwait, this resumes on the captured synchronization context.
                // When the object is built on the UI thread, PropertyChanged is raised there too.
                await task;
            }
            catch
            {
                //ignore here... the UI will ask to visit the Exception or InnerException
            }

            // The delegate is copied once, so a handler detaching during these calls cannot cause
            // a call on null.
            PropertyChangedEventHandler pc = PropertyChanged;
            if (pc == null)
            {
                return;
            }

            pc(this, new PropertyChangedEventArgs(nameof(Status)));
            pc(this, new PropertyChangedEventArgs(nameof(IsCompleted)));
            pc(this, new PropertyChangedEventArgs(nameof(IsNotCompleted)));

            //TaskCanceledException is special in that it doesn't raise OTHER properties changed
            //all exceptions are normal ones
            if (task.IsCanceled)
            {
                pc(this, new PropertyChangedEventArgs(nameof(IsCanceled)));
            }
            else if (task.IsFaulted)
            {
                pc(this, new PropertyChangedEventArgs(nameof(IsFaulted)));
                pc(this, new PropertyChangedEventArgs(nameof(Exception)));
                pc(this, new PropertyChangedEventArgs(nameof(InnerException)));
                pc(this, new PropertyChangedEventArgs(nameof(ErrorMessage)));
            }
            else
            {
                pc(this, new PropertyChangedEventArgs(nameof(IsSuccessfullyCompleted)));
                pc(this, new PropertyChangedEventArgs(nameof(Result)));
            }
        }
    }
}
