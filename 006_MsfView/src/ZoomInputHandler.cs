using System;

/// <summary>ズーム類 (汎用) クラス</summary>
internal static class ZoomInputHandler {
  /// <summary>修飾キー(Shift、Ctrl)によるズーム処理</summary>
  /// <param name="v">操作対象</param>
  internal static void HandleKeyZoom(ICamera v) {
    // Shift is tested before Control, so holding both zooms out by a normal step, not a large one.
    if(MapCanvas.IsShiftDown()) {
      v.ZoomOut();
    } else
    if(MapCanvas.IsControlDown()) {
      v.ZoomOutLarge();
    } else {
      v.ZoomIn();
    }
  }
  /// <summary>ホイールの回転方向による処理</summary>
  /// <param name="delta">回転方向(0以上で拡大、負で縮小)</param>
  /// <param name="mz">操作対象</param>
  internal static void HandleWheelZoom(int delta, ICamera mz) {
    // A zero delta counts as zoom in.
    if(delta >= 0) {
      // Control wins over Shift here, so holding both gives the large step.
      if(MapCanvas.IsControlDown()) {
        mz.ZoomInLarge();
      } else
      if(MapCanvas.IsShiftDown()) {
        mz.ZoomInLittle();
      } else {
        mz.ZoomIn();
      }
    } else {
      if(MapCanvas.IsControlDown()) {
        mz.ZoomOutLarge();
      } else
      if(MapCanvas.IsShiftDown()) {
        mz.ZoomOutLittle();
      } else {
        mz.ZoomOut();
      }
    }
  }
  /// <summary>縦方向のドラッグ量によるズーム処理</summary>
  /// <param name="dy">ドラッグ量(ピクセル、正で縮小、負で拡大)</param>
  /// <param name="v">操作対象</param>
  internal static void HandleDragZoom(int dy, ICamera v) {
    // Each pixel is one small step, so a 10-pixel drag up zooms in by 1.02 ten times.
    for(int n = 0; n < Math.Abs(dy); n++) {
      if(dy > 0) {
        v.ZoomOutLittle();
      } else {
        v.ZoomInLittle();
      }
    }
  }
}
