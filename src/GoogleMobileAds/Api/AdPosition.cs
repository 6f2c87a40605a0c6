namespace GoogleMobileAds.Api
{
    // This enumerates supported AdPositions for banner Ads.
    public enum AdPosition
    {
        /// <summary>
        /// Top is pinned to 0, and the later members follow in order, so Bottom is 1 and
        /// BottomRight is 5.
        /// </summary>
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
