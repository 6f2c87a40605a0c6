// A plain stand-in of the Google Mobile Ads plug-in, written for this project: only the two
// types that the ad client interfaces in src/GoogleMobileAds/Common name. No ads are shown.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
