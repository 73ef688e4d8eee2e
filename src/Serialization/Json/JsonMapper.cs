using System;
using System.Reflection;
using LitJson;

using Serialization.Json;


namespace Serialization.Json
{
    /// <summary>
    /// These internal types are distinct from the same-named ones in AlleTo.Utils.LitJson, and
    /// neither can stand in for the other.
    /// </summary>
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
    
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }


    internal delegate object ImporterFunc (object input);
    /// <summary>
    /// The generic forms are public, while the object-typed ones stay internal to this assembly.
    /// </summary>
    public delegate TValue ImporterFunc <TJson, TValue> (TJson input);

    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
    
    public delegate IJsonWrapper WrapperFactory ();
}
