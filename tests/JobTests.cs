/*
 * Plays each job of the carrom game through the static Play helpers. Begin starts a scenario, Do
 * runs text commands (click, drag, release, move, enter, exit, hit, settle, wait, load, pref,
 * press) and returns what they printed, Get and Shown look objects up, and Shot and Settled take
 * the coins a turn should pocket. The checks read transforms, components, player prefs and static
 * fields of StandardTouchScript and StrikeSelectionPanelScript, so each assertion sees the state
 * left by the commands before it.
 */
using System;
using System.Linq;
using TouchScript;
using TouchScript.Layers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test for each job a player can do, through the host's scene.</summary>
public class JobTests
{
    [Fact]
    public void BoardSetUpOnLoad()
    {
        // With leaveCoinSet false the coin-set screen stays up, the striker refuses a touch
        // meanwhile, and the control style starts as Buttonstyle.
        Begin(leaveCoinSet: false);
        Assert.True(Shown("coinSetsScreen"));
        // Assert.Equal compares Vector3 through Equals, which in this stub allows 1e-5, so float
        // error in the transform does not fail it.
        Assert.Equal(new Vector3(2.26f, 0.2f, -4.17f), Get("Striker").transform.position);
        Assert.Contains("the touch on Striker is not taken", Do("press Striker"));
        Assert.Equal("Buttonstyle", PlayerPrefs.GetString("UIType"));

        // The two prefs and the control-style click come before the load; the checks after it read
        // the Board and Striker textures and the style the loaded scene shows.
        Do("pref Selected2_1 selected", "pref Selected2 selected", "click Striker controlbutton", "load \"Match Gameplay\"");
        Assert.Equal("board skin 1", Get<Renderer>("Board").material.mainTexture.name);
        Assert.Equal("striker skin 2", Get<Renderer>("Striker").material.mainTexture.name);
        // The control style picked before the load is kept.
        Assert.Equal("swipe", PlayerPrefs.GetString("UIType"));
        Assert.Equal("swipe", Get<Image>("cntrlbtn").sprite.name);
    }

    [Fact]
    public void CoinSetTurnedByDraggingThenDone()
    {
        Begin(leaveCoinSet: false);
        Do("click Canvas yesRotateCoinSetsButton", "drag WhiteCoin1 -0.42 0 0.42", "release WhiteCoin1");
        // WhiteCoin1 sat 0.42 beside the centre; the drag swept a quarter turn about it.
        Assert.Equal(new Vector3(2.26f, 0.2f, 0.42f), Get("WhiteCoin1").transform.position);

        // Done ends the coin set: the first strike button shows, turn 0 is the first player's, and
        // the Coin Collection box collider is off.
        Do("click Canvas doneButton");
        Assert.True(Shown("strikebtn1"));
        Assert.Equal(0, StandardTouchScript.playerTurn);
        Assert.False(Get<BoxCollider>("Coin Collection").enabled);
    }

    [Fact]
    public void AimingAndAligning()
    {
        Begin();
        Do("move s1 1 0 0");
        var aim = Get("Director").transform.position - Get("Striker").transform.position;
        // Moving s1 one unit along x turns the aim pi/10, 18 degrees, off forward: x = sin 18° ≈
        // 0.309 and z = cos 18° ≈ 0.951, checked to three places, so Director sits one unit from
        // Striker across the board.
        Assert.Equal(Math.Sin(Math.PI / 10), aim.x, 3);
        Assert.Equal(Math.Cos(Math.PI / 10), aim.z, 3);

        Do("click Canvas readyToStrike", "click Canvas strikerAlignment");
        Assert.True(Shown("strikebtn1"));
        Assert.True(Get<Rigidbody>("Striker").isKinematic);
        Assert.False(StandardTouchScript.isReadyToStrike);
    }

