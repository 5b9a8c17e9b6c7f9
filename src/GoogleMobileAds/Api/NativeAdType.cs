/*
 * Native ad kind with a single value, CustomTemplate, fixed at zero.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
