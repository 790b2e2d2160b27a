/*
 * Static upgrade tables for the market, plus the player's money and a buy-click event. Each
 * upgrade class holds parallel arrays indexed by level. Index 0 is the starting state, with price
 * 0 and an empty detail. Index n gives the price to buy level n, the value that level provides,
 * its description and an animIndex. Example: FuelUpgrade level 2 costs 4200 and gives a value of
 * 480. All arrays within one class must have the same length, which is that upgrade's number of
 * levels.
 */
using UnityEngine;
using System;

public static class FuelUpgrade
{
    /// <summary>
    /// upgradeItemId runs 1 to 6 across the six upgrade classes, one value per class.
    /// </summary>
    public static int upgradeItemId = 1;
    public static string upgradeitemName = "Fuel";
    public static int[] itemPrice = { 0, 650, 4200, 25000, 60000 };
    public static int[] itemValue = { 240, 360, 480, 600, 720 };
    public static string[] itemDetail = {string.Empty, "More fuel means fewer trips back to the Bay. First cell of a multi-pack upgrade.",
        "Provides for longer mission duration. Second cell of a multi-pack upgrade.",
        "Explore longer and farther with this upgrade. Final cell of a multi-pack upgrade.",
        "Nothing is beyond your reach with this high efficiency fuel array.Take all the time you need."};
    /// <summary>
    /// Apart from each leading 0, animIndex numbers run on without repeats from Fuel (0-3) through
    /// Cooler (17-20); Fuel's level 1 also uses 0.
    /// </summary>
    public static int[] animIndex = { 0, 0, 1, 2, 3 };

}

public static class CargoUpgrade
{
    public static int upgradeItemId = 2;
    public static string upgradeitemName = "Cargo";
    public static int[] itemPrice = { 0, 1000, 5000, 20000, 60000 };
    /// <summary>
    /// Cargo values equal the resource counts named in the descriptions: 15, 20, 25 and 30 for
    /// levels 1 to 4.
    /// </summary>
    public static float[] itemValue = { 10, 15, 20, 25, 30 };
    public static string[] itemDetail = {string.Empty, "Wasted space is lost money. With this compactor, you can make the most of space you have. You'll be able to hold 15 resources.",
        "Larger holding capacity means more minerals and more pay. The standard in mass storage. You'll be able to hold 20 resources.",
        "When it comes to how much you can carry, bigger is always better. The next step in storage. You'll be able to hold 25 resources.",
        "This unit is the last word in storage. It comes with dual compactors, a mineral sorter and separate material bins. you'll be able to hold 30 resources."};
    public static int[] animIndex = { 0, 4, 5, 6, 7 };
}

public static class DrillUpgrade
{
    public static int upgradeItemId = 3;
    public static string upgradeitemName = "Drill";
    public static int[] itemPrice = { 0, 2000, 32000 };
    /// <summary>
    /// Drill has only three levels, and its level-0 value is 0 rather than a base stat like the
    /// other classes.
    /// </summary>
    public static float[] itemValue = { 0, 14, 15 };
    public static string[] itemDetail = {string.Empty, "High Impact Magdralics enable you to smash through stone and cement. Reinforced concrete is no match for this upgrade.",
        "This industrial grade fusion torch slices through alloys and compressed metals. Nothing will block your path."};
    public static int[] animIndex = { 0, 8, 9 };
}

public static class SpeedUpgrade
{
    public static int upgradeItemId = 4;
    public static string upgradeitemName = "Speed";
    public static int[] itemPrice = { 0, 600, 3000, 25000, 55000 };
    public static float[] itemValue = { 1.75f, 2.6f, 3.4f, 4.2f, 5f };
    public static string[] itemDetail = {string.Empty, "This improved tread design provides maximum traction, increasing your overall speed letting you collect resources faster.",
    "Completely overhauling your engine means extra torque and better performance.",
    "Hardened servos reduce mechanical stress which lets you push your drills faster and further",
    "The pinnacle of engine technology. The latest in a line of industry-leading engines."};
    public static int[] animIndex = { 0, 10, 11, 12, 13 };
}

public static class HealthHullUpgrade
{
    public static int upgradeItemId = 5;
    public static string upgradeitemName = "Health Hull";
    public static int[] itemPrice = { 0, 500, 2700, 10000 };
    public static float[] itemValue = { 100, 150, 200, 250 };
    public static string[] itemDetail = {string.Empty, "Advance alloy construction allows for quick frame repairs and is easy to upgrade.",
        "Adding this tri-layer ceramic plating will significantly reduce impact damage from mining.",
        "Carbon reinforces alloys make this frame capable of withstanding crushing force."};
    public static int[] animIndex = { 0, 14, 15, 16 };
}

public static class CoolerUpgrade
{
    public static int upgradeItemId = 6;
    public static string upgradeitemName = "Cooler";
    public static int[] itemPrice = { 0, 1000, 5000, 20000, 60000 };
    /// <summary>
    /// Each Cooler value matches the depth its description names, e.g. level 2 gives 750 for 750M.
    /// </summary>
    public static float[] itemValue = { 150, 450, 750, 1250, 1450 };
    public static string[] itemDetail = {string.Empty, "This liquid coolant insulated wrap keeps your heat sensitive equipment safe. This will let you get to 450M.",
        "As temperatures rise, this system anticipates overheating and increases coolant flow to compensate. This will let you get to 750M.",
        "Critical heat sensitive components are encapsulates in vacuum sealed, multi-layered Dewar flasks.This will let you get 1250M",
        "Stay frosty with this state of the art radiator. Specially designed for extreme depth exploration. This will let you get to 1450M"};
    public static int[] animIndex = { 0, 17, 18, 19, 20 };
}

public static class MoneyManage
{
    public static int ttlmoney;
    /// <summary>
    /// totalMoney reads and writes ttlmoney directly, so changes through either name hit the same
    /// value.
    /// </summary>
    public static int totalMoney
    {
        get { return ttlmoney; }
        set { ttlmoney = value; }
    }
}

public static class ActionEvents
{
    public static event Action<int,int> OnBuyClick;

    public static void OnBuyClickAction(int value1, int value2)
    {
        // Raises OnBuyClick with both numbers; at least one handler must be subscribed first,
        // since invoking an event with no handlers throws NullReferenceException.
        OnBuyClick(value1, value2);
    }
}
