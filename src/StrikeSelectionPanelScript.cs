/// <summary>
/// Each player's chosen strike side, "left", "right" or "default"; StandardTouchScript.Start places
/// the ready buttons by it and GameUIScript.nextMatch mirrors it.
/// </summary>
public class StrikeSelectionPanelScript
{
    public static string player1_StrikeDirection = "default";
    public static string player2_StrikeDirection = "default";
}
