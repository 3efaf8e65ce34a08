/*
 * Event data holding the signed mouse wheel change between polls.
 */
#region Usings

using System;

#endregion

namespace mm.Input
{
    public class ScrollWheelEventArgs : EventArgs
    {
        #region Fields

        public float ScrollWheelDelta;

        #endregion
    }
}
