/*
 * Contract for a UI view: a GameObject visual, modal and back-button flags, Intro and Outro as
 * enumerators, initialization from view info, back handling, a path, a permanence flag and a
 * settable analytics screen tag.
 */
using UnityEngine;
using System.Collections;

namespace UI
{
    public interface IView
    {
        GameObject Visual { get; set; }
        bool Modal { get; }
        bool CatchAndroidBackButton { get; }

        void Destroy();

        IEnumerator Intro();

        IEnumerator Outro();

        void Init(IViewInfo viewInfo);

        void Back();

        string Path { get; }
        bool Permanent { get; }

        string AnalyticsScreenTag { get; set; }
    }
}
