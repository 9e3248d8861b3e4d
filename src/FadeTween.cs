/// <summary>
/// The two kinds of fade tween a caller can choose.
/// </summary>
public enum FadeTween {
    FadeTo, FadeFrom
}
