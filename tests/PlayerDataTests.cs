/*
 * Checks that PlayerInfo keeps progress and settings across a restart, made with UnityPlayer.Reset
 * and a second Boot, and that grades, best numbers and the cleared stage never go down.
 */
using UnityEngine;
using Xunit;

public class PlayerDataTests : GameTest
{
    [Fact]
    public void ProgressAndSettingsSavedAreReadBackOnTheNextStart()
    {
        Boot();
        PlayerInfo player = PlayerInfo.Instance;
        player.setGrade(5, 3);
        player.setBestNum(5, 12);
        player.clearStage = 5;
        player.winCount = 2;
        player.loseCount = 1;
        player.dartType = PlayerInfo.DartType.WIN_30;
        player.isSound = false;

        UnityPlayer.Reset();
        // The volume is forced back to 1 before rebooting, so reading 0 afterwards shows the saved
        // sound-off setting was applied at start.
        NGUITools.soundVolume = 1;
        Boot();

        player = PlayerInfo.Instance;
        Assert.Equal(3, player.getGrade(5));
        // A stage that was never graded reads 0.
        Assert.Equal(0, player.getGrade(4));
        Assert.Equal(12, player.getBestNum(5));
        Assert.Equal(5, player.clearStage);
        Assert.Equal(2, player.winCount);
        Assert.Equal(1, player.loseCount);
        Assert.Equal(PlayerInfo.DartType.WIN_30, player.dartType);
        Assert.False(player.isSound);
        Assert.Equal(0f, NGUITools.soundVolume);
    }

    [Fact]
    public void StarsAndBestScoresOnlyRise()
    {
        Boot();
        PlayerInfo player = PlayerInfo.Instance;
        player.setGrade(2, 2);
        // Lower values set after higher ones are ignored: the grade stays 2, the best 9 and the
        // stage 7.
        player.setGrade(2, 1);
        player.setBestNum(2, 9);
        player.setBestNum(2, 4);
        player.clearStage = 7;
        player.clearStage = 3;
        Assert.Equal(2, player.getGrade(2));
        Assert.Equal(9, player.getBestNum(2));
        Assert.Equal(7, player.clearStage);
    }
}
