/*
 * Scripts board situations through Play and asserts StandardTouchScript statics, object visibility
 * and rigidbody state. It covers passing the turn, covering the queen, fouls that return coins or
 * count a due, placing returned pieces, the checks made on readying, and striker velocity from the
 * slider and from a swipe.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The board rules the jobs rest on: turns, the queen, fouls, readying and shot force.</summary>
public class RuleTests
{
    [Fact]
    public void NothingPocketedPassesTheTurn()
    {
        Begin();
        Settled();
        Assert.Equal(1, StandardTouchScript.playerTurn);
        Assert.True(Shown("strikebtn2") && Shown("Second Camera"));
        Assert.False(Shown("strikebtn1") || Shown("Main Camera"));
        // Passing the turn resets the striker to player 2's spot.
        Assert.Equal(new Vector3(2.26f, 0.2f, 4.08f), Get("Striker").transform.position);
    }

    [Fact]
    public void BlackPocketedOnPlayer1sTurnPassesIt()
    {
        Begin();
        // Player 1 pocketing a black credits player 2 and passes the turn. The coin ends at z
        // 6.71, checked to three decimals.
        Settled("BlackCoin1");
        Assert.Equal(1, StandardTouchScript.playerTurn);
        Assert.Equal(1, StandardTouchScript.player2PockettedScore);
        Assert.Equal(6.71f, Get("BlackCoin1").transform.position.z, 3);
    }

    [Fact]
    public void QueenCoveredByAWhiteStaysPlayer1s()
    {
        Begin();
        // The queen alone keeps the turn and flags that a white must cover it.
        Settled("Queen");
        Assert.Equal(0, StandardTouchScript.playerTurn);
        Assert.True(StandardTouchScript.isQueenRequireWhiteCoin);

        Settled("WhiteCoin1");
        Assert.False(StandardTouchScript.isQueenRequireWhiteCoin);
        Assert.Equal("player1", StandardTouchScript.whoGotQueen);
        Assert.False(Get<QueenCoinDragScript>("Queen").enabled);
    }

    [Fact]
    public void QueenOwingACoverGoesBackWhenTheTurnPassesAndIsPlaced()
    {
        Begin();
        Settled("Queen");
        // The turn passes without a cover, so the queen returns to the centre with no owner and
        // awaits placement.
        Settled();
        Assert.Equal(1, StandardTouchScript.playerTurn);
        Assert.Null(StandardTouchScript.queenBelong);
        Assert.Equal(StandardTouchScript.carromCentrePosition, Get("Queen").transform.position);
        Assert.True(Shown("Queen glow") && StandardTouchScript.isQueenBeingPlaced);

        // The one-second wait lets placement finish before the queen's Y position and rotation are
        // checked as frozen.
        Do("drag Queen 0.5 0 0", "click \"Queen done\" coin_DoneButton", "wait 1");
        Assert.False(Get<QueenCoinDragScript>("Queen").enabled || Shown("Queen glow") || StandardTouchScript.isQueenBeingPlaced);
        Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation, Get<Rigidbody>("Queen").constraints);
    }

    [Fact]
    public void FoulWithAnEmptyStackCountsADueCoin()
    {
        Begin();
        Shot();
        // The foul finds no white in the stack, so a due is counted instead and the label shows
        // it.
        Do("enter Striker Hole1", "settle", "wait 0");
        Assert.Equal(1, StandardTouchScript.whiteDueCount);
        Assert.Equal("1", Get<UnityEngine.UI.Text>("player1DueCountLabel").text);
        Assert.Equal(1, StandardTouchScript.playerTurn);
    }

    [Fact]
    public void FoulAfterPocketingWhitesReturnsThoseOfTheShotAndOneMore()
    {
        Begin();
        Settled("WhiteCoin1", "WhiteCoin2");
        Shot("WhiteCoin3");
        // Worked example: the stack holds WhiteCoin1 and WhiteCoin2. The foul returns WhiteCoin3
        // from this shot plus WhiteCoin2 from the stack. That leaves one coin, a score of 1, and
        // two coins to place at whitePosRef.
        Do("enter Striker Hole1", "settle");
        Assert.Equal(new[] { Get("WhiteCoin1") }, StandardTouchScript.whiteCoinsStack);
        Assert.Equal(1, StandardTouchScript.player1PockettedScore);
        Assert.Equal(2, StandardTouchScript.numberOfCoinsToBePlaced);
        foreach (var coin in new[] { "WhiteCoin2", "WhiteCoin3" })
        {
            Assert.Equal(StandardTouchScript.whitePosRef, Get(coin).transform.localPosition);
            Assert.True(Get<CoinDragScript>(coin).enabled);
        }
    }

    [Fact]
    public void ReturnedCoinOverAnotherShowsRedAndCannotBePlaced()
    {
        Begin();
        Settled("WhiteCoin1");
        Shot();
        // Entering BlackCoin1 makes the returned coin overlap it, which turns the glow red and the
        // coin translucent.
        Do("enter Striker Hole1", "settle", "enter WhiteCoin1 BlackCoin1", "drag WhiteCoin1 0.1 0 0");
        Assert.Equal(Color.red, Get<SpriteRenderer>("WhiteCoin1 glow").color);
        Assert.Equal(0.4f, Get<Renderer>("WhiteCoin1").material.color.a);
        // Done is refused while overlapping, so dragging stays enabled.
        Do("click WhiteCoin1 coin_DoneButton");
        Assert.True(Get<CoinDragScript>("WhiteCoin1").enabled);

        // Leaving the overlap restores the blue glow and the opaque white material.
        Do("exit WhiteCoin1 BlackCoin1");
        Assert.Equal(Color.blue, Get<SpriteRenderer>("WhiteCoin1 glow").color);
        Assert.Equal(Color.white, Get<Renderer>("WhiteCoin1").material.color);
    }

    [Fact]
    public void ReadyToStrikeOnAClearSpotASideCircleOrACoin()
    {
        Begin();
        // Three fresh runs are used: a clear spot, a side circle, and a coin under the striker.
        Do("click Canvas readyToStrike");
        Assert.True(StandardTouchScript.isReadyToStrike && Shown("Striker handle"));
        Assert.False(Get<Rigidbody>("Striker").isKinematic);

        Begin();
        // On a side circle the message shows and readying is refused. The message is gone within
        // 1.5 seconds.
        Do("enter Striker SideCircle1", "click Canvas readyToStrike");
        Assert.True(Shown("strikerPlacementMessagePlayer1GO"));
        Assert.False(StandardTouchScript.isReadyToStrike || Shown("Striker handle"));
        Do("wait 1.5");
        Assert.False(Shown("strikerPlacementMessagePlayer1GO"));

        Begin();
        // Over a coin, the cannot-strike screen shows and that coin becomes kinematic.
        Do("enter Striker WhiteCoin1", "click Canvas readyToStrike");
        Assert.True(Shown("playerCannotStrikeScreen_player1"));
        Assert.False(StandardTouchScript.isReadyToStrike);
        Assert.True(Get<Rigidbody>("WhiteCoin1").isKinematic);
        Do("wait 1.5");
        Assert.False(Shown("playerCannotStrikeScreen_player1"));
    }

    [Fact]
    public void ButtonShotAtAnEmptySliderTakesATenthOfThePower()
    {
        Begin();
        // Worked example: with the slider pointer at 0, the shot gives z 2.5, a tenth of the 25
        // cap seen in the swipe test.
        Do("click Canvas readyToStrike", "move sliderpointerx1 0 0 0", "click Striker shoot");
        Assert.Equal(new Vector3(0f, 0f, 2.5f), Get<Rigidbody>("Striker").velocity);

        Begin();
        // Shooting without readying gives no velocity and leaves the aiming controls up.
        Do("click Striker shoot");
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Striker").velocity);
        Assert.True(Shown("strikebtn1"));
        Assert.False(Shown("LR"));
    }

    [Fact]
    public void SwipeForceIsCappedAndAShortDragGoesBackToAiming()
    {
        Begin();
        // The control button switches to swipe. A drag of 7 along z is capped at a velocity of 25.
        Do("click Striker controlbutton", "click Canvas readyToStrike", "drag \"Striker handle\" 0 0 7", "release \"Striker handle\"");
        Assert.Equal(new Vector3(0f, 0f, 25f), Get<Rigidbody>("Striker").velocity);

        Begin();
        // A 0.2 drag is too short to shoot, so the striker returns to alignment and a new turn is
        // flagged.
        Do("click Striker controlbutton", "click Canvas readyToStrike", "drag \"Striker handle\" 0 0 0.2", "release \"Striker handle\"");
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Striker").velocity);
        Assert.True(StandardTouchScript.isStrikerAlignment && Shown("strikebtn1"));
        Assert.True(StandardTouchScript.isNewTurnStarted);
    }
}
