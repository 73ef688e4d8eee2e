/*
 * Actor whose Instance is a copy of a template asset. Enable spawns it when spawnOnStart is set,
 * Disable destroys it when unspawnOnEnd is set, and SpawnAction or UnspawnAction can do the same
 * on demand.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [AddComponentMenu("")]
    public class SpawnActor : LogicActor
    {
        [Inspect, DontAllowSceneObject]
        public GameObject Template
        {
            get
            {
                return template;
            }
            set
            {
                template = value;
            }
        }

        [Inspect]
        public bool spawnOnStart = true;
        [Inspect]
        public bool unspawnOnEnd = true;

        [SerializeField]
        private GameObject template;
        protected GameObject instance;

        public override GameObject Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        public override void Enable()
        {
            if (spawnOnStart && template)
                Spawn();
        }

        public override void Disable()
        {
            if (unspawnOnEnd && instance)
                Unspawn();
        }

        public virtual void Spawn()
        {
            // An existing instance is kept, so repeated Spawn calls create only one copy.
            if (!instance)
                instance = Object.Instantiate(template);
        }

        public virtual void Unspawn()
        {
            // The field is cleared at once, while Unity's Destroy takes effect at the end of the
            // current frame.
            Object.Destroy(instance);
            instance = null;
        }
    }
}
