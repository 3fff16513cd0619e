/*
 * Picks a device tier from the reported graphics memory in megabytes and stores it in
 * StaticVariables.mDeviceQuality. It then applies the matching quality level index from the
 * project's list.
 */
using UnityEngine;

public class QualitySettingsInGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The bounds are inclusive: 512 is Low, 768 or 1024 is Medium, and 1025 is HighEnd.
        if (SystemInfo.graphicsMemorySize <= 512)
        {
            StaticVariables.mDeviceQuality = eDEVICEQUALITY.Low;
        }
        else if (SystemInfo.graphicsMemorySize <= 1024)
        {
            StaticVariables.mDeviceQuality = eDEVICEQUALITY.Medium;
        }
        else
        {
            StaticVariables.mDeviceQuality = eDEVICEQUALITY.HighEnd;
        }

        SetQualitySettings();
    }

    void SetQualitySettings()
    {
        // Low maps to index 0, Medium to 3 and HighEnd to 5.
        switch (StaticVariables.mDeviceQuality)
        {
            case eDEVICEQUALITY.Low:
                {
                    QualitySettings.SetQualityLevel(0);
                    break;
                }
            case eDEVICEQUALITY.Medium:
                {
                    QualitySettings.SetQualityLevel(3);
                    break;
                }
            case eDEVICEQUALITY.HighEnd:
                {
                    QualitySettings.SetQualityLevel(5);
                    break;
                }
        }
    }
}
