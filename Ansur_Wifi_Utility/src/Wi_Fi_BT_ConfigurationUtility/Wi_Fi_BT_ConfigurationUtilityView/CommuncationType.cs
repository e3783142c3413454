/*
 * Two communication kinds, Bluetooth or Wi-Fi; Bluetooth is the zero default.
 */
namespace Wi_Fi_BT_ConfigurationUtility.Wi_Fi_BT_ConfigurationUtilityView
{
    public enum CommuncationType
    {
        BLUETOOTH,
        WIFI
    }
}
