/*
 * Names the three play modes: single player, or two players with five shots or one.
 */
namespace Vision.Gameplay
{
    public enum GameMode
    {
        SinglePlayer,
        TwoPlayerFiveShots,
        TwoPlayerOneShot
    }
}
