/*
 * States of a red packet for the player, the state byte as RedPacketView reads it (RedPacketStatus):
 * still to grab, grabbed, all gone.
 */
using Assets.Scripts.com.game.module.RedPacket;

namespace com.game.manager
{
    public enum RecvState : byte
    {
        SELECT = (byte)RedPacketStatus.CanGet,
        RECVED = (byte)RedPacketStatus.HadGet,
        OVER = (byte)RedPacketStatus.NoLeft
    }
}
