using com.game.manager;
using Xunit;

/// <summary>LanguageManager: the words of the language file, as every view shows them.</summary>
public class WordsTests
{
    [Fact]
    public void WordsFillTheirPlaceholdersAndAMissingKeyShowsItself()
    {
        lock (Game.InProcess)
        {
            LanguageManager.SetUp("# words\nLevel.Limit=需要{0}级\nTwo=a\\nb\n");
            Assert.Equal("需要30级", LanguageManager.GetWord("Level.Limit", "30"));
            Assert.Equal("a\nb", LanguageManager.GetWord("Two"));
            Assert.Equal("No.Such.Key", LanguageManager.GetWord("No.Such.Key"));
        }
    }
}
