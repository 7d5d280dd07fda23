/*
 * Pushes rendering state from the current session into OpenGL uniforms at fixed explicit
 * locations, which have to match those the shaders declare. ApplyMode writes the color mode and
 * then the matching ramp into shared count, position and color slots; UploadEntries fills the time
 * range slots through EntryUniformWriter; the other methods each set one group of uniforms. Each
 * call writes into whichever program is currently in use. Session is read again from
 * AppState2.Locale on every access.
 */
using System;
using GL = OpenTK.Graphics.OpenGL4.GL;
using CellCollection = MsfView.Camera;
using ChunkBounds = Msf.Geometry.Point3;
using PlanarPoint = Msf.Geometry.Point;

internal static class UniformUploader {
	/// <summary>
	/// Ramp positions occupy locations 32 to 63 and colors start at 64, so 32 position slots fit
	/// before the colors.
	/// </summary>
	const int ColorTypeLocation = 30;
	const int RampCountLocation = 31;
	const int RampPositionLocation = 32;
	const int RampColorLocation = 64;
	/// <summary>
	/// Range slots run from 101; the writer allows up to 69 ranges, so the last lands at 169, just
	/// below EchoFlagsLocation.
	/// </summary>
	const int RangeCountLocation = 100;
	const int RangeLocation = 101;

	const int EchoFlagsLocation = 170;
	const int MirrorFlagsLocation = 171;
	/// <summary>
	/// Eight consecutive vec4 slots, 172 to 179, hold 32 scan flags.
	/// </summary>
	const int ScanFlagsLocation = 172;

	const int VectorLocation = 180;
	const int ScalarLocation = 181;
	const int OffsetLocation = 182;
	const int MarkerLocation = 190;
	const int MarkerSizeLocation = 191;
	const int CursorScaleLocation = 200;
	const int CursorPositionLocation = 201;

	const int CursorVisibleLocation = 203;

	/// <summary>
	/// These share locations 190 and 191 with MarkerLocation and MarkerSizeLocation, so
	/// UploadPointRadius writes those same uniforms.
	/// </summary>
	const int PointLocation = 190;
	const int PointRadiusLocation = 191;

	private static ProjectSession Session => AppState2.Locale;

	/// <summary>
	/// Subtracting the center in double before narrowing to float keeps precision for large
	/// absolute coordinates.
	/// </summary>
	internal static void UploadRelativePosition(CellCollection cells, in ChunkBounds position) {
		GL.Uniform3(21,
			(float)(position.X - cells.Center.X),
			(float)(position.Y - cells.Center.Y),
			(float)(position.Z - cells.Center.Z));
	}

	internal static void ApplyMode(ColorType type) {
		DisplaySettings settings = Session.Statistics;
		double baseHeight = Session.PrimaryScan.Extent.MinZ;

		// The mode is written first; types without a case upload nothing else and leave earlier
		// ramp uniforms as they were.
		GL.Uniform1(ColorTypeLocation, (int)type);

		switch (type) {
			default:
				return;
			case ColorType.Height:
				// Height limits are shifted by the primary scan's MinZ so ramp positions are
				// relative to that minimum.
				UploadHeightRamp((float)(settings.HeightColorRampRangeMin - baseHeight), (float)(settings.HeightColorRampRangeMax - baseHeight));
				return;
			case ColorType.Reflectivity:
				UploadReflectivityRamp((float)(settings.ReflectivityRangeMin), (float)(settings.ReflectivityRangeMax));
				return;
			case ColorType.ScnFile:
				UploadScnFileColors();
				return;
			case ColorType.Timeline:
				UploadTimelineColors();
				return;
			case ColorType.EchoNo:
				UploadEchoColors();
				return;
			case ColorType.MirrorNo:
				UploadMirrorColors();
				return;
			case ColorType.ScanAngle:
				UploadAngleRamp();
				return;
			case ColorType.Pdop:
				UploadPdopRamp();
				return;
		}
	}

