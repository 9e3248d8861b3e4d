/// <summary>
/// The two kinds of color tween a caller can choose.
/// </summary>
public enum ColorTween {
    ColorTo, ColorFrom
}
