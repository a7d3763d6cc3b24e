// Stand-in for the Alipay app installed on the phone: the device binds its pay service by the service's action.
using Com.Alipay.Android.App;

namespace Android.App
{
    public static partial class Device
    {
        static Device() { RemoteServices[AlixPayService.Action] = () => AlixPayService.Binder; }
    }
}
