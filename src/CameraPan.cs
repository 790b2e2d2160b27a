/*
 * Pans the camera with a drag while two or more touches are down, but only during play and not in
 * the maze special mode.
 */
using UnityEngine;

public class CameraPan : MonoBehaviour {

    public static CameraPan _instance;
	private Vector3 lastPosition;
	private float speed = 0.01f ;
	
	private void Awake()
	{
		_instance=this;
	}



	void FixedUpdate () {


        if(SpecialPower.isMazeSpecial)
        {
            return;
        }

        if (GamePlayManage.isPlayGame)
        {
            if (Input.touchCount>1&&Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                // The camera moves against the finger. For example, a first-touch delta of (100,
                // 0) at speed 0.01 moves it 1 unit left.
                transform.Translate(-touchDeltaPosition.x * speed, -touchDeltaPosition.y * speed, 0);
                // Clamps x to 0..127 and y to -383..1.5, and pins z at -10.
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, 0, 127), Mathf.Clamp(transform.position.y, -383, 1.5f), -10);
            }
        }
	}


    public void CameraReset()
    {
        transform.localPosition = new Vector3(0, 0, -10);
    }
		
}
