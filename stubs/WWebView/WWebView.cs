// Stands in for the WWebView plugin's WWebView component (ICODES.STUDIO.WWebView): there is no browser. Navigate
// reports the start and the completion of the navigation at the URL it was given; no page is fetched or shown.
using System;
using UnityEngine;

namespace ICODES.STUDIO.WWebView
{
    public class WWebView : MonoBehaviour
    {
        public event Action<WWebView, string> OnStartNavigation;
        public event Action<WWebView, string> OnNavigationCompleted;

        public void Navigate(string url)
        {
            if (OnStartNavigation != null)
            {
                OnStartNavigation(this, url);
            }
            if (OnNavigationCompleted != null)
            {
                OnNavigationCompleted(this, url);
            }
        }

        /// <summary>Closes the view: the component is removed.</summary>
        public void Destroy()
        {
            UnityEngine.Object.Destroy(this);
        }
    }
}
