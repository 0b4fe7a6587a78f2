using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the event arguments passed to a handler of the
    /// AdFailedToLoadEvent event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the failure message associated with the event.
        /// </summary>
        public string Message { get; set; }
    }
}
