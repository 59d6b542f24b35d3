/*
 * Pool contract set up through Create, Activate, Disactivate and Destroy callbacks, plus a Clear
 * method.
 */
using System;

namespace Synetors
{
    public interface IPool<T>
    {
        Func<T> Create { get; set; }
        Action<T> Disactivate { get; set; }
        Action<T> Activate { get; set; }
        Action<T> Destroy { get; set; }
        void Clear();
    }
}
