/*
 * Keeps the timers of a controller's continuing hits, so that StopAll cuts them all at once.
 */
using System.Collections.Generic;

namespace com.u3d.bases.controller
{
    public class ContCutMgr
    {
        private readonly List<vp_Timer.Handle> _handles = new List<vp_Timer.Handle>();

        public vp_Timer.Handle NewHandle()
        {
            vp_Timer.Handle handle = new vp_Timer.Handle();
            _handles.Add(handle);
            return handle;
        }

        public void StopAll()
        {
            foreach (vp_Timer.Handle handle in _handles)
            {
                handle.Cancel();
            }
            _handles.Clear();
        }
    }
}
