/*
 * Two static flags shared across scripts; they keep their values for the whole run, and isPlayGame
 * starts false.
 */
using UnityEngine;

public static class GamePlayManage {

    public static bool isLowFuelMessageShow;
    public static bool isPlayGame = false;
}
