namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Size of a banner; SmartBanner fills the screen's width.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }
}
