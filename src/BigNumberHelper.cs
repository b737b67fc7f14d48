/// <summary>
/// Formats a float with one decimal, scaled to M above 999999 or K above 999; for example 1500
/// becomes 1.5K.
/// </summary>
public static class BigNumberHelper
{
    public static string Convert(float value)
    {
        if (value > 999999f)
        {
            return (value / 1000000f).ToString("F1") + "M";
        }
        else if (value > 999)
        {
            return (value / 1000f).ToString("F1") + "K";
        }
        else
        {
            return value.ToString("F1");
        }
    }
}
