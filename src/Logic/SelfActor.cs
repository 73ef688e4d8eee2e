/*
 * Actor named Self by default whose Instance is the GameObject carrying this component;
 * assignments are ignored.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [AddComponentMenu("")]
    public class SelfActor : LogicActor
    {
        public SelfActor()
        {
            if (string.IsNullOrEmpty(name))
                name = "Self";
        }

        public override GameObject Instance
        {
            get
            {
                return gameObject;
            }
            set
            {

            }
        }
    }
}
