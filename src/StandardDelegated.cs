/// <summary>
/// Shared event handler signatures: a parameterless GenericEventHandler, a sender-only handler, one
/// taking an argument array, and sender-plus-value handlers for bool, float, int, string, object,
/// System.Type, Unity colliders, collisions and 2D to 4D vectors. Each handler that takes a sender
/// receives it as its first argument.
/// </summary>
public delegate void GenericEventHandler();
public delegate void ActionEventHandler(object sender, object[] args);
public delegate void BoolEventHandler(object sender, bool value);
public delegate void ColliderEventHandler(object sender, UnityEngine.Collider value);
public delegate void CollisionEventHandler(object sender, UnityEngine.Collision value);
public delegate void FloatEventHandler(object sender, float value);
public delegate void IntEventHandler(object sender, int value);
public delegate void ObjectEventHandler(object sender, object value);
public delegate void SenderEventHandler(object sender);
public delegate void StringEventHandler(object sender, string value);
public delegate void TypeEventHandler(object sender, System.Type value);
public delegate void Vector2EventHandler(object sender, UnityEngine.Vector2 value);
public delegate void Vector3EventHandler(object sender, UnityEngine.Vector3 value);
public delegate void Vector4EventHandler(object sender, UnityEngine.Vector4 value);