    [Fact]
    public void ButtonShotTakesTheSlidersPower()
    {
        Begin();
        // The pointer at x 2.3 gives 12.5 straight along z, and the shoot button hides once fired.
        Do("click Canvas readyToStrike", "move sliderpointerx1 2.3 0 0", "click Striker shoot");
        Assert.Equal(new Vector3(0f, 0f, 12.5f), Get<Rigidbody>("Striker").velocity);
        Assert.False(Shown("shoot1"));
        Assert.Contains("null", StandardTouchScript.coinsPockettedList);
    }

    [Fact]
    public void SwipeShotFromTheHandle()
    {
        Begin();
        Assert.Contains("cntrlbtn sprite swipe", Do("click Striker controlbutton"));
        Do("click Canvas readyToStrike");
        var line = Get<LineRenderer>("lr3");
        Assert.True(Shown("lr3"));
        // Once ready, the swipe guide lr3 shows and its second point sits on Dummy striker.
        Assert.Equal(Get("Dummy striker").transform.position, line.positions[1]);

        // A 2-unit drag toward +z gives velocity 10 along z, five times the drag, and
        // isNewTurnStarted reads false after the shot.
        Do("drag \"Striker handle\" 0 0 2", "release \"Striker handle\"");
        Assert.Equal(new Vector3(0f, 0f, 10f), Get<Rigidbody>("Striker").velocity);
        Assert.False(StandardTouchScript.isNewTurnStarted);

        // A swipe begun while the striker still moves fires nothing.
        Begin();
        // The move takes Striker one unit along z from its start at (2.26, 0.2, -4.17); after the
        // sideways swipe its velocity is still (0, 0, 1), with nothing along x.
        Do("click Striker controlbutton", "click Canvas readyToStrike", "move Striker 2.26 0.2 -3.17");
        Do("drag \"Striker handle\" 2 0 0", "release \"Striker handle\"");
        Assert.Equal(new Vector3(0f, 0f, 1f), Get<Rigidbody>("Striker").velocity);
    }

