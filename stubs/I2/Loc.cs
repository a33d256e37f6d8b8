// Stands in for the I2 Localization package (namespace I2.Loc): the game only names the namespace.
namespace I2.Loc
{
    /// <summary>The package's entry point; the game does its own translating (LocalizationDatabase).</summary>
    public static class LocalizationManager
    {
    }
}
