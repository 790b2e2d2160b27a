/*
 * On a 2D trigger contact, a layer 9 object calls MeterShow(-1) and a layer 10 object gets
 * NextMove(-1, -1) then Setspeed(2).
 */
using UnityEngine;
using UnityEngine.UI;
public class LastLayerTile : MonoBehaviour {

	 void OnTriggerEnter2D(Collider2D other) 
    {
		if(other.gameObject.layer == 9)
		{
			PlayerData.instance.MeterShow(-1);
		}
		if(other.gameObject.layer == 10)
		{
			PlayerMovement.instance.NextMove(-1,-1);
			
			PlayerMovement.instance.Setspeed(2);
			
		}
            
    }
	
}
