/*
 * Wraps iTween. Each MakeTween overload packs its arguments into the Hashtable keys iTween reads
 * and dispatches on its enum to the matching iTween function. Every tween ignores time scale, so
 * it runs while the game is paused. Completion messages go by method name to this object unless
 * another target is given. The ValueTo overloads interpolate between two values and report each
 * step through a named onupdate method.
 */
using System.Collections;
using UnityEngine;

public class TweenController : MonoBehaviour
{
    /// <summary>
    /// Colour overload. An unknown tweenType still runs ColorTo and then logs an error.
    /// </summary>
    public void MakeTween(Color customColor, ColorTween tweenType, GameObject objToTween = null, float customTime = 1,
        string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "")
    {
        Debug.Log("1");//color
        Debug.Log(customTime);
        Hashtable tweenParams = new Hashtable();
        tweenParams.Add("color", customColor);
        tweenParams.Add("time", customTime);
        // Every colour tween waits a fixed 0.05 s before starting, whatever the caller passes.
        tweenParams.Add("delay", 0.05f);
        tweenParams.Add("ignoretimescale", true);
        tweenParams.Add("easetype", easeType);
        tweenParams.Add("oncomplete", OnCompleteMethod);
        tweenParams.Add("oncompletetarget", this.gameObject);
        tweenParams.Add("name", name); //useful for stoping a tween

        switch (tweenType)
        {
            case ColorTween.ColorTo:
                iTween.ColorTo(objToTween, tweenParams);
                break;
            case ColorTween.ColorFrom:
                iTween.ColorFrom(objToTween, tweenParams);
                break;
            default:
                iTween.ColorTo(objToTween, tweenParams);
                Debug.LogError("tweenType " + tweenType + " does not exist");
                break;
        }
    }

    /// <summary>
    /// Fade overload. Alpha 1 means fully opaque. An unknown tweenType only logs an error and
    /// starts no tween.
    /// </summary>
    public void MakeTween(FadeTween tweenType, GameObject objToTween, float customAlpha = 1, float customTime = 1,
        string easeType = "linear", string OnCompleteMethod = "OnCompleteTween", float customTweenDelay = 0f, string customTweenName = "")
    {
        Debug.Log("2"); //fade
        Debug.Log(customTime);

        Hashtable tweenParams = new Hashtable();
        tweenParams.Add("alpha", customAlpha);
        tweenParams.Add("time", customTime);
        tweenParams.Add("ignoretimescale", true);
        tweenParams.Add("delay", customTweenDelay);
        tweenParams.Add("name", customTweenName);
        tweenParams.Add("easetype", easeType);
        tweenParams.Add("oncomplete", OnCompleteMethod);
        // iTween sends the OnCompleteMethod message to this object when the tween ends. The
        // default name matches OnCompleteTween below.
        tweenParams.Add("oncompletetarget", this.gameObject);
        switch (tweenType)
        {
            case FadeTween.FadeTo:
                iTween.FadeTo(objToTween, tweenParams);
                break;
            case FadeTween.FadeFrom:
                iTween.FadeFrom(objToTween, tweenParams);
                break;
            default:
                Debug.LogError("tweenType " + tweenType + " does not exist");
                break;
        }
    }

    /// <summary>
    /// Move, scale and rotate overload. All of them share the x, y and z keys, so the same three
    /// numbers are a position, a scale or angles depending on tweenType. Each defaults to 1.
    /// </summary>
    public void MakeTween(MoveTween tweenType, GameObject objToTween, float customX = 1, float customY = 1,
        float customZ = 1, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false,
        string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0,
        string customTweenName = "")
    {
        Hashtable tweenParams = new Hashtable();
        tweenParams.Add("x", customX);
        tweenParams.Add("y", customY);
        tweenParams.Add("z", customZ);
        tweenParams.Add("time", customTime);
        tweenParams.Add("ignoretimescale", true);


        tweenParams.Add("delay", customTweenDelay);
        tweenParams.Add("name", customTweenName);
        // Passed as the iTween.EaseType enum here. The other overloads pass a string name.
        tweenParams.Add("easetype", easeType);
        // When true, x, y and z are read relative to the parent rather than in world space.
        tweenParams.Add("islocal", isLocal);
        tweenParams.Add("oncomplete", OnCompleteMethod);

        // A null target means the completion message goes to this controller's own object.
        if (onCompleteTarget == null)
        {
            tweenParams.Add("oncompletetarget", this.gameObject);
        }
        else
        {
            tweenParams.Add("oncompletetarget", onCompleteTarget);
        }

        switch (tweenType)
        {
            case MoveTween.MoveTo:
                iTween.MoveTo(objToTween, tweenParams);
                break;
            case MoveTween.ScaleTo:
                iTween.ScaleTo(objToTween, tweenParams);
                break;
            case MoveTween.MoveFrom:
                iTween.MoveFrom(objToTween, tweenParams);
                break;
            case MoveTween.ScaleFrom:
                iTween.ScaleFrom(objToTween, tweenParams);
                break;
            case MoveTween.RotateTo:
                iTween.RotateTo(objToTween, tweenParams);
                break;
            case MoveTween.RotateFrom:
                iTween.RotateFrom(objToTween, tweenParams);
                break;
            case MoveTween.RotateBy:
                iTween.RotateBy(objToTween, tweenParams);
                break;
            default:
                // An unknown tweenType falls back to MoveTo and logs an error.
                iTween.MoveTo(objToTween, tweenParams);
                Debug.LogError("tweenType " + tweenType + " does not exist");
                break;
        }
    }

    /// <summary>
    /// Runs a Vector2 tween on onUpdateTarget. The method named by onupdate receives each
    /// interpolated value, from "from" to "to" over time seconds.
    /// </summary>
    public void ValueTo(Vector2 from, Vector2 to, float time, string onupdate, GameObject onUpdateTarget)
    {
        Hashtable tweenParams = new Hashtable();
        tweenParams.Add("from", from);
        tweenParams.Add("to", to);
        tweenParams.Add("time", time);
        tweenParams.Add("onupdate", onupdate);
        tweenParams.Add("onstarttarget", onUpdateTarget);
        tweenParams.Add("ignoretimescale", true);

        iTween.ValueTo(onUpdateTarget, tweenParams);
    }

    /// <summary>
    /// Float version of the ValueTo above, with the same keys and target.
    /// </summary>
    public void ValueTo(float from, float to, float time, string onupdate, GameObject onUpdateTarget)
    {
        Hashtable tweenParams = new Hashtable();
        tweenParams.Add("from", from);
        tweenParams.Add("to", to);
        tweenParams.Add("time", time);
        tweenParams.Add("onupdate", onupdate);
        tweenParams.Add("onstarttarget", onUpdateTarget);
        tweenParams.Add("ignoretimescale", true);

        iTween.ValueTo(onUpdateTarget, tweenParams);
    }

    /// <summary>
    /// Default completion callback for fade and move tweens. It only logs.
    /// </summary>
    public void OnCompleteTween()
    {
        Debug.Log("Tween Complete");
    }
}
