/*
 * Hands the target scale and duration to TimeManager once, then counts the duration down in
 * unscaled time.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [AddComponentMenu("")]
	[AdvancedInspector]
    [Descriptor(Name = "Time Scale")]
    public class TimeScaleAction : LogicAction
    {
        [Inspect, SerializeField]
        private float time;
        [SerializeField, Inspect]
        private float scale = 1;

        private float timer;

        public override void Enable()
        {
            timer = time;
        }

        public override bool Play()
        {
            // True only on the first call after Enable; with time 2 and frames of 0.5 seconds, the
            // action resolves on the fourth call.
            if (timer == time)
                TimeManager.SetTarget(scale, time);

            timer -= Time.unscaledDeltaTime;
            return timer <= 0;
        }
    }
}
