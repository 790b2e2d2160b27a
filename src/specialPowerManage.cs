using UnityEngine;

public static class specialPowerManage {

    //index of the maze grid the maze power plays
    public static int mazeLevelNo;
}
