/// <summary>
/// A generator of its own, so the same seed gives the same sequence, e.g. the cards of one round.
/// </summary>
public sealed class TNSeededRandom
{
    private readonly System.Random random;

    public TNSeededRandom(int seed)
    {
        random = new System.Random(seed);
    }

    /// <summary>
    /// Both ends included, as TNRandom.RandBetweenInt.
    /// </summary>
    public int RandBetweenInt(int min, int max)
    {
        return random.Next(min, max + 1);
    }
}
