using UnityEngine;


/// <summary>
/// Pulses the scale between 1 and 1.1 while enabled; OnDisable puts it back to 1.
/// </summary>
public class ButtonShakeAnim : MonoBehaviour {

    int Pid;
    private void OnEnable()
    {
        ShakeBtn();
    }

    void ShakeBtn()
    {
        Pid=LeanTween.scale(gameObject, new Vector3(1.1f, 1.1f, 1.1f), 1.5f).setEase(LeanTweenType.linear).setLoopPingPong().id;
    }

    /// <summary>
    /// The loop is cancelled, as OnEnable starts a new one, and localScale is reset to one
    /// straight after, so the scale is not left mid-pulse.
    /// </summary>
    private void OnDisable()
    {
        LeanTween.cancel(Pid);
        gameObject.transform.localScale = Vector3.one;
    }
    

}
