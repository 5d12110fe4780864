/*
 * Keeps a lazily created shared seconds counter, which a timer advances by one each second once a
 * value is assigned to Timestamp.
 */
using com.game.Public.Confirm;
namespace com.game.module.SystemData
{
    public class ServerTime
    {
        private static ServerTime _instance;
        private int _timestamp;

        public int Timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
                // Each assignment restarts ticking. Pending UpdateServerTime timers are cancelled,
                // then a new one adds 1 every second, up to 10000000 times.
                vp_Timer.CancelAll("UpdateServerTime");
                vp_Timer.In(1.0f, new vp_Timer.Callback(UpdateServerTime), 10000000, 1.0f, null);
            }
        }

        private void UpdateServerTime()
        {
            _timestamp = _timestamp + 1;
        }

        public static ServerTime Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ServerTime();
                }
                return ServerTime._instance;
            }
            set
            {
                ServerTime._instance = value;
            }
        }
    }
}
