/*
 * Turns time into 0–1 progress, raw or smoothed, and turns relative sizes into pixels.
 */
using UnityEngine;
 
public class SMTransitionUtils
{
    public static float SmoothProgress( 
        float startOffset, float duration, float time )
    {
        return Mathf.SmoothStep( 0, 1, Progress( startOffset, duration, time ) );
    }
    
    public static float Progress(
        float startOffset, float duration, float time )
    {
        // With startOffset 0.5, duration 2 and time 1.5, this gives clamp(1, 0, 2) / 2 = 0.5.
        return Mathf.Clamp( time - startOffset, 0, duration ) / duration;
    }
    
    public static int ToAbsoluteSize( float value, int maxSize )
    {
        // Values up to 1 are a fraction: 0.5 with maxSize 800 gives 400. Larger values are taken
        // as pixels and clamped, so 1200 gives 800.
        if ( value <= 1 )
            value = maxSize * value;
        return (int)Mathf.Clamp( Mathf.Floor(value), 0, maxSize );
    }
            
}
