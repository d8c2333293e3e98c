/*
 * Phases of CNBGameController; None holds until LoadGame sets Idle.
 */
namespace CNBGame
{
    public enum CNBGameStatus
    {
        None,
        Idle,
        Playing,
        Over,
    }
}
