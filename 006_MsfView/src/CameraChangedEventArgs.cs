/*
 * Carries the camera kind before and after a camera switch, plus a scale value. The two kinds are
 * fixed at construction. Scale has a public setter, so any holder of the arguments can still
 * change it after the event is created.
 */
using System;

public class CameraChangedEventArgs : EventArgs
{
    private readonly CameraKind fromCamera;

    private readonly CameraKind toCamera;

    private double scale;

    public CameraChangedEventArgs(CameraKind fromCamera, CameraKind toCamera, double scale)
    {
        this.fromCamera = fromCamera;
        this.toCamera = toCamera;
        this.Scale = scale;
    }

    public CameraKind FromCamera
    {
        get
        {
            return this.fromCamera;
        }
    }

    public CameraKind ToCamera
    {
        get
        {
            return this.toCamera;
        }
    }

    public double Scale
    {
        get
        {
            return this.scale;
        }
        set
        {
            this.scale = value;
        }
    }
}
