namespace Facebook.Unity
{
    /// <summary>
    /// Known Parameter names.  Not a complete list - devs can provide any strings
    /// that they think are important and that Facebook will treat as opaque.
    /// 
    /// Eventually partners will be allowed to surface their own real names for these,
    /// but for now, this list maps to what will really be recorded.
    /// </summary>
    public static class AppEventParameterName
    {
        // The centrally defined uses of these fields are documented at
        // https://developers.facebook.com/docs/mobile/android/build/#faqStandardEvents

        // The rest of these are special parameter names for Facebook-defined
        // app events - they have semantic meaning and we support buckets of them.

        public const string ContentID = "fb_content_id";
        /// <summary>
        /// These strings are the keys actually recorded with app events. A constant can be renamed
        /// freely, but changing its value changes what gets recorded. Other strings may also be
        /// used as parameter names.
        /// </summary>
        public const string ContentType = "fb_content_type";
        public const string Currency = "fb_currency";
        public const string Description = "fb_description";
        public const string Level = "fb_level";
        public const string MaxRatingValue = "fb_max_rating_value";
        public const string NumItems = "fb_num_items";
        public const string PaymentInfoAvailable = "fb_payment_info_available";
        public const string RegistrationMethod = "fb_registration_method";
        public const string SearchString = "fb_search_string";
        public const string Success = "fb_success";
    }
}
