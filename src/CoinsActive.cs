/*
 * Re-enables every listed coin and its BoxCollider2D, undoing what CoinCollect turns off.
 */
using UnityEngine;

public class CoinsActive : MonoBehaviour {

    public GameObject[] coinObj;

	public void ActiveAgain()
    {
       
        for(int i=0;i< coinObj.Length;i++)
        {
            coinObj[i].SetActive(true);
            coinObj[i].GetComponent<BoxCollider2D>().enabled = true;
        }
    }
	
}
