/*
 * Loads screenId one frame after the transition starts, with no visual effect; Process returns
 * false at once.
 */
using UnityEngine;
using System.Collections;
 
[AddComponentMenu("Scripts/SceneManager/Plain Transition")]
public class SMPlainTransition : SMTransition
{
    protected override IEnumerator DoTransition()
    {
        // Wait until next frame
        yield return 0;
        
        // Change level
        Application.LoadLevel(screenId);
    }

    protected override bool Process(float elapsedTime)
    {
        return false;
    }
}
