/// <summary>
/// Seven transform tweens: move, scale and rotate, to or from, plus RotateBy.
/// </summary>
public enum MoveTween {
    MoveTo, ScaleTo, MoveFrom, ScaleFrom, RotateTo, RotateFrom, RotateBy
}
