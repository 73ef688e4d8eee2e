/*
 * Hands the camera to the module the character walks into. Awake finds the nearest Module among
 * the parents, and a trigger hit from the Character layer passes it to SetModule.
 */
using Inspector;
using UnityEngine;

public class ModuleDelimiter : MonoBehaviour
{
    private Module module;

    void Awake()
    {
        module = FindModule();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            SetModule(module);
        }
    }

    public static void SetModule(Module moduleToMove)
    {
        // With a focus point, the camera targets that point and SetNextZoomOut gets true;
        // otherwise it follows the main character with false. In both cases the character is
        // flagged as in a new module.
        if (moduleToMove.useFocusPoint)
        {
            CameraManager.Instance.SetNextTarget(moduleToMove.focusPoint, moduleToMove.transitionSpeed);
            CameraZoom.Instance.SetNextZoomOut(true, moduleToMove.focusFovChange);
        }
        else
        {
            CameraManager.Instance.SetNextTarget(MainCharacter.Instance.transform, moduleToMove.transitionSpeed);
            CameraZoom.Instance.SetNextZoomOut(false, moduleToMove.focusFovChange);
        }
        MainCharacter.Instance.NewModuleFlag = true;
    }

    private Module FindModule()
    {
        Module mod = null;
        Transform currentTransform = transform.parent;
        while (currentTransform != null)
        {
            mod = currentTransform.GetComponent<Module>();
            if (mod == null)
            {
                currentTransform = currentTransform.parent;
            }
            else
            {
                return mod;
            }
        }
        // Reached only when no parent has a Module, so the result is null.
        return mod;
    }
}
