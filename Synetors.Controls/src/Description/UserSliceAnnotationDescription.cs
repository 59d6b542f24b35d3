/*
 * A concrete slice annotation description that adds no properties of its own. It inherits every
 * shape-annotation setting and replaces only the Type name and its alias with
 * "UserSliceAnnotation".
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Windows;
    using Synetors;
    using System;
    [DontObfuscate, DontHide]
    public class UserSliceAnnotationDescription : UserShapeAnnotationDescription
    {
        public override string Type{ get { return "UserSliceAnnotation"; } }
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "UserSliceAnnotation";
    }
}
#pragma warning restore 1591
