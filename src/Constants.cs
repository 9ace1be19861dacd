/// <summary>
/// Game-wide state shared by the scripts. The fields are static, so they keep their values across scene loads.
/// </summary>
public static class Constants
{
    public static bool isParkingComplete;
    public static bool isGamePause;
    public static bool isGameOver;
    public static float steeringInput;
    public static float reverseInput;
    public static float brakeInput;
    public static float accelInput;
    public static float GameStartTime;
    public static int gearInput = 1;
    public static int selectedLevel;
    public static int scenetoload;
    // Stars earned on each of the 25 levels.
    public static int[] starsPerLevel = new int[25];
}
