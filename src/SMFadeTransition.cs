/*
 * Fades a full-screen overlay by drawing its texture in OnGUI, with an alpha that Process
 * recomputes from the elapsed time. In the out state the time runs backwards, so the alpha falls
 * from 1 to 0.
 */
using UnityEngine;
 
[AddComponentMenu("Scripts/SceneManager/Fade Transition")]
public class SMFadeTransition : SMTransition
{
    public Texture overlayTexture;
    public float duration = 1.0f;
    
    private float progress;
 
    void  Awake()
    {
        if (overlayTexture == null)
            Debug.LogError("Overlay texture is missing");
    }
    
    protected override bool  Process(float elapsedTime)
    {
        float time = elapsedTime;
        if (state == TransitionState.OUT_TRANSITION)
            time = duration - time; // Reverse time for out transition
        // With duration 1 and elapsed 0.25 in the out state, time is 0.75 and the smoothed
        // progress is 0.84375.
        progress = SMTransitionUtils.SmoothProgress( 0, duration, time );
        return elapsedTime < duration;
    }
    
    public void OnGUI()
    {
        GUI.depth = 0;
        Color color = GUI.color;
        GUI.color = new Color( 1, 1, 1, progress );
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlayTexture);
        // The saved colour is restored so that later OnGUI drawing is not tinted by this alpha.
        GUI.color = color;
    }
}
