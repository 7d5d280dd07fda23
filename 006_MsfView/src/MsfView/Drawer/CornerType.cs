/*
 * Names four corner placements for a drawer element, plus Hide.
 */
namespace MsfView.Drawer {
    public enum CornerType {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
        Hide
    }
}
