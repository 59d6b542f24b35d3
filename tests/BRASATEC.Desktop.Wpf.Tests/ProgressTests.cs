/*
 * Checks that ProgressViewModel applies reports sent to its Progress sink, treating a NaN value as
 * indeterminate with the value set to 0. It also checks that its cancel command cancels the token
 * it exposes.
 */
using System;
using System.Threading;
using BRASATEC.Desktop.Wpf.Progress;
using BRASATEC.Shared.Progress.Abstractions;
using Xunit;

namespace BRASATEC.Desktop.Wpf.Tests
{
    public class ProgressTests
    {
        [Fact]
        public void P33_ProgressViewModelShowsTheLatestUpdateAndCancels()
        {
            var vm = new ProgressViewModel();
            var shown = new ManualResetEventSlim();
            // Reports may be applied later on another thread, so the test waits for the Status
            // change.
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(vm.Status) && vm.Status == "half") shown.Set(); };

            vm.Progress.Report(new ProgressUpdate(0.5, "half"));
            Assert.True(shown.Wait(5000));
            Assert.Equal(0.5, vm.Value);
            Assert.False(vm.IsIndeterminate);

            shown.Reset();
            // The first handler stays attached but ignores "busy".
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(vm.Status) && vm.Status == "busy") shown.Set(); };
            vm.Progress.Report(new ProgressUpdate(double.NaN, "busy"));
            Assert.True(shown.Wait(5000));
            Assert.True(vm.IsIndeterminate);
            Assert.Equal(0, vm.Value);

            ((System.Windows.Input.ICommand)vm.CancelCommand).Execute(null);
            Assert.True(vm.CancellationToken.IsCancellationRequested);
        }
    }
}
