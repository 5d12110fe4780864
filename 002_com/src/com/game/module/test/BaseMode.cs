/*
 * The base of every mode (a module's data), one instance per mode type. A mode changes its data
 * and then calls DataUpdate or DataUpdateWithParam with one of its update codes; every listener
 * added to dataUpdated or dataUpdatedWithParam is called with the mode as sender. ShowTips is the
 * red dot that the main screen shows for the module.
 */
namespace com.game.module.test
{
    public class BaseMode<T> : Singleton<T> where T : new()
    {
        public DataUpateHandler dataUpdated;
        public DataUpateHandlerWithParam dataUpdatedWithParam;
        private bool showTips;

        public virtual bool ShowTips
        {
            get { return showTips; }
            set { showTips = value; }
        }

        public void DataUpdate(int code)
        {
            if (dataUpdated != null)
            {
                dataUpdated(this, code);
            }
        }

        public void DataUpdateWithParam(int code, object param)
        {
            if (dataUpdatedWithParam != null)
            {
                dataUpdatedWithParam(this, code, param);
            }
        }
    }
}
