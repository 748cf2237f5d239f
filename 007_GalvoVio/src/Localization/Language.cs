/*
 * Language_MAX is 12 and counts English to Vietnamese; Uninitialized is 13 and lies outside that
 * range.
 */
namespace GalvoVio.Localization
{
    public enum Language
    {
        English,
        German,
        Spanish,
        Portuguese,
        French,
        Italian,
        Russian,
        Japanese,
        Chinese_Simplified,
        Chinese_Traditional,
        Korean,
        Vietnamese,
        Language_MAX,
        Uninitialized
    }
}
