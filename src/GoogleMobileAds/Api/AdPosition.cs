/*
 * Lists six screen anchor positions for ads, numbered from zero.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1,
		TopLeft = 2,
		TopRight = 3,
		BottomLeft = 4,
		BottomRight = 5,
	}
}
