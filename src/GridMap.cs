/*
 * CreateGridMap gathers every active NewGridTile in the scene into tiles, in no guaranteed order.
 */
using UnityEngine;

public class GridMap : MonoBehaviour
{

    public NewGridTile[] tiles;
    public static GridMap instance;
    // Use this for initialization


    private void Awake()
    {
        instance = this;
    }

    public void CreateGridMap()
    {
        tiles = FindObjectsOfType<NewGridTile>();
    }
}
