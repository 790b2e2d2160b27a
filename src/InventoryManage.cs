/*
 * Static store of item counts and prices; each ttl count pairs with the price of the same item
 * name, following the index order given below.
 */
using UnityEngine;

public static class InventoryManage {

    //0 - pulse, 1 - repair, 2 - fuelpack, 3 - speed, 4 - teleport, 5 - seminuke, 6 - bignuke
    public static int ttlPulse, ttlRepair, ttlFuelpack, ttlSpeed, ttlTeleport, ttlSeminuke, ttlBigNuke;
    //item prices
    public static int pulsePrice = 300, repairPrice = 600, fuelpackPrice = 500, speedPrice = 1000, teleportPrice = 1200, seminukePrice = 800, bigNukePrice = 2000;

    } 
