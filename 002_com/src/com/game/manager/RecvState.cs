/*
 * States of a red packet for the player: still to grab, grabbed, all gone.
 */
namespace com.game.manager
{
    public enum RecvState : byte
    {
        SELECT = 0,
        RECVED = 1,
        OVER = 2
    }
}
