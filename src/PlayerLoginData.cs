/*
 * Static login state of the current player, written by the web-service replies and read at game
 * start.
 */
using UnityEngine;

public static class PlayerLoginData {

    public static string pUserName;
    public static int totalCoins;
    public static bool isLogin;
    public static int playerID = 0;
}
