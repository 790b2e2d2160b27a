/*
 * Collectible coin: Start attaches a minimap marker as a child. Contact with anything on layer 9
 * disables the collider, hides the coin and reports the pickup to MazeGridSpawner.
 */
using UnityEngine;

public class CoinCollect : MonoBehaviour {

    public GameObject coinMinimap;
	// Use this for initialization
	void Start () {
        GameObject obj = Instantiate(coinMinimap);
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale= Vector3.one;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            // The collider is turned off first, so a second trigger in the same step cannot count
            // the coin twice.
            GetComponent<BoxCollider2D>().enabled = false;
            gameObject.SetActive(false);
            MazeGridSpawner._instance.TotalCollectCoin();
           
        }
    }
}
