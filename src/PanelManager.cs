/*
 * Activates only the panel at the given index and hides the rest; an out-of-range index hides them
 * all.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    public GameObject[] panels;

    public void BringIn(int index)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(i == index);
        }
    }
}
