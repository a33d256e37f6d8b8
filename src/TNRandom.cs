/// <summary>
/// Random numbers from the engine's generator.
/// </summary>
public static class TNRandom
{
    /// <summary>
    /// Both ends included: callers pass Count - 1 as max.
    /// </summary>
    public static int RandBetweenInt(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }

    public static float RandBetweenFloat(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }
}
