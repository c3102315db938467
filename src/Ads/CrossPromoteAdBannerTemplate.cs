/*
 * String identifiers for four cross-promotion banner templates, each constant's value matching its
 * own name.
 */
namespace Ads
{
    public static class CrossPromoteAdBannerTemplate
    {
        public const string Template1 = "TEMPLATE1";
        public const string Template2 = "TEMPLATE2";
        public const string Template3 = "TEMPLATE3";
        public const string Template4 = "TEMPLATE4";
    }
}
