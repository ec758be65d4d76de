using System.Resources;

namespace SimplyGoodPictures.Properties
{
    /// <summary>
    /// Reads the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("SimplyGoodPictures.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The name of the splash image resource.
        /// </summary>
        internal static string SplashScreen
        {
            get
            {
                return ResourceManager.GetString("SplashScreen");
            }
        }
    }
}
