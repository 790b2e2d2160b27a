/*
 * Holds the game's fixed player-facing text as static strings and string arrays, so any script can
 * read a message without a reference to an object. Nothing here changes at run time, and the
 * arrays are read by index. MachineTrigger.CheckMessage picks a machine's title and body by the
 * same position, so the pairs of parallel arrays must keep the same length and order.
 */
using UnityEngine;

public static class GameMessagesManage
{
    public static string welcomeMessageTitle = "Welcome..!";
    /// <summary>
    /// Each element is one block of walkthrough text, read in array order; the final element is the
    /// one asking for the next input, so added text would follow it.
    /// </summary>
    public static string[] welcomeMessage = {
        "Hey! This is Jack. Since this is the first time, I will help you with what we do here and how to do it. Jack is a specially designed robot for mining.",
        "Jack needs to find Osmium which will be used for help him it to escape this planet. You have been sent to find this precious metal.",
        "To move the Jack use the Arrow Keys on the screen. ",
        "At the Lower bottom left of the screen is the Cargo Gauge and next to it is the Depth meter. Sell your Cargo at Metallurgy Site to empty the cargo and to buy upgrades. The depth meter indicates how deep you are.",
        " At the bottom right of the Lower right screen is the Fuel gauge. Fuel will be used when you move Jack beneath the surface. Luckily, you can refuel Jack. To and the left of the Fuel gauge is the Heat Meter. The more you move Jack beneath the surface, the more it will go down. Luckily, you can refuel Jack. The more you go down, the more it gets hot. Do not over hear  overheat.",
        "Top Bar is the Health Bar. It will go do down if you have radioactive minerals or if you go over heat overheat. You can repair Jack at Station Bay.",
        "Now Hit the left arrow to know more."};

    /// <summary>
    /// Indexed 0 to 4 in the order mission, upgrade, teleport, sell, bazar: each index is the
    /// setMachiene value minus one, because that enum starts with none. Example: setMachiene.sell
    /// (4) reads index 3, METALLURGY SITE.
    /// </summary>
    public static string[] MachienTitleMessage = { "MISSION JUNCTION", "STATION BAY", "TELEPORT HUB", "METALLURGY SITE", "RESOURCE SHOP"};
    /// <summary>
    /// Body text parallel to MachienTitleMessage; entry i must describe the machine titled at index
    /// i, since CheckMessage reads both arrays with the same literal index.
    /// </summary>
    public static string[] MachienMessage = {"Check your progress on mission you have started. Completing your missions is how rise in the score board.",
        "Here you can Refuel and Repair Jack or choose to Upgrade Jack's Major systems.This is the heart of Mining operations. ",
        "Once you activate the teleport option, it will let you travel between two points without using fuel. Place the BEACON before you can use it. Placing new BECONS will deactivate the old one. You can buy BEACON from Resource shop.",
        " Sell all your ores here. The more valuable the resource, the more money you can collect. ",
        "Here you can buy all the specialized single-use resources. Buy them strategically."};

    /// <summary>
    /// One string per game event, each standing alone; none of these is indexed, so they can be
    /// edited independently of the arrays.
    /// </summary>
    public static string firstDigResources = "Good Job, you just collected your first ore. Collect more of these ore and then sell them at Metallurgy Site.";
    public static string lowFuelMessage = "Looks like your fuel is running low. If you run out of fuel, I can extract you with the help of recovery team, but it will cost you and you will loose all your ore collected.";
    public static string afterRecoveryMessage = "When your fuel or health runs out. The recovery team will be sent auautomatically to recover you. They will auto deduct the cost from your pay. They will also refuel your fuel tank.";
    public static string cargoFullMessage = "Looks like your cargo is full. Go sell your ore at METALLURGY SITE.You cannot store more ore than your cargo can handle.";
    public static string smallFuelBarellMessage = "Wow! you found 25% fuel. This is a fossil fuel which Jack can covert to Fuel. This will save cost. Use it wisely.";
    public static string bigFuelbarelMessage = "Wow! you just found 50% Fuel. This is a fossil fuel which Jack can covert to Fuel. This will save cost. Use it wisely.";
    public static string hittingRockMessage = "Hey Jack! you need to upgrade your driller to mine these hard rocks or you may use the Bombs at resource shop.";
    public static string ReachEndMessage = "Well look at that you reached the bottom !Good work, but the job isn't over yet pal. Check at the MISSION to see what missions you have left to complete. There might even be a special bonus for you at the end...";
    public static string[] tipMessage = {"Try using Teleport HUB. It will teleport you from anywhere to the surface and you will save fuel.",
    "Start by digging near the Metallurgy site",
        "Do not worry if you are stuck. Recovery team will get you back but you will loose all your cargo",
        "Search for rare diamonds and rare artifacts."};
}
