/*
 * Provides a module Register entry point whose body leaves the given context untouched.
 */
using System.Runtime.CompilerServices;

using Synetors.Framework.Serialization;

namespace Synetors.Controls.Description {
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class NumberAbbreviatorDescriptionModule {
        public static void Register(TypeDescriptionContext context) {
        }
    }
}
