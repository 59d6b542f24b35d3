/*
 * Exposes progress and cancellation as bindable properties for a progress view. Work reports
 * ProgressUpdate values through Progress, and the ThrottledProgress wrapper hands them to
 * ReportProgressUpdate, which sets IsIndeterminate, Value and Status with change notification.
 * CancelCommand and CancellationToken share one token source, so running the command cancels the
 * token given to the work.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Extensions.ParallelAsync;
using BRASATEC.Shared.Progress.Abstractions;

namespace BRASATEC.Desktop.Wpf.Progress
{
    [ExcludeFromCodeCoverage]
    public class ProgressViewModel : BindableBase, IAsyncDisposable
    {
        /// <summary>
        /// Owned by this instance; its Cancel method backs CancelCommand and its Token is what
        /// CancellationToken returns.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        private readonly ThrottledProgress<ProgressUpdate> _progress;

        private bool _isIndeterminate;

        private double _value;

        private string _status = string.Empty;

        public ProgressViewModel()
        {
            _cancellationTokenSource = new();
            CancelCommand = new(_cancellationTokenSource.Cancel);
            _progress = new(ReportProgressUpdate);
        }

        public IProgress<ProgressUpdate> Progress => _progress;

        /// <summary>
        /// Callback handed to the ThrottledProgress wrapper, for example Value 40 gives
        /// IsIndeterminate false and Value 40, while NaN gives IsIndeterminate true and Value reset
        /// to 0.
        /// </summary>
        private void ReportProgressUpdate(ProgressUpdate progressUpdate)
        {
            // Switch to indeterminate mode if progress is NaN, as it indicates indeterminate progress
            if (double.IsNaN(progressUpdate.Value))
            {
                IsIndeterminate = true;
                Value = 0;
            }
            else
            {
                IsIndeterminate = false;
                Value = progressUpdate.Value;
            }

            Status = progressUpdate.Status;
        }

        public CancellationToken CancellationToken => _cancellationTokenSource.Token;

        public DelegateCommand CancelCommand { get; }

        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set => SetProperty(ref _isIndeterminate, value);
        }

        public double Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        /// <summary>
        /// After this runs, reading CancellationToken throws ObjectDisposedException, because Token
        /// on a disposed CancellationTokenSource does.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _cancellationTokenSource?.Dispose();
            await _progress.DisposeAsync();
        }
    }
}
