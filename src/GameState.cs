/// <summary>
/// State of the running mission; MissionBase counts down only in GameGame and opens the end
/// panels in GameSucceed and GameFailure.
/// </summary>
public enum GameState
{
    GameGame,
    GameNomal,
    GameMotion,
    GameBomb,
    GameRemoveBomb,
    GameSucceed,
    GameFailure,
    Mission5SportsmanShooting,
    Mission5RefereeShooting,
    Mission5SportsmanRunning,
}
