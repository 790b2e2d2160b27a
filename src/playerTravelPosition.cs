/*
 * Static teleport state shared across scripts: a fixed travel point and index, the last back and
 * current positions, and a grid row and column. SetTeleportValue sets the current position
 * together with its row and column so the three stay in step.
 */
using UnityEngine;

public static class playerTravelPosition  {

    static public Vector3 playerBackPosition, playerCurrentPosition;
    static public Vector3 playerTravelPoinSet = new Vector3(-50, 34, 0);
    static public int telepoertRowIndex, teleportColomIndex,isUseTeleportItem;
    static public int travelPosIndex = 29;
    public static string teleportMessage = "ForGetting Forgetting Something sport? You have to deploy a JUMP BEACON first. Head to the RESOURCE SHOP and buy one";

    public static void SetTeleportValue(Vector3 playerPos, int rowIndex, int colomIndex)
    {
        playerCurrentPosition = playerPos;
        telepoertRowIndex = rowIndex;
        teleportColomIndex = colomIndex;
    }


}
