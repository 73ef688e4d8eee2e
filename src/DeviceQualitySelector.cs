/*
 * Maps the running hardware to a device entry, then to a quality category, and passes that
 * category to the quality manager. Init runs detection first because SelectCategory compares the
 * detected device against the table's keys. Detection reads only the core count, clock speed and
 * memory size, and always returns one of the Android entries. Selection takes the first table key
 * at or after the detected device in the Device enum's declaration order, so that order is what
 * the table relies on.
 */
using System;
using System.Collections.Generic;
using Inspector;
using UnityEngine;

[AddComponentMenu ("")]
public class DeviceQualitySelector : QualitySelector {
    /// <summary>
    /// Keeps its default value when no table key matches, because SelectCategory then assigns
    /// nothing.
    /// </summary>
    QualityManager.Category currentCategory;
    QualityManager.Device currentDevice;
    public bool overrideEditorDevice;
    public QualityManager.Device overridedEditorDevice;

    public QualityManager.Category CurrentCategory { get { return currentCategory; } }
    public QualityManager.Device CurrentDevice { get { return currentDevice; } }

    [SerializeField]
    [Inspect]
    private CategoryForDeviceDictionary categoryForDevice = new CategoryForDeviceDictionary ();

    public override void Init () {
        DetectDevice ();
        SelectCategory ();
    }

    void DetectDevice () {
        currentDevice = QualityManager.Device.DeviceUnknown;
        // Android
        if (SystemInfo.processorCount <= 2) {
            currentDevice = QualityManager.Device.AndroidS3;
        } else if (SystemInfo.processorCount <= 4) {
            if (SystemInfo.processorFrequency < 1800 && SystemInfo.systemMemorySize <= 2000) {
                currentDevice = QualityManager.Device.AndroidS3;
            } else if (SystemInfo.processorFrequency <= 1900 && SystemInfo.systemMemorySize <= 2000) {
                currentDevice = QualityManager.Device.AndroidS4;
            } else if (SystemInfo.processorFrequency <= 2000 && SystemInfo.systemMemorySize <= 2000) {
                currentDevice = QualityManager.Device.AndroidS5;
            } else if (SystemInfo.processorFrequency <= 2000 && SystemInfo.systemMemorySize <= 3000) {
                currentDevice = QualityManager.Device.AndroidS6;
            } else if (SystemInfo.processorFrequency <= 2200 && SystemInfo.systemMemorySize <= 4000) {
                currentDevice = QualityManager.Device.AndroidS7;
            } else {
                currentDevice = QualityManager.Device.AndroidUnknown;
            }
        } else {
            currentDevice = QualityManager.Device.AndroidUnknown;
        }
    }

    void SelectCategory () {
        // The keys are copied out as ints so they can be sorted by declaration order. The
        // dictionary's own order is not relied on.
        List<int> devices = new List<int> (categoryForDevice.Count);

        foreach (KeyValuePair<QualityManager.Device, QualityManager.Category> entry in categoryForDevice) {
            devices.Add((int)entry.Key);
        }

        devices.Sort ();

        bool found = false;
        for (int i = 0; i < devices.Count; i++) {
            // Picks the smallest key that is at or after the detected device. For example, with
            // keys AndroidS3, AndroidS5 and Windows, a detected AndroidS4 gets the AndroidS5
            // entry's category.
            if (currentDevice <= ( (QualityManager.Device) devices[i])) {
                currentCategory = categoryForDevice[ (QualityManager.Device) devices[i]];
                found = true;
                break;
            }
        }

        // With no match, the manager's current level is left as it is.
        if (found) {
            Manager<QualityManager>.Instance.SetQualityLevel (currentCategory);
        }
    }

    [Serializable]
    private class CategoryForDeviceDictionary : UDictionary<QualityManager.Device, QualityManager.Category> {

    }
}