	internal static void UploadEntries(DisplayRangeList list, ColorType type) {
		switch (list) {
			default:
				return;
			case DisplayRangeList.All: {
					// Outside the timeline mode, All writes count -1 and no ranges; otherwise
					// every segment is written, followed by the log span.
					if (type != ColorType.Timeline) {
						GL.Uniform1(RangeCountLocation, -1);
						return;
					}

					EntryUniformWriter writer = new EntryUniformWriter();

					foreach (SegmentRange segment in Session.Segments.Items) {
						writer.AddEntry(segment, true);
					}

					writer.Flush(true);
					break;
				}
			case DisplayRangeList.Enabled: {
					var writer = new EntryUniformWriter();

					foreach (SegmentRange segment in Session.Segments.Items) {
						// Disabled segments still take a slot, written as (0, 0), so slot numbers
						// stay equal to segment positions, which the ShowIndex comparison relies
						// on.
						writer.AddEntry(segment, segment.IsEnabled);
					}

					writer.Flush(false);
					break;
				}
			case DisplayRangeList.Selected: {
					var writer = new EntryUniformWriter();

					foreach (SegmentRange segment in Session.Segments.Items) {
						// Only the segment reference-equal to the tracker's selection is written,
						// and none while a new adjustment is in progress.
						bool selected = !AppState2.Tracker.IsNewAdjustment && ReferenceEquals(segment, AppState2.Tracker.Selected);

						writer.AddEntry(segment, selected);
					}

					writer.Flush(false);
					break;
				}
		}
	}

	internal static void UploadIntegerStyle() {
		DisplaySettings settings = Session.Statistics;

		// Each boolean becomes 0 or 1 for the integer vec4 uniforms.
		GL.Uniform4(EchoFlagsLocation, Convert.ToInt32(settings.Echo1), Convert.ToInt32(settings.Echo2), Convert.ToInt32(settings.Echo3), Convert.ToInt32(settings.Echo4));
		GL.Uniform4(MirrorFlagsLocation, Convert.ToInt32(settings.Mirror1), Convert.ToInt32(settings.Mirror2), Convert.ToInt32(settings.Mirror3), Convert.ToInt32(settings.Mirror4));

		// scan steps by 4, so scan / 4 picks slots 172 to 179 and each holds flags scan to scan +
		// 3.
		for (int scan = 0; scan < 32; scan += 4) {
			GL.Uniform4(ScanFlagsLocation + scan / 4, Convert.ToInt32(settings.GetScanFlag(scan)), Convert.ToInt32(settings.GetScanFlag(scan + 1)), Convert.ToInt32(settings.GetScanFlag(scan + 2)), Convert.ToInt32(settings.GetScanFlag(scan + 3)));
		}
	}

	/// <summary>
	/// Shares VectorLocation with UploadVector3; whichever runs last sets the value.
	/// </summary>
	internal static void UploadScale() {
		GL.Uniform3(VectorLocation,
			(float)Session.MountOffsetX,
			(float)Session.MountOffsetY,
			(float)Session.MountOffsetZ);
	}

	internal static void UploadVector3(double x, double y, double z) {
		GL.Uniform3(VectorLocation,
			(float)x,
			(float)y,
			(float)z);
	}

	internal static void UploadScalar(double value) {
		GL.Uniform1(ScalarLocation, (float)value);
	}

	internal static void UploadCenteredOffset(int value) {
		// For value 30 this writes 45 - 15 = 30; for 90 it writes 0.
		GL.Uniform1(OffsetLocation, (float)(45d - value / 2d));
	}

	internal static void UploadCursor(in ChunkBounds center, in LayerSettings layer) {
		// A null layer or non-positive Scale writes scale 0 and returns, leaving the position,
		// size and visibility uniforms as they were.
		if(layer != null && layer.Scale > 0) {
			GL.Uniform1(CursorScaleLocation, (float)layer.Scale);
			GL.Uniform2(CursorPositionLocation,
				(float)(layer.Origin.Position.X - center.X),
				(float)(layer.Origin.Position.Y - center.Y));
		} else {
			GL.Uniform1(CursorScaleLocation, 0f);
			return;
		}

		GL.Uniform2(202, (float)layer.Origin.Size.X, (float)layer.Origin.Size.Y);
		GL.Uniform1(CursorVisibleLocation, layer.IsVisible ? 1 : 0);
	}

	internal static void UploadPointRadius(in PlanarPoint point, double radius) {
		GL.Uniform2(PointLocation, (float)point.X, (float)point.Y);
		GL.Uniform1(PointRadiusLocation, (float)radius);
	}

