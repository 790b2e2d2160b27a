using UnityEngine;

public static class UpgradeItemIndex {

    //owned level of each upgrade line: 0 - none bought
    public static int fuelUp_index, cargoUp_index, drillUp_index, speedUp_index, healthHullUp_index, coolerUp_index;
}
