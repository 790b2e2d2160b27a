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
    /// Pausing alone would freeze the scale mid-pulse, so localScale is reset to one straight
    /// after.
    /// </summary>
    private void OnDisable()
    {
        LeanTween.pause(Pid);
        gameObject.transform.localScale = Vector3.one;
    }
    

}
