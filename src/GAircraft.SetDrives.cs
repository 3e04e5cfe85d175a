/*
 * Resets the throttle multiplier and timer, then gives each counted surface drive, plain and
 * labeled, a zeroed shaft and an rpm scaled from the throttle.
 */
using UnityEngine;

public partial class GAircraft : MonoBehaviour
{
    private void SetDrives(float engine_throttle)
    {
        kThrottle_ntr_multiplier = 1.0f;
        kThrottle_ntr_time = 0;

        // Only the first surfacedrives_count entries are touched.
        for (int i = 0; i < surfacedrives_count; i++)
        {
            surfacedrives[i].drive_shaft = 0;
            // For example, throttle 0.5 with ratio 2000 gives 1000 rpm.
            surfacedrives[i].drive_rpm = engine_throttle * surfacedrives[i].throttleRpmConversionRatio;
        }

        for (int i = 0; i < labeled_surfacedrives_count; i++)
        {
            labeled_surfacedrives[i].drive_shaft = 0;
            labeled_surfacedrives[i].drive_rpm = engine_throttle * labeled_surfacedrives[i].throttleRpmConversionRatio;
        }
    }
}
