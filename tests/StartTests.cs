/*
 * Checks that a fresh run shows the main menu after one second, with its intro animation finished
 * and the start button sprite set.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuSceneOpensTheMainMenu()
    {
        TestGame.Start();
        TestGame.Do("run 1");
        Assert.NotNull(TestGame.Find("Main_menu"));
        Assert.True(GameMainMeun.AnimationIsOver);
        Assert.Contains("UIButtonStart sprite=MainMeunStart1", TestGame.Show("Main_menu"));
    }
}
