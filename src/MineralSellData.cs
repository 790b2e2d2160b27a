using UnityEngine;
using UnityEngine.UI;
public class MineralSellData : MonoBehaviour {

    public Text mineralNameTxt, mineralQuantityTxt, mineralValueTxt, mineralTotalTxt;
}
