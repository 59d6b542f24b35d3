/*
 * Round-trips utilities through the binary aggregate and individual file formats. Each test writes
 * a file from an in-memory source, reads it back with the matching provider, and compares the
 * utilities, the None flag and the restored attribute model, deleting the file in a finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Utilities.Providers.Aggregate.Binary;
using BRASATEC.Analysis.Utilities.Providers.Individual.Binary;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using Xunit;

namespace BRASATEC.Shared.Tests
{
    public class UtilityProviderTests
    {
        [Fact]
        public async Task B24_AggregateUtilitiesRoundTripThroughABinaryFile()
        {
            // Four model utilities plus the None parameter make five values, and the None flag is
            // set to true.
            var source = new MemoryUtilities(new Dictionary<string, double[]> { ["all"] = new[] { -1.0, 0.25, 0.75, -0.5, 2.0 } }, true);
            string file = MemoryUtilities.TempFile();
            try
            {
                await BinaryFileAggregateUtilitiesProvider.CreateAsync(file, source);
                var read = new BinaryFileAggregateUtilitiesProvider(file);

                // An aggregate file holds a single record, so the null id reads it.
                var record = await read.GetUtilitiesAsync(null, CancellationToken.None);
                Assert.Equal(new[] { -1.0, 0.25, 0.75, -0.5, 2.0 }, record.Utilities);
                Assert.True(read.ContainsNoneParameter);
                Assert.Equal(2, read.Model.Count);
                // The price attribute's labels, values, price flag and linear coding must all
                // survive the file, not only the utilities.
                Assert.Equal("$20", read.Model[1][1].Label);
                Assert.Equal(20, read.Model[1][1].Value);
                Assert.True(read.Model[1].IsPrice);
                Assert.Equal(AttributeCodingMethod.Numerical_Linear, read.Model.AttributeCodingMethods[1]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task B25_IndividualUtilitiesAreReadBackByRespondentId()
        {
            var source = new MemoryUtilities(new Dictionary<string, double[]>
            {
                ["r1"] = new[] { 1.0, 0, -1, 0.5 },
                ["r2"] = new[] { -2.0, 1, 1, -0.25 },
            }, false);
            string file = MemoryUtilities.TempFile();
            try
            {
                await BinaryFileIndividualUtilitiesProvider.CreateAsync(file, source);
                // The individual provider is disposable, so the reader is scoped with using before
                // the file is deleted.
                using (var read = new BinaryFileIndividualUtilitiesProvider(file))
                {
                    Assert.Equal(new[] { "r1", "r2" }, await read.GetRespondentIdsAsync(CancellationToken.None));
                    var r2 = await read.GetUtilitiesAsync("r2", CancellationToken.None);
                    Assert.Equal(new[] { -2.0, 1, 1, -0.25 }, r2.Utilities);
                    // The source's fixed fit of 0.5 is stored per record.
                    Assert.Equal(0.5, r2.Fit);
                    // Reading the same id twice returns the same record instance.
                    Assert.Same(r2, await read.GetUtilitiesAsync("r2", CancellationToken.None));
                    Assert.False(read.ContainsNoneParameter);
                    Assert.Equal("Brand", read.Model[0].Label);
                    Assert.Equal(3, read.Model[0].Count);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
