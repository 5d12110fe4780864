/*
 * The server's error codes that the client treats apart from their message.
 */
namespace com.game.Public.Message
{
    public enum ErrorCode : ushort
    {
        ROLE_CANT_VIGOUR = 102
    }
}
