/*
 * Base for named actors that resolve to a GameObject through Instance; subclasses decide where
 * that object comes from and whether assigning it has any effect.
 */
using Inspector;
using System;
using UnityEngine;

namespace Logic
{
    [AdvancedInspector]
    [Serializable]
    public abstract class LogicActor : ComponentMonoBehaviour
    {
        [SerializeField]
        protected string name = string.Empty;

        [Inspect]
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Subclasses may ignore the setter, as the camera, player and self actors do.
        /// </summary>
        public abstract GameObject Instance { get; set; }

        public virtual void Enable()
        {

        }

        public virtual void Disable()
        {

        }
    }
}
