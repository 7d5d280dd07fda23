/*
 * Draws a list of layers onto a fixed-size 24-bit bitmap, one frame at a time. On each frame,
 * every layer draws with the frame number and the surface height, and rendering counts as finished
 * only when every layer reports DrawFinished. Frames are advanced either by a timer, when
 * FrameInterval is positive, or by a synchronous loop in RenderUntilFinished. StartAnimation
 * resets the frame to 0, which clears the bitmap to the background colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public class RenderSurface : ISizeProvider, IDisposable
{
    private readonly Timer frameTimer = new Timer();

    private readonly List<ILayer> layers = new List<ILayer>();

    private readonly Bitmap surface;

    private bool disposed;

    /// <summary>
    /// Set only when a positive interval has been assigned. While it is false, FrameInterval reads
    /// as 0 and StartAnimation leaves the timer alone.
    /// </summary>
    private bool timerEnabled;

    private int frame;

    private bool isFinished;

    private Color backgroundColor = Color.White;

    public Color BackgroundColor
    {
        get
        {
            return backgroundColor;
        }
        set
        {
            backgroundColor = value;
        }
    }

    public Bitmap Surface => surface;

    public int FrameInterval
    {
        get
        {
            if (!timerEnabled)
            {
                return 0;
            }

            return frameTimer.Interval;
        }
        set
        {
            // A positive value only sets the interval, and the timer starts in StartAnimation.
            // Zero or a negative value stops the timer.
            if (value > 0)
            {
                this.frameTimer.Interval = value;
                timerEnabled = true;
                return;
            }

            this.frameTimer.Stop();
            timerEnabled = false;
        }
    }

    public bool IsFinished
    {
        get
        {
            return this.isFinished;
        }
        private set
        {
            this.isFinished = value;
        }
    }

    public int Width => surface.Width;

    public int Height => surface.Height;

    public RenderSurface(int width, int height)
    {
        surface = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        frameTimer.Tick += OnTimerTick;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    public void AddLayer(ILayer drawer)
    {
        layers.Add(drawer);
    }

    public void RemoveLayer(ILayer drawer)
    {
        layers.Remove(drawer);
    }

    public void RenderUntilFinished()
    {
        // Runs synchronously and does not return while any layer stays unfinished. If called
        // before StartAnimation, frames begin at 1, so the background is never cleared.
        while (!IsFinished)
        {
            OnTimerTick(null, null);
        }
    }

    public void StartAnimation()
    {
        // Resetting to 0 makes the first frame clear the surface. Stop followed by Start restarts
        // the interval count.
        frame = 0;
        if (timerEnabled)
        {
            frameTimer.Stop();
            frameTimer.Start();
        }

        RenderFrame();
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                // Only the timer and bitmap are disposed, and the layers in the list are left to
                // the caller.
                frameTimer.Dispose();
                surface.Dispose();
            }

            disposed = true;
        }
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
        // After rendering finishes, ticks do nothing, but the timer keeps running.
        if (!IsFinished)
        {
            frame++;
            RenderFrame();
        }
    }

    private void RenderFrame()
    {
        // The frame is first assumed finished, and any layer that is not done clears the flag.
        // With no layers, the first frame finishes at once.
        IsFinished = true;
        using (Graphics graphics = Graphics.FromImage(surface))
        {
            if (frame == 0)
            {
                // Later frames draw over the previous content, so layers can build up the image
                // across frames.
                graphics.Clear(BackgroundColor);
            }

            foreach (ILayer item in layers)
            {
                item.Draw(graphics, frame, surface.Height);
                if (!item.DrawFinished)
                {
                    IsFinished = false;
                }
            }
        }
    }
}
