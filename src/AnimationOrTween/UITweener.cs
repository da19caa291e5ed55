using UnityEngine;

namespace AnimationOrTween
{
// How the tween should behave when it gets enabled
public enum EnableCondition
{
	DoNothing,
	EnableThenPlay,
}

// What to do with the tweener after the tween finishes
public enum DisableCondition
{
	/// <summary>
	/// Signed values allow comparison with a Direction value of the same sign.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}

} // namespace AnimationOrTween
