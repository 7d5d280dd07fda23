/*
 * Declares the view-side contracts: camera operations (fit-all, zoom, rotate, pan, north-up) over
 * a size provider, mouse tools that report a mode and raise a change event, drawable surfaces with
 * an overlay paint event, and layers drawn onto a Graphics. The enums name camera kinds, mouse
 * modes, screen modes, tool commands and combinable draw flags, and CodePair is the code/length
 * record the inflater fills.
 */
using System;

public interface CameraSource {
    ZoomCamera Camera {
        get;
    }
    ArcballNavigator CameraAction {
        get;
    }
}
public enum ScreenMode {
    Windowed,
    Fullscreen
}
public interface ICamera {
    ISizeProvider View {
        get;
        set;
    }
    CameraKind CameraType {
        get;
    }

    void Resize();
    void AllView();
    void ZoomIn();
    void ZoomOut();
    void ZoomInLittle();
    void ZoomOutLittle();
    void ZoomInLarge();
    void ZoomOutLarge();
    void RotateLeft();
    void RotateRight();
    void RotateUp();
    void RotateDown();
    void NorthUp();
    void PanLeft();
    void PanRight();
    void PanUp();
    void PanDown();
}
/// <summary>
/// Members a through e are aliases with the same values as Planar through Other, so a == Planar and
/// casts or comparisons cannot tell them apart.
/// </summary>
public enum CameraKind {
    Planar,
    Globe,
    Orbit,
    Zoom,
    Other,
    a = Planar,
    b = Globe,
    c = Orbit,
    d = Zoom,
    e = Other
}
public interface IMouseTool {
    event EventHandler MouseModeChanged;
    MouseMode MouseMode {
        get;
    }

    void CancelAction();
    void ZoomCenter();
    void ZoomWindow();
    void Pan();
}
/// <summary>
/// a through e mirror None through Rotate, and Move is a third name for None with value 0, so a
/// switch cannot have separate cases for Move and None.
/// </summary>
public enum MouseMode {
    None,
    ZoomCenter,
    ZoomWindow,
    Pan,
    Rotate,
    a = None,
    b = ZoomCenter,
    c = ZoomWindow,
    d = Pan,
    e = Rotate,
    Move = None
}
/// <summary>
/// Pairs a Huffman code with its bit length; ReadDynamicTables in the inflater fills only Length
/// before passing the array to ay.d.
/// </summary>
internal struct CodePair {
    public int Code;
    public int Length;
}
public interface ISizeProvider {
    int Width {
        get;
    }
    int Height {
        get;
    }
}
public interface IDrawable {
    event EventHandler<DrawEventArgs<System.Drawing.Graphics>> OverlayPaint;
    IMouseTool Action {
        get;
        set;
    }
    System.Drawing.Point MouseLocation {
        get;
    }

    void Draw();
    void DrawOverlay();
}
public interface ILayer {
    bool DrawFinished {
        get;
    }

    void Draw(System.Drawing.Graphics graphics, int times, int viewHeight);
}
public enum ToolCommand {
    Open,
    Save,
    Close,
    Print,
    Copy,
    Paste,
    Undo,
    Redo,
    Zoom,
    Pan,
    Rotate,
    Reset
}
/// <summary>
/// Values 1 through 32 are single bits, and the combined members are their sums, e.g. GridShadow 9
/// = Grid 1 | Shadow 8 and LabelsFill 36 = Labels 4 | Fill 32.
/// </summary>
[Flags]
public enum DrawFlags {
    Grid = 1,
    Border = 2,
    Labels = 4,
    Shadow = 8,
    Outline = 16,
    Fill = 32,
    GridShadow = 9,
    BorderShadow = 10,
    ShadowLabels = 12,
    GridOutline = 17,
    BorderOutline = 18,
    LabelsOutline = 20,
    GridFill = 33,
    BorderFill = 34,
    LabelsFill = 36
}
