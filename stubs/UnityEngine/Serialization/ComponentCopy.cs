// Engine stand-in: a hook for the plug-in stand-ins (not engine API): a copy of one component on its own GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// What an editor plug-in does when it duplicates a component: a new component of the same type on the
    /// same GameObject, its serialized fields copied by the engine's rules (references to the original
    /// point at the copy, other references are kept), then woken as AddComponent wakes one.
    /// </summary>
    public static class ComponentCopy
    {
        public static T Duplicate<T>(T original) where T : Component
        {
            if (original == null) throw new System.ArgumentException("The component you want to copy is null.");
            if (original is Transform) throw new System.ArgumentException("A GameObject has only one Transform.");
            GameObject owner = original.gameObject;
            Component copy = owner.AttachNew(original.GetType());
            Cloner.CopyFields(original, copy, new Dictionary<Object, Object> { [original] = copy }, 0);
            if (!owner.isAsset) Engine.ComponentAdded(copy);
            return (T)copy;
        }
    }
}