    [Fact]
    public void WhitePocketedScoresStacksAndKeepsTheTurn()
    {
        Begin();
        Assert.Contains("sound: coinbPockettedAudioClip", Shot("WhiteCoin1"));
        Do("settle");
        // Pocketing a white keeps turn 0, adds one to player 1's score, stacks the coin kinematic
        // and brings the strike button back.
        Assert.Equal(0, StandardTouchScript.playerTurn);
        Assert.Equal(1, StandardTouchScript.player1PockettedScore);
        Assert.Equal(new[] { Get("WhiteCoin1") }, StandardTouchScript.whiteCoinsStack);
        Assert.Equal(-6.71f, Get("WhiteCoin1").transform.position.z, 3);
        Assert.True(Get<Rigidbody>("WhiteCoin1").isKinematic);
        Assert.True(Shown("strikebtn1"));

        // A coin that passes over a hole without falling in is held flat again.
        foreach (var coin in new[] { "Queen", "WhiteCoin2" })
        {
            Do($"enter {coin} HoleArea1", $"exit {coin} HoleArea1");
            // FreezePositionY | FreezeRotation is 4 | 112 = 116: height and all rotation held, x
            // and z movement free.
            Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation, Get<Rigidbody>(coin).constraints);
        }
    }

    [Fact]
    public void FoulReturnsTheLastCoinForPlacement()
    {
        Begin();
        // WhiteCoin1 is pocketed in a settled turn first, so the foul below has a coin to return
        // and a point to take back: the score goes from 1 to 0.
        Settled("WhiteCoin1");
        Shot();
        Do("enter Striker Hole1");
        Assert.True(Shown("playerFoulScreen"));

        Do("settle", "wait 0.5");
        Assert.False(Shown("playerFoulScreen"));
        Assert.Equal(0, StandardTouchScript.player1PockettedScore);
        // The returned coin goes to whitePosRef in local coordinates and is offered for placement
        // with a blue glow and a done button.
        Assert.Equal(StandardTouchScript.whitePosRef, Get("WhiteCoin1").transform.localPosition);
        Assert.True(Shown("WhiteCoin1 glow") && Shown("WhiteCoin1 done"));
        Assert.Equal(Color.blue, Get<SpriteRenderer>("WhiteCoin1 glow").color);

        // Dragging and pressing the coin's done button ends placement: its drag script and glow go
        // off and isCoinBeingPlaced turns false.
        Do("drag WhiteCoin1 0.3 0 0", "click WhiteCoin1 coin_DoneButton");
        Assert.False(Get<CoinDragScript>("WhiteCoin1").enabled);
        Assert.False(Shown("WhiteCoin1 glow"));
        Assert.False(StandardTouchScript.isCoinBeingPlaced);
    }

    [Fact]
    public void NinthCoinWinsTheBoardByTheMarginRules()
    {
        // The winner holds the queen: the coin margin, plus 5.
        Begin();
        Settled("Queen", "WhiteCoin1");
        // WhiteCoin1 was settled with the queen, so WhiteCoin2 to WhiteCoin9 make nine whites
        // against none: 9 + 5 = 14.
        var said = WinForPlayer1(2);
        Assert.True(Shown("boardWinScreen"));
        Assert.Equal("Player 1 has won the board", Get<Text>("winMessageLabel").text);
        Assert.Equal(14, StandardTouchScript.playerWinByPoints);
        // The score report text is printed by this stub's Local platform, which answers false.
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: score 1 not reported", said);
        Assert.Contains("the touch on Striker is not taken", Do("press Striker"));

        // The loser holds the queen: the coin margin alone.
        Begin();
        Settled();
        // The empty turns on either side leave the queen and BlackCoin1 with the other player;
        // player 1 then pockets all nine whites: 9 − 1 = 8.
        Settled("Queen", "BlackCoin1");
        Settled();
        WinForPlayer1(1);
        Assert.Equal("Player 1 has won the board", Get<Text>("winMessageLabel").text);
        Assert.Equal(8, StandardTouchScript.playerWinByPoints);

        // Nobody holds the queen: the board goes against the player who pocketed the last coin.
        Begin();
        WinForPlayer1(1);
        Assert.Equal("Player 2 has won the board", Get<Text>("winMessageLabel").text);
        Assert.Equal(14, StandardTouchScript.playerWinByPoints);
    }

    /// <summary>
    /// Pockets WhiteCoin{from} to WhiteCoin9 in one Shot, 10 − from coins (from 2 gives eight, from
    /// 1 all nine), then settles, waits 0 and returns what those two commands printed.
    /// </summary>
    static string WinForPlayer1(int from)
    {
        Shot(Enumerable.Range(from, 10 - from).Select(i => "WhiteCoin" + i).ToArray());
        return Do("settle", "wait 0");
    }

    [Fact]
    public void PauseAndExitConfirmation()
    {
        Begin();
        Do("click Striker dopause");
        Assert.True(Shown("pausescreen") && StandardTouchScript.pausedone);
        Do("click Striker docontinue");
        Assert.False(Shown("pausescreen"));

        // While the exit confirmation is up the striker refuses a touch; No hides it and touches
        // are taken again, and Yes loads Gameplay Modes.
        Do("click Canvas exitButton");
        Assert.True(Shown("confirmationScreenGO"));
        Assert.Contains("not taken", Do("press Striker"));
        Do("click Canvas noButton");
        Assert.False(Shown("confirmationScreenGO"));
        Assert.DoesNotContain("not taken", Do("press Striker"));

        Assert.Contains("scene: Gameplay Modes", Do("click Canvas exitButton", "click Canvas yesButton"));
    }

    [Fact]
    public void SceneButtonsAndRunner()
    {
        // Each pair names a Canvas button and the index in Scenes.Names of the scene its click
        // must load.
        foreach (var (button, scene) in new[] { ("reset", 0), ("playAgainButton", 2), ("gameplayModeButton", 0), ("nextBoardButton", 2),
            ("nextMatch", 2), ("gameplayModeButton_ThreeBoardGameplay", 1), ("playAgainMatchGameplayButton", 2), ("gameplayModesMatchGameplay", 1) })
        {
            Begin();
            Assert.Contains("scene: " + Scenes.Names[scene], Do("click Canvas " + button));
        }

        Begin();
        Assert.Contains("scene: Gameplay Modes", Do("click Runner LoadNextLevel"));
        // The Runner's UILayer is taken before the load and must still be TouchManager's first
        // layer after it.
        var kept = Get<UILayer>("Runner");
        Do("load \"Match Gameplay\"");
        Assert.Same(kept, TouchManager.Instance.Layers[0]);
        // The loaded scene's own Runner is dropped: one Runner, one UI layer beside the two cameras'.
        Assert.Single(Runtime.Objects, o => o.name == "Runner");
        Assert.Equal(3, TouchManager.Instance.Layers.Count);
    }

    [Fact]
    public void ShareAndQuit()
    {
        Begin();
        var link = "https://play.google.com/store/apps/details?id=local.carrom.board";
        // The share text's lines are joined by newlines and end with the same link the Callurl
        // button opens.
        Assert.Contains($"share: Carrom\nCarrom\nPlay a board of carrom with me\n{link}", Do("click Share CallShare1"));
        Assert.Contains("open URL: " + link, Do("click Share Callurl"));
        Do("load \"Gameplay Modes\"");
        Assert.Contains("Play a board of carrom with me\n" + link, Do("click Share CallShareMainMenu"));
        Do("click \"Exit button\" exitButton");
        Assert.True(Runtime.QuitRequested);

        Begin();
        Do("click Striker quitButton");
        Assert.True(Runtime.QuitRequested);
    }

    [Fact]
    public void SoundsAndCollisionVolumes()
    {
        Begin();
        // GetComponents keeps the order the AudioSources were added in, so the seven volumes are
        // checked in that order.
        Assert.Equal(new[] { 0.6f, 1f, 0.7f, 1f, 1f, 1f, 1f }, Get("Sound Manager").GetComponents<AudioSource>().Select(s => s.volume));
        // A shot at 13.7: the border takes whole units, a coin the fraction too.
        Do("click Canvas readyToStrike", "move sliderpointerx1 2.5208 0 0", "click Striker shoot");
        Assert.Contains("sound: striker_border_AudioClip, volume 0.30", Do("hit Striker Border1"));
        Assert.Contains("sound: striker_coin_AudioClip, volume 0.37", Do("hit Striker BlackCoin1"));
        Do("move WhiteCoin1 2.68 0.2 3.7");
        Assert.Contains("sound: coin_coin_AudioClip, volume 0.37", Do("hit WhiteCoin1 BlackCoin1"));
        Assert.Contains("sound: coin_borderAudioClip, volume 0.30", Do("hit WhiteCoin1 Border2"));
    }

    [Fact]
    public void StrikeSidesPlaceTheReadyButtons()
    {
        // Each triple gives one side for both players and the x each ready button must take: left
        // puts strikebtn1 at +410, right and default at −410, strikebtn2 mirrored; y is −225 and
        // 225.
        foreach (var (side, x1, x2) in new[] { ("left", 410f, -410f), ("right", -410f, 410f), ("default", -410f, 410f) })
        {
            Begin();
            StrikeSelectionPanelScript.player1_StrikeDirection = StrikeSelectionPanelScript.player2_StrikeDirection = side;
            Do("load \"Match Gameplay\"");
            Assert.Equal(new Vector3(x1, -225f, 0f), Get("strikebtn1").transform.localPosition);
            Assert.Equal(new Vector3(x2, 225f, 0f), Get("strikebtn2").transform.localPosition);
        }

        // The next match mirrors both the chosen side and the button direction.
        Do("click Canvas nextMatch");
        Assert.Equal("default", StrikeSelectionPanelScript.player1_StrikeDirection);
        // The loop left both sides default with strikebtn1 at x −410; after nextMatch the side
        // still reads default but the button sits at +410.
        Assert.Equal(new Vector3(410f, -225f, 0f), Get("strikebtn1").transform.localPosition);
        StrikeSelectionPanelScript.player1_StrikeDirection = "left";
        Do("click Canvas nextMatch");
        // A left side becomes right at the next match.
        Assert.Equal("right", StrikeSelectionPanelScript.player1_StrikeDirection);
    }
}
