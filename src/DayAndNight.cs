/// <summary>The weather of the battle map: the main state and its variant.</summary>
public static class DayAndNight
{
    public static int WeatherState = 0;
    public static int WeatherLittleState = 0;
}
