/// <summary>
/// Gives typed access to one specific camera from any ICamera. Each method returns the argument
/// itself when it already is that camera type. It returns the matching inner camera when the
/// argument is a CameraController, whichever camera is active there. Otherwise it returns null, and
/// a null argument fails both tests and also yields null.
/// </summary>
public static class CameraExtensions
{
    public static ZoomCamera AsPlanar(this ICamera camera)
    {
        if (camera is ZoomCamera zoomCamera) { return zoomCamera; }
        var controller = camera as CameraController;
        if (controller != null) { return controller.Planar; }
        return null;
    }

    public static RotatingCamera AsGlobe(this ICamera camera)
    {
        if (camera is RotatingCamera rotatingCamera) { return rotatingCamera; }
        var controller = camera as CameraController;
        if (controller != null) { return controller.Globe; }
        return null;
    }

    public static OrbitCamera AsOrbit(this ICamera camera)
    {
        if (camera is OrbitCamera orbitCamera) { return orbitCamera; }
        var controller = camera as CameraController;
        if (controller != null) { return controller.Orbit; }
        return null;
    }

    public static ZoomCamera2 AsZoom(this ICamera camera)
    {
        if (camera is ZoomCamera2 zoomCamera) { return zoomCamera; }
        var controller = camera as CameraController;
        if (controller != null) { return controller.Zoom; }
        return null;
    }
}
