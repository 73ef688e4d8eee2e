// Engine stand-in: Selectable, Button and InputField with their transition settings; the enabled selectables are listed; a click calls onClick.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    [Serializable]
    public class AnimationTriggers
    {
        public string normalTrigger { get; set; } = "Normal";
        public string highlightedTrigger { get; set; } = "Highlighted";
        public string pressedTrigger { get; set; } = "Pressed";
        public string disabledTrigger { get; set; } = "Disabled";
    }

    [Serializable]
    public struct Navigation
    {
        public enum Mode { Explicit = 4 }

        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { ColorTint = 1, SpriteSwap = 2, Animation = 3 }

        public bool interactable { get; set; } = true;
        public Transition transition { get; set; } = Transition.ColorTint;
        public Graphic targetGraphic { get; set; }

        public ColorBlock colors { get; set; } = new ColorBlock
        {
            normalColor = new Color(1f, 1f, 1f, 1f),
            highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
            pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
            colorMultiplier = 1f,
            fadeDuration = 0.1f,
        };

        public SpriteState spriteState { get; set; }
        public AnimationTriggers animationTriggers { get; set; } = new AnimationTriggers();
        public Navigation navigation { get; set; }

        /// <summary>The Animator on this object, which plays the triggers when the transition is Animation.</summary>
        public Animator animator { get { return GetComponent<Animator>(); } }

        static readonly List<Selectable> selectables = new List<Selectable>();

        /// <summary>The selectables that are enabled, each added by its OnEnable and removed by its OnDisable.</summary>
        public static List<Selectable> allSelectables { get { return selectables; } }

        protected override void OnEnable() { selectables.Add(this); }

        protected override void OnDisable() { selectables.Remove(this); }

        /// <summary>Interactable, and no enabled CanvasGroup above it turns interaction off.</summary>
        internal bool IsInteractable()
        {
            if (!interactable) return false;
            foreach (CanvasGroup group in GetComponentsInParent<CanvasGroup>())
                if (group.enabled && !group.interactable) return false;
            return true;
        }

        /// <summary>The press shows as a colour, sprite or trigger; none is drawn here.</summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A click on an active, enabled and interactable button calls its onClick listeners.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
