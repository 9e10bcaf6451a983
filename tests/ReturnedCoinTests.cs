/*
 * Drives the host through Play to check coins given back to the board after a foul. It covers
 * placing a returned white with its done button, repaying counted due coins from later pockets,
 * and who wins the board when the queen was sent back. Each test calls Begin first because the
 * scripts keep static state.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Coins and the queen given back to the board: placed, repaid one for one, held by nobody.</summary>
public class ReturnedCoinTests
{
    [Fact]
    public void DoneButtonOnAReturnedCoinPlacesItOnAFreeSpot()
    {
        Begin();
        Settled("WhiteCoin1");
        Shot();
        // The striker entering Hole1 is the foul that returns WhiteCoin1. The drag moves it 0.3
        // along x before done is clicked.
        Do("enter Striker Hole1", "settle", "drag WhiteCoin1 0.3 0 0");
        Assert.DoesNotContain("Unable to place coin", Do("click \"WhiteCoin1 done\" coin_DoneButton"));
        Assert.False(Get<CoinDragScript>("WhiteCoin1").enabled || Shown("WhiteCoin1 glow"));
        Assert.Equal("none", StandardTouchScript.coinPlacementName);
    }

    [Fact]
    public void DueCoinsAreRepaidOneForOne()
    {
        Begin();
        Shot();
        // This is a foul with an empty stack, so one white is counted as due.
        Do("enter Striker Hole1", "settle", "wait 0.5");
        Settled();
        // Worked example: player 1 pockets three whites while one is due. One goes back, so the
        // stack and the score both end at 2 and the due count at 0.
        Settled("WhiteCoin1", "WhiteCoin2", "WhiteCoin3");
        Do("wait 0");
        Assert.Equal(0, StandardTouchScript.whiteDueCount);
        Assert.Equal(2, StandardTouchScript.whiteCoinsStack.Count);
        Assert.Equal(2, StandardTouchScript.player1PockettedScore);
        Assert.Equal("0", Get<UnityEngine.UI.Text>("player1DueCountLabel").text);
        Assert.True(Get<CoinDragScript>("WhiteCoin3").enabled);
    }

    [Fact]
    public void QueenSentBackIsHeldByNobodyAtTheBoardWin()
    {
        Begin();
        Settled("Queen");
        // The cover was missed, so the queen goes back with no owner.
        Settled();
        Assert.Equal("none", StandardTouchScript.whoGotQueen);
        Settled();
        Shot("WhiteCoin1", "WhiteCoin2", "WhiteCoin3", "WhiteCoin4", "WhiteCoin5", "WhiteCoin6", "WhiteCoin7", "WhiteCoin8", "WhiteCoin9");
        Do("settle", "wait 0");
        // With no queen owner the player who pocketed the last coin loses the board.
        Assert.Equal("player2", StandardTouchScript.whoWonBoard);
    }
}
