/*
 * Eases a value from a start to an end over time along one of three curves, for a single float and
 * for each component of a Vector2 or Vector3. The change* methods turn the endpoints into a start
 * and a change amount, then pick a curve by EaseType. Each curve function takes elapsed time,
 * start, change and duration, in that order. TransitionParams holds a duration, delay and EaseType
 * as inspector data, and BaseTween is an empty component.
 */
using UnityEngine;
using System;

public enum EaseType { Linear, EaseInQuad, EaseOutQuad }
public enum TweenType { Once, Loop, PingPong }


public static class Easing
{
    #region Simple easing functions
    /// <summary>
    /// At t = 0 every curve returns from, and at t = d it returns to. d must be nonzero, and an
    /// EaseType value outside the three members returns 0.
    /// </summary>
    public static float changeValue(float from, float to, float t, float d, EaseType type)
    {
        float change = to - from;
        if (type == EaseType.Linear)
        {
            return Easing.Linear(t, from, change, d);
        } 
        else if (type == EaseType.EaseInQuad) {
            return EaseInQuad(t, from, change, d);

        } 
        else if (type == EaseType.EaseOutQuad)
        {
            return EaseOutQuad(t, from, change, d);
        } 
        else 
        {
            return 0.0f;
        }
    }

    /// <summary>
    /// Each axis is eased on its own with the same curve, so a linear ease from (0,0) to (4,8) at t
    /// = d/2 gives (2,4).
    /// </summary>
    public static Vector2 changeVector2(Vector2 from, Vector2 to, float t, float d, EaseType type)
    {
        float xChange = to.x - from.x;
        float yChange = to.y - from.y;
        float x, y;
        if (type == EaseType.Linear)
        {
            x = Easing.Linear(t, from.x, xChange, d);
            y = Easing.Linear(t, from.y, yChange, d);
        } 
        else if (type == EaseType.EaseInQuad) 
        {
            x = EaseInQuad(t, from.x, xChange, d);
            y = EaseInQuad(t, from.y, yChange, d);
        } 
        else if (type == EaseType.EaseOutQuad)
        {
            x = EaseOutQuad(t, from.x, xChange, d);
            y = EaseOutQuad(t, from.y, yChange, d);
        } 
        else
        {
            x = 0;
            y = 0;
        }
        
        return new Vector2(x, y);
    }

    public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type)
    {
        float xChange = to.x - from.x;
        float yChange = to.y - from.y;
        float zChange = to.z - from.z;
        float x, y, z;
        if (type == EaseType.Linear)
        {
            x = Easing.Linear(t, from.x, xChange, d);
            y = Easing.Linear(t, from.y, yChange, d);
            z = Easing.Linear(t, from.z, zChange, d);
        } 
        else if (type == EaseType.EaseInQuad) 
        {
            x = EaseInQuad(t, from.x, xChange, d);
            y = EaseInQuad(t, from.y, yChange, d);
            z = EaseInQuad(t, from.z, zChange, d);
        } 
        else if (type == EaseType.EaseOutQuad)
        {
            x = EaseOutQuad(t, from.x, xChange, d);
            y = EaseOutQuad(t, from.y, yChange, d);
            z = EaseOutQuad(t, from.z, zChange, d);
        } 
        else
        {
            x = 0;
            y = 0;
            z = 0;
        }
        
        return new Vector3(x, y, z);
    }

    public static float Linear(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }

    public static float EaseInQuad(float t, float b, float c, float d)
    {
        // The assignment replaces t with t/d before the second factor is read, so this computes
        // c·(t/d)² + b. Easing from 2 to 10 (c = 8) with t = 1 and d = 4 gives 8·0.0625 + 2 = 2.5.
        return c * (t /= d) * t + b;
    }

    public static float EaseOutQuad(float t, float b, float c, float d)
    {
        // Computes -c·u·(u - 2) + b with u = t/d, a curve that starts fast and slows down. The
        // same inputs give -8·0.25·(-1.75) + 2 = 5.5, against 4 for Linear.
        return -c * (t /= d) * (t - 2) + b;
    }
    #endregion
}

/*Base Class for Tweening*/
[System.Serializable]
public class TransitionParams
{
	public float duration;
	public float delay;
	public EaseType easing;
}


public class BaseTween : MonoBehaviour
{
	
}
