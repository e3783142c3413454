/*
 * Log texts for each connection kind, a separator line, and the registry subkey and value name
 * under which a wireless port setting is kept.
 */
namespace AnsurESA615Mini
{
    static class GeneralConstants
    {
        public const string DELIMITER = "  --------------------------------- ";

        public const string WIFI_CONNECT = "Wi-Fi Communication established with :: ";

        public const string BT_CONNECT = "Bluetooth communication established with :: ";

        public const string SERIAL_CONNECT = "Serial port communication established";

        public const string CONNECTED_PORT = "  Wireless communication is established with port :: ";

        /// <summary>
        /// A verbatim string, so each backslash is literal; RegistryConstants writes its separators
        /// as \\ in a regular string.
        /// </summary>
        public const string REGISTRY_PATH = @"Software\Selmetra\Ansur\ESA615\ESA615_MiniPlugIn";

        public const string REGISTRY_VALUE_NAME = "Wireless_PORT";
    }
}
