/*
 * Holds the shared tuning values the scripts read: price and coin reward, jump velocity, ad
 * interval and per-theme colours. The colour arrays each have three entries, one per theme index
 * from cameraFollow. The two speed arrays match the Random.Range(0, 3) and (0, 4) draws in
 * spawnObjects.
 */
using UnityEngine;

public static class gameManager
{
    public static int characterPrice = 100;
    public static int coinsCount = 10;

    public static float waterSpeed = 1.25f;
    /// <summary>
    /// Upward velocity given to each spring on a tap.
    /// </summary>
    public static float characterJumpForce = 17;

    public static Color32[] podsColor = { new Color32(255, 255, 255, 255), new Color32(180, 180, 255, 255), new Color32(191, 163, 163, 255) };
    public static Color32[] fogColor = { new Color32(255, 255, 255, 255), new Color32(180, 180, 255, 255), new Color32(255, 226, 226, 255) };
    public static Color32[] cameraColor = { new Color32(255, 255, 255, 255), new Color32(176, 176, 255, 255), new Color32(255, 226, 226, 255) };
    public static Color32[] jellyCubeColor = { new Color32(255, 91, 1, 255), new Color32(255, 214, 1, 255), new Color32(211, 47, 47, 255) };
    public static float[] pod1AnimationSpeed = { 1.4f, 1.6f, 1.8f };
    public static float[] pod2AnimationSpeed = { 1.4f, 1.6f, 1.8f, 2.0f };
    public static int showAdAfterDeathTimes = 5;

    /*INFO*/
    public static string gameName = "果冻\n跳一跳";
    public static string rateUrl = "https://play.google.com/store/apps/details?id=game.package.name";
    public static string leaderBoardId = "XXXXXXXXXXXXX";
}
