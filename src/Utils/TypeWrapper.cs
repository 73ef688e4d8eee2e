/*
 * Keeps a Type as its assembly-qualified name so it can be serialized. Reading resolves the name
 * again and gives null when it can't.
 */
using System;
using UnityEngine;

namespace Utils
{
    [Serializable]
    public class TypeWrapper
    {
        [SerializeField]
        private String type = string.Empty;

        [Inspector.Inspect]
        public Type Type
        {
            get
            {
                return Type.GetType(type);
            }
            set
            {
                type = value.AssemblyQualifiedName;
            }
        }
    }
}
