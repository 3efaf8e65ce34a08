/*
 * Implementers expose a settable slot index and a settable in-use flag.
 */
using System;

namespace mm.Performance
{
    public interface IPoolable
    {
        int Index { get; set; }
        bool Used { get; set; }
    }
}
