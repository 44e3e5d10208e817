/*
 * Checks the string table lookup: English texts by StringID or by key name, an unknown language
 * that stays set but reads English, and null for a key that has no text.
 */
using Xunit;

public class StringsTests
{
    [Fact]
    public void EnglishTableHoldsThePopupAndToastTexts()
    {
        Strings.Language = "en";
        Assert.Equal("Do you want to quit the game?", Strings.Get(StringID.QUIT_APPLICATION));
        Assert.Equal("Win 3 online matches to unlock this dart.", Strings.Get("require_multi_3_win"));
    }

    [Fact]
    public void UnknownLanguageFallsBackToEnglish()
    {
        Strings.Language = "xx";
        Assert.Equal("xx", Strings.Language);
        Assert.Equal("Do you want to start this game again?", Strings.Get(StringID.RESTART));
    }

    [Fact]
    public void KeyMissingFromTheFileGivesNull()
    {
        Strings.Language = "en";
        Assert.Null(Strings.Get(StringID.LOADING));
        Assert.Null(Strings.Get(""));
    }
}
