/*
 * Raises BeginInitialized and EndInitialized when BeginInit and EndInit are called, so other code
 * can hook into those points.
 */
using System;
using System.ComponentModel;

public sealed class InitializationTracker:Component,ISupportInitialize
{
    public event EventHandler BeginInitialized;
    public event EventHandler EndInitialized;

    #region ISupportInitialize
    void System.ComponentModel.ISupportInitialize.BeginInit()
    {
        // The handler is copied to a local first so an unsubscribe between the null check and the
        // call cannot leave a null delegate.
        EventHandler eh = BeginInitialized;
        if (eh != null)
            eh(this, EventArgs.Empty);
    }

    void System.ComponentModel.ISupportInitialize.EndInit()    {
        EventHandler eh = EndInitialized;
        if (eh != null)
            eh(this, EventArgs.Empty);
    }
    #endregion
}
