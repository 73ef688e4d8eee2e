/*
 * Runs actions when a condition changes: onTrue when it turns true and onFalse when it turns
 * false. Start enables each non-null block once, and Update tests the condition every frame
 * against the previous frame's result.
 */
using Inspector;
using UnityEngine;

using Logic;

[AdvancedInspector]
public class LogicSwitch : MonoBehaviour
{
    [Inspect, CreateDerived]
    public LogicCondition condition;

    [Inspect, CreateDerived]
    public LogicAction[] onTrue;

    [Inspect, CreateDerived]
    public LogicAction[] onFalse;

    private bool result;

    void Start()
    {
        if (condition)
            condition.Enable();

        foreach (LogicAction action in onTrue)
        {
            if (action)
                action.Enable();
        }

        foreach (LogicAction action in onFalse)
        {
            if (action)
                action.Enable();
        }
    }

    void Update()
    {
        bool conditionResult;
        if (condition)
            conditionResult = condition.Play();
        else
            conditionResult = true;

        if (conditionResult && !result && onTrue.Length > 0)
        {
            foreach (LogicAction action in onTrue)
            {
                // Each action gets one Play call per change, and its return value is not used.
                if (action)
                    action.Play();
            }
        }         
        else if (!conditionResult && result && onFalse.Length > 0)
        {
            foreach (LogicAction action in onFalse)
            {
                if (action)
                    action.Play();
            }
        }

        result = conditionResult;
    }
}
