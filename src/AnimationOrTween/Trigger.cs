/*
 * Declares the UI input triggers and a playback direction valued -1, 0 or 1.
 */
using UnityEngine;

namespace AnimationOrTween
{
public enum Trigger
{
	OnClick,
	OnHover,
	OnPress,
	OnHoverTrue,
	OnHoverFalse,
	OnPressTrue,
	OnPressFalse,
}

public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

} // namespace AnimationOrTween
