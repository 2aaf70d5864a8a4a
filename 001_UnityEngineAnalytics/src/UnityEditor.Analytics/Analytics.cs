namespace UnityEditor.Analytics
{
    [InitializeOnLoad]
    internal class AnalyticsEventTrackerEditorCallbacks
    {
        static AnalyticsEventTrackerEditorCallbacks()
        {
            bool disableMenu = true;
            #if UNITY_ANALYTICS_EVENT_TRACKER
			disableMenu = false;
            #endif

            AnalyticsEventTrackerEditor.SetServiceMenuDelegate(disableMenu);
        }
    }
}
