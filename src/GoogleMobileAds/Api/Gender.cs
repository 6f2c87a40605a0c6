namespace GoogleMobileAds.Api
{
    // Gender information used for advertise personalization.
    public enum Gender
    {
        Unknown = 0,  // Default is unknown.
        /// <summary>
        /// Male is 1 and Female is 2, following Unknown at 0.
        /// </summary>
        Male,
        Female
    }
}
