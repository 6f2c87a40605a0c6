using UnityEngine;

public static class Device
{
    /// <summary>
    /// True on a device with less than 1024 MB of memory. Radar hides itself on such a device.
    /// </summary>
    public static bool isWeakDevice
    {
        get
        {
            return SystemInfo.systemMemorySize < 1024;
        }
    }
}
