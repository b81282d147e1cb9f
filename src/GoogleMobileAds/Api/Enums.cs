using UnityEngine;

namespace GoogleMobileAds.Api
{
    // Represents an ad position that would correspond directly to
    // android.view.Gravity, UIViewAutoresizing, and strings that can be passed into
    // Google Ad Manager (see : http://developer.android.com/reference/android/view/Gravity.html)
    // or https://developer.apple.com/library/ios/documentation/UIKit/Reference/UIView_Class/index.html#//apple_ref/c/tdef/UIViewAutoresizing
    public enum AdPosition
    {
        /// <summary>
        /// The members take the implicit values 0 to 5 in this order, so reordering them changes
        /// the number any native bridge receives.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    // Represents an ad gender that would correspond directly to values that can
    // be passed into Google Ad Manager.
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so it is the value of any Gender field that was never set.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
