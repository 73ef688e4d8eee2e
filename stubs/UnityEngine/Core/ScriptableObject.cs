// Engine stand-in: ScriptableObject, a data asset that gets Awake and OnEnable when created or loaded.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            SerializedData.FillEmptyFields(so);
            so.name = "";
            Wake(so);
            return so;
        }

        internal static void Wake(ScriptableObject so)
        {
            Engine.Register(so);
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
        }
    }
}
