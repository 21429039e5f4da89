using UnityEngine;

public static class DeviceInfo
{
    public static bool IsSD() {
        // 172800 pixels is, for example, 480 x 360; a screen of that size or smaller, or 512 MB of
        // memory or less, counts as SD.
        if (Screen.width * Screen.height <= 172800 || SystemInfo.systemMemorySize <= 512) { // the second case is just that is how I'm classifying the device for now...
            return true;
        }
        return false;     
    }
    /// <summary>
    /// Low-end currently means exactly the same as SD.
    /// </summary>
    public static bool IsLowEnd() {
        return IsSD();
    }
}