	private static void UploadHeightRamp(float min, float max) {
		var ramp = Session.Statistics.Subview1Options;

		GL.Uniform1(RampCountLocation, ramp.Entries.Count);

		int index = 0;

		foreach (var entry in ramp.Entries) {
			var color = entry.Color;

			// Each entry's Position is lerped between min and max, so ramp positions share the
			// units of the range passed in.
			GL.Uniform1(RampPositionLocation + index, (float)MathUtil.Lerp(min, max, entry.Position));
			// Color channels are divided by 256 and alpha is fixed at 1.
			GL.Uniform4(RampColorLocation + index, color.RedValue / 256f, color.GreenValue / 256f, color.BlueValue / 256f, 1f);

			index++;
		}
	}

	private static void UploadReflectivityRamp(float min, float max) {
		var ramp = Session.Statistics.Subview2Options;

		GL.Uniform1(RampCountLocation, ramp.Entries.Count);

		int index = 0;

		foreach (var entry in ramp.Entries) {
			var color = entry.Color;

			GL.Uniform1(RampPositionLocation + index, (float)MathUtil.Lerp(min, max, entry.Position));
			GL.Uniform4(RampColorLocation + index, color.RedValue / 256f, color.GreenValue / 256f, color.BlueValue / 256f, 1f);

			index++;
		}
	}

	private static void UploadScnFileColors() {
		// Eight fixed slots at positions 0 to 7, each paired with one color from the settings.
		GL.Uniform1(RampCountLocation, 8);

		for (int index = 0; index < 8; index++) {
			GL.Uniform1(RampPositionLocation + index, (float)index);
		}

		DisplaySettings settings = Session.Statistics;
		GL.Uniform4(RampColorLocation, settings.ScnFile1Color);
		GL.Uniform4(RampColorLocation + 1, settings.ScnFile2Color);
		GL.Uniform4(RampColorLocation + 2, settings.ScnFile3Color);
		GL.Uniform4(RampColorLocation + 3, settings.ScnFile4Color);
		GL.Uniform4(RampColorLocation + 4, settings.ScnFile5Color);
		GL.Uniform4(RampColorLocation + 5, settings.ScnFile6Color);
		GL.Uniform4(RampColorLocation + 6, settings.ScnFile7Color);
		GL.Uniform4(RampColorLocation + 7, settings.ScnFile8Color);
	}

	private static void UploadTimelineColors() {
		GL.Uniform1(RampCountLocation, 8);

		for (int index = 0; index < 8; index++) {
			GL.Uniform1(RampPositionLocation + index, (float)index);
		}

		DisplaySettings settings = Session.Statistics;
		GL.Uniform4(RampColorLocation, settings.Timeline1Color);
		GL.Uniform4(RampColorLocation + 1, settings.Timeline2Color);
		GL.Uniform4(RampColorLocation + 2, settings.Timeline3Color);
		GL.Uniform4(RampColorLocation + 3, settings.Timeline4Color);
		GL.Uniform4(RampColorLocation + 4, settings.Timeline5Color);
		GL.Uniform4(RampColorLocation + 5, settings.Timeline6Color);
		GL.Uniform4(RampColorLocation + 6, settings.Timeline7Color);
		GL.Uniform4(RampColorLocation + 7, settings.Timeline8Color);
	}

	private static void UploadEchoColors() {
		GL.Uniform1(RampCountLocation, 4);

		for (int index = 0; index < 4; index++) {
			// Positions start at 1, so echo number n falls on slot n - 1.
			GL.Uniform1(RampPositionLocation + index, (float)(index + 1));
		}

		DisplaySettings settings = Session.Statistics;
		GL.Uniform4(RampColorLocation + 0, settings.EchoNo1Color);
		GL.Uniform4(RampColorLocation + 1, settings.EchoNo2Color);
		GL.Uniform4(RampColorLocation + 2, settings.EchoNo3Color);
		GL.Uniform4(RampColorLocation + 3, settings.EchoNo4Color);
	}

