// Stand-in for DOTween's enums and callback delegates (Ease, LoopType, RotateMode, PathType, PathMode, TweenCallback, DOGetter, DOSetter).
namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// The curves a tween's progress runs through; EaseManager evaluates them.
	/// </summary>
	public enum Ease
	{
		Linear,
		InQuad,
		OutQuad,
		InOutQuad,
		InOutQuint,
		InExpo,
		OutExpo,
		InOutExpo,
		InBack,
		OutBack,
		InOutBack,
		InBounce,
		OutBounce,
		InOutFlash
	}

	/// <summary>
	/// Restart jumps back to the start at each loop; Yoyo runs every other loop backwards.
	/// </summary>
	public enum LoopType
	{
		Restart,
		Yoyo
	}

	/// <summary>
	/// Fast takes the shortest way to the target angles; the Add modes add the angles to the start
	/// rotation around the parent's axes (World) or the object's own axes (Local).
	/// </summary>
	public enum RotateMode
	{
		Fast,
		WorldAxisAdd,
		LocalAxisAdd
	}

	public enum PathType
	{
		Linear,
		CatmullRom
	}

	/// <summary>
	/// How a path orients its target; only Full3D is used, and paths here do not orient.
	/// </summary>
	public enum PathMode
	{
		Full3D
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T _newValue);
}
