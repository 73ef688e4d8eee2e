/*
 * Actor named Player by default; its Instance is always null and assignments are ignored, so
 * blocks using it get no GameObject.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [AddComponentMenu("")]
    public class PlayerActor : LogicActor
    {
        public PlayerActor()
        {
            if (string.IsNullOrEmpty(name))
                name = "Player";
        }

        public override GameObject Instance
        {
            get
            {
                return null;
            }
            set
            {

            }
        }
    }
}
