namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the user's gender. This may be a value defined by GenderExtras or
    /// an arbitrary value.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unspecified.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male.
        /// </summary>
        Male,

        /// <summary>
        /// Female.
        /// </summary>
        Female
    }
}
