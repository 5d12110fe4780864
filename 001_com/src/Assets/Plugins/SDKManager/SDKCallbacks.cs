/*
 * Delegate types that carry SDK results; the login and pay callbacks pass their result on as
 * LitJson data.
 */
using LitJson;

namespace Assets.Plugins.SDKManager
{
    public delegate void SDK_InitCallback();

    public delegate void SDK_LoginCallback(JsonData result);

    public delegate void SDK_SwitchAccountCallback();

    public delegate void SDK_PayCallback(JsonData result);
}
