using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Synetors.ColorTuner;
using VSLangProj;
using Xunit;

namespace Synetors.Misc.Tests
{
    public class ColorTunerTests
    {
        // Only references of suite version 12.1 on count; versions compare as numbers (as strings,
        // "9.2" came after "12.1" and "100.1" before it).
        [Theory]
        [InlineData("100.1.0.0", true)]
        [InlineData("9.2.20092.1000", false)]
        public void S148_SuiteReferencesCountFromVersion12_1ComparedAsNumbers(string version, bool taken)
        {
            Reference reference = Fake<Reference>(name => name == "get_Identity" ? "SynetorsWPF4.Controls.Grids.v" + version : (object)version);
            References references = Fake<References>(name => new[] { reference }.GetEnumerator());
            VSProject project = Fake<VSProject>(name => references);

            ColorTunerUtils.GetValidSynetorsAssemblies(project, out IEnumerable<SynetorsAssemblyInfo> assemblies, out _, out _);

            Assert.Equal(taken, assemblies.Any());
        }

        /// <summary>
        /// An object of a Visual Studio interface that answers each call, by member name, from the test.
        /// </summary>
        private static T Fake<T>(Func<string, object> answer)
        {
            T fake = DispatchProxy.Create<T, FakeProxy>();
            ((FakeProxy)(object)fake).Answer = answer;
            return fake;
        }

        public class FakeProxy : DispatchProxy
        {
            internal Func<string, object> Answer;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                return Answer(method.Name);
            }
        }
    }
}
