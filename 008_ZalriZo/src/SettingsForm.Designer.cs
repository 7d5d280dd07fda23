/// <summary>
/// The controls of the settings form that its code reads and its designer half declares.
/// </summary>
internal partial class SettingsForm
{
	private CheckButton _enable_lr_drag_check;
	private SpinInput _draw_points_vbo_size;
	private SpinInput _vbo_cache_size;
	private SpinInput _mem_cache_size;
	private ColorButton _timeline1_color;
	private ColorButton _timeline2_color;
	private ColorButton _timeline3_color;
	private ColorButton _timeline4_color;
	private ColorButton _timeline5_color;
	private ColorButton _timeline6_color;
	private ColorButton _timeline7_color;
	private ColorButton _timeline8_color;
}
