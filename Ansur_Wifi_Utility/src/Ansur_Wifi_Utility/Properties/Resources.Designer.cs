namespace Ansur_Wifi_Utility.Properties
{
    /// <summary>
    /// The library's resources (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("Ansur_Wifi_Utility.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap help
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("help");
            }
        }
    }
}
