/// <summary>
/// Holds a hit search's outcome: the hit index, the hit object and two distances. Reset sets no hit
/// (index -1) and both distances to double.MaxValue.
/// </summary>
public class HitState
{
	private readonly ICamera _View;

	private readonly bool _Flag;

	private double _Distance;

	private double _SecondDistance;

	private int _HitIndex;

	private object _HitObject;

	public int HitIndex
	{
		get
		{
			return _HitIndex;
		}
		private set
		{
			_HitIndex = value;
		}
	}

	public object HitObject
	{
		get
		{
			return _HitObject;
		}
		private set
		{
			_HitObject = value;
		}
	}

	public void Reset()
	{
		HitIndex = -1;
		HitObject = null;
		_Distance = double.MaxValue;
		_SecondDistance = double.MaxValue;
	}
}
