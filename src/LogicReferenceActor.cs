/*
 * Actor that resolves its GameObject through a LogicReference on every read of Instance;
 * assignments are ignored.
 */
using Inspector;
using UnityEngine;

using Logic;

[AdvancedInspector]
[AddComponentMenu("")]
public class LogicReferenceActor : LogicActor
{
    public LogicReferenceActor()
    {

    }

    [Inspect]
    public LogicReference reference = new LogicReference();

    public override GameObject Instance
    {
        get
        {
            return reference;
        }
        set
        {

        }

    }

    public override void Enable()
    {

    }
}
