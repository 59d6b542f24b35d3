/*
 * Exposes one static, settable Operators list, built for DateTime, for shared access.
 */
using System;
using WpfApp3.Operations;

namespace WpfApp3
{
    public static class kacke
    {
        public static Operators Operators { get; set; } = new Operators(OperatorType.DateTime);
    }

}
