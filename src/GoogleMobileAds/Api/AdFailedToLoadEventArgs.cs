namespace GoogleMobileAds.Api
{
    using System;
    using UnityEngine;

    /// Base class for GoogleMobileAdsEventArgs that have Message property. Inherits
    /// EventArgs to meet the requirements of EventHandler<T> delegate.
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        /// AdFailedToLoadEventArgs constructor.
        public AdFailedToLoadEventArgs()
        {
        }

        /// Get or set the message for the event.
        public string Message { get; set; }
    }

}
