/*
 * Holds the current quality category and applies it to Unity's QualitySettings, using each
 * Category value's position as the quality level index. Awake applies defaultCategory. Start then
 * calls the selector's Init, which may pick a different category through SetQualityLevel. A change
 * is applied only when the new level is in range and differs from the current one, and only then
 * is OnQualityChanged raised.
 */
using System;
using UnityEngine;

public class QualityManager : Manager<QualityManager> {
    public Category defaultCategory;
    private Category currentCategory;
    [Inspector.CreateDerived]
    public QualitySelector qualitySelector;

    public bool overrideEditorCategory;
    public Category overridedEditorCategory;

    private int maxQualityLevel;

    public Category CurrentCategory { get { return currentCategory; } }

    void Awake () {
        // The number of defined quality levels, used as the exclusive upper bound in
        // SetQualityLevel.
        maxQualityLevel = QualitySettings.names.Length;	
        currentCategory = defaultCategory;
        QualitySettings.SetQualityLevel( (int) currentCategory );
    }

    void Start () {
        if (qualitySelector != null) {
            // Runs after every Awake, so the selector starts from the default category already
            // applied.
            qualitySelector.Init ();
        }
    }

    public void SetQualityLevel (Category category) {
        // Rejects negative values, values at or past the level count, and the current category.
        // None of these raise the event.
        if ( ((int) category) >= 0 && ((int) category) < maxQualityLevel && category != currentCategory ) {
            currentCategory = category;
            QualitySettings.SetQualityLevel( (int) currentCategory );
            if (OnQualityChanged != null) {
                OnQualityChanged ();
            }
        }
    }

    /// <summary>
    /// The order matters: each value's position is used as the quality level index.
    /// </summary>
    public enum Category {
        Fastest,
        Fast,
        Simple,
        Good,
        Beautiful,
        Fantastic
    }

    /// <summary>
    /// The order matters: DeviceQualitySelector compares devices by their position in this list.
    /// </summary>
    public enum Device {
        iPad2Gen,
        iPhone4S,
        iPad3Gen,
        iPhone5,
        iPodTouch5Gen,
        iPadMini1Gen,
        iPad4Gen,
        iPhone5C,
        iPhone5S,
        iPadAir1,
        iPadMini2Gen,
        iPhone6,
        iPhone6Plus,
        iPadMini3Gen,
        iPadAir2,
        iPhone6S,
        iPhone6SPlus,
        iPadMini4Gen,
        iPadPro1Gen,
        iPhoneUnknown,
        iPadUnknown,
        iPodTouchUnknown,
        iOSUnknown,
        AndroidS3,
        AndroidS4,
        AndroidS5,
        AndroidS6,
        AndroidS7,
        AndroidUnknown,
        Windows,
        Mac,
        PS4,
        XboxOne,
        DeviceUnknown
    }

    public event System.Action OnQualityChanged;
}