	private static void UploadMirrorColors() {
		GL.Uniform1(RampCountLocation, 4);

		for (int index = 0; index < 4; index++) {
			GL.Uniform1(RampPositionLocation + index, (float)(index + 1));
		}

		DisplaySettings settings = Session.Statistics;
		GL.Uniform4(RampColorLocation + 0, settings.MirrorNo1Color);
		GL.Uniform4(RampColorLocation + 1, settings.MirrorNo2Color);
		GL.Uniform4(RampColorLocation + 2, settings.MirrorNo3Color);
		GL.Uniform4(RampColorLocation + 3, settings.MirrorNo4Color);
	}

	private static void UploadAngleRamp() {
		var ramp = Session.Statistics.CrossSectionOptions;

		GL.Uniform1(RampCountLocation, ramp.Entries.Count);

		// A single entry gets step 0 to avoid dividing by zero; otherwise entries span 0 to 45
		// degrees in radians evenly, so four entries give about 0, 0.262, 0.524 and 0.785.
		float step = ramp.Entries.Count == 1
			? 0f
			: (float)(MathUtil.ToRadians(45d) / (ramp.Entries.Count - 1));

		int index = 0;

		foreach (var entry in ramp.Entries) {
			var color = entry.Color;

			GL.Uniform1(RampPositionLocation + index, index * step);
			GL.Uniform4(RampColorLocation + index, color.RedValue / 256f, color.GreenValue / 256f, color.BlueValue / 256f, 1f);

			index++;
		}
	}

	private static void UploadPdopRamp() {
		var ramp = Session.Statistics.MapOptions;

		GL.Uniform1(RampCountLocation, ramp.Entries.Count);

		float position = Session.Statistics.PdopRangeMax;

		// Entries are written back to front: the first goes to the last slot at PdopRangeMax and
		// positions fall by step. With three entries, min 1 and max 5, step is 2 and slots 0, 1, 2
		// get 1, 3, 5 from the third, second and first entries, keeping slot positions ascending.
		int index = ramp.Entries.Count - 1;
		float step = index == 0 ? 0f : (Session.Statistics.PdopRangeMax - Session.Statistics.PdopRangeMin) / index;

		foreach (var entry in ramp.Entries) {
			var color = entry.Color;

			GL.Uniform1(RampPositionLocation + index, position);
			GL.Uniform4(RampColorLocation + index, color.RedValue / 256f, color.GreenValue / 256f, color.BlueValue / 256f, 1f);

			index--;

			position -= step;
		}
	}

	/// <summary>
	/// Writes one time range per call into consecutive slots from RangeLocation, with index as the
	/// next free slot; Flush appends extra ranges and then writes the final count, so it must
	/// follow all AddEntry calls.
	/// </summary>
	private class EntryUniformWriter {
		private int index;

		internal void AddEntry(SegmentRange segment, bool enabled) {
			// Stops after slot 66, leaving slots 67 and 68 for the two ranges Flush can add.
			if (index > 66) {
				return;
			}

			// The slot at the tracker's ShowIndex gets the range being edited instead of its
			// segment, whether or not that segment is enabled; other disabled slots are written as
			// (0, 0).
			if (enabled && AppState2.Tracker.ShowIndex != index) {
				WriteRange(segment);
			} else if (AppState2.Tracker.ShowIndex == index) {
				WriteRange(AppState2.Tracker.EditingRange);
			} else {
				GL.Uniform2(RangeLocation + index, 0f, 0f);
			}

			index++;
		}

		internal void Flush(bool includeLog) {
			// A new adjustment's editing range is appended after the segment slots.
			if (AppState2.Tracker.IsNewAdjustment) {
				WriteRange(AppState2.Tracker.EditingRange);
				index++;
			}

			if (includeLog) {
				// The log start and end times form one more range, appended last.
				SegmentRange range = new SegmentRange(true, Session.ProjectData.LogStartTime, Session.ProjectData.LogEndTime);
				WriteRange(range);
				index++;
			}

			GL.Uniform1(RangeCountLocation, index);
		}

		private void WriteRange(SegmentRange range) {
			// Ticks are made relative to the first index entry's time in long arithmetic before
			// the float cast, so large tick counts keep their differences.
			long originTicks = Session.Index.First.Value.Time;

			GL.Uniform2(RangeLocation + index, (float)(range.StartTicks - originTicks), (float)(range.EndTicks - originTicks));
		}
	}
}
