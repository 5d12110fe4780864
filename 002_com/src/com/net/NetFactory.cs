/*
 * Creates the socket implementation used as an ISocket.
 */
namespace com.net
{
	public class NetFactory
	{
		public static com.net.interfaces.ISocket newSocket ()
		{
			return new NetSocket ();
		}
	}
}
