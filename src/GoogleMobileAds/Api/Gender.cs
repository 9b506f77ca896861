/*
 * Gender values in the Google Mobile Ads namespace, numbered explicitly from 0.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
