/*
 * Instantiates a prefab at a given position and rotation and returns the copy.
 */
using UnityEngine;

public static class Spawner
{
    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Object.Instantiate(prefab, position, rotation);
    }
}
