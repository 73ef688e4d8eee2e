/*
 * A Button subclass that screens pointer presses and clicks before passing them to the base
 * Button, then runs its own side effects: cooldown, audio, closing the enclosing View and opening
 * another View type. A press or click is dropped while a cooldown coroutine runs, while UIManager
 * reports a transition or a prompt (when those options are set), or after a single click has
 * already been used. hasSingleClicked and clickDelayCoroutine are shared by OnPointerClick,
 * ResetClick and WaitForClickAsync, and OnEnable resets both. Private properties expose inherited
 * Selectable settings to the Inspect attributes, whose string arguments match the condition
 * methods and properties of this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Inspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Represents a button in a user interface.
    /// </summary>
    [IgnoreBase]
    public class UButton : Button
    {
        /// <summary>
        /// Subscribers receive only the button's analyticButtonClick tag, not the button itself.
        /// </summary>
        public delegate void ButtonClickAnalyticEventHandler(string tag);

        /// <summary>
        /// Static, so one subscription hears clicks from every UButton; it is raised only by
        /// buttons whose tag was non-empty when Awake ran.
        /// </summary>
        public static event ButtonClickAnalyticEventHandler OnButtonClicked;

        /// <summary>
        /// When true, Awake and the Interactable setter recolor adjustedGraphics to match the
        /// interactable state.
        /// </summary>
        [SerializeField]
        [Inspect("IsSprite")]
        private bool colorWhenDisabled;

        #region FIELDS

        /// <summary>
        ///	Sound played on button tap.
        /// </summary>
        [Expandable(false)]
        [SerializeField]
        protected Audio.AudioItem audio;

        /// <summary>
        /// Played only when audio is null.
        /// </summary>
        [SerializeField]
        private AudioTag audioTag = AudioTag.SFX_ButtonGeneric;

        /// <summary>
        ///	Tag sent with analytics OnButtonClicked event.
        /// </summary>
        public string analyticButtonClick = string.Empty;

        /// <summary>
        ///	Option to close associated View on tap.
        /// </summary>
        [SerializeField]
        private bool closeView;

        /// <summary>
        /// With this set, both pointer handlers return early while UIManager.Transitioning is true.
        /// </summary>
        [Inspect]
        [SerializeField]
        protected bool disabledOnTransition;

        [SerializeField]
        [Inspect]
        protected bool disabledWhenPromptActive;

        [Inspect]
        [SerializeField]
        protected bool singleClickOnly;

        /// <summary>
        /// Set by every interactable click; it blocks input only together with singleClickOnly,
        /// until ResetClick clears it.
        /// </summary>
        protected bool hasSingleClicked;

        /// <summary>
        /// Cooldown in seconds after a click; zero or less starts no cooldown.
        /// </summary>
        [SerializeField]
        [Inspect]
        protected float delayBetweenClicks;

        /// <summary>
        /// Non-null while a cooldown runs, and both pointer handlers return early during that time.
        /// </summary>
        protected Coroutine clickDelayCoroutine;

        /// <summary>
        /// When true, a click that passes the other checks shows the unavailable-content prompt and
        /// never reaches the base click, so no onClick listener runs.
        /// </summary>
        [SerializeField]
        private bool unavailableOnDevice;

        /// <summary>
        ///	Serialization of menu type. Required to serialize type.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private string menu;

        /// <summary>
        /// Used for adjustedGraphics while interactable; adjustedColor is used otherwise. The
        /// defaults keep white and halve the alpha from 1.0 to 0.5.
        /// </summary>
        [SerializeField]
        [Inspect("ColorWhenDisabled")]
        private Color initialColor = new (1.0f, 1.0f, 1.0f, 1.0f);

        [Inspect("ColorWhenDisabled")]
        [SerializeField]
        private Color adjustedColor = new (1.0f, 1.0f, 1.0f, 0.5f);

        [Inspect("ColorWhenDisabled")]
        [SerializeField]
        private List<Graphic> adjustedGraphics = new ();

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Hides the base property with new, so only assignments made through a UButton reference
        /// run Colorize. Setting interactable through a Selectable or Button reference skips the
        /// recolor.
        /// </summary>
        [Inspect(-10)]
        public new bool Interactable
        {
            get => base.interactable;
            set
            {
                base.interactable = value;
                if (colorWhenDisabled)
                {
                    Colorize();
                }
            }
        }

        [Inspect(-9)]
        private Transition Transition
        {
            get => transition;
            set => transition = value;
        }

        [Inspect("IsColorOrSprite")]
        private Graphic TargetGraphic
        {
            get => targetGraphic;
            set => targetGraphic = value;
        }

        /// <summary>
        /// ColorBlock is a struct, so this setter and the similar ones below copy it, change one
        /// member and assign the copy back. Changing the returned copy in place would not reach the
        /// button.
        /// </summary>
        [Inspect("IsColor")]
        private Color NormalColor
        {
            get => colors.normalColor;
            set
            {
                var col = colors;
                col.normalColor = value;
                colors = col;
            }
        }

        [Inspect("IsColor")]
        private Color HighlightedColor
        {
            get => colors.highlightedColor;
            set
            {
                var col = colors;
                col.highlightedColor = value;
                colors = col;
            }
        }

        [Inspect("IsColor")]
        private Color PressedColor
        {
            get => colors.pressedColor;
            set
            {
                var col = colors;
                col.pressedColor = value;
                colors = col;
            }
        }

        [Inspect("IsColor")]
        private Color DisabledColor
        {
            get => colors.disabledColor;
            set
            {
                var col = colors;
                col.disabledColor = value;
                colors = col;
            }
        }

        [Inspect("IsColor")]
        [RangeValue(1f, 5f)]
        private float ColorMultiplier
        {
            get => colors.colorMultiplier;
            set
            {
                var col = colors;
                col.colorMultiplier = value;
                colors = col;
            }
        }

        [Inspect("IsColor")]
        private float FadeDuration
        {
            get => colors.fadeDuration;
            set
            {
                var col = colors;
                col.fadeDuration = value;
                colors = col;
            }
        }

        [Inspect("IsSprite")]
        private Sprite HighlightedSprite
        {
            get => spriteState.highlightedSprite;
            set
            {
                var sprite = spriteState;
                sprite.highlightedSprite = value;
                spriteState = sprite;
            }
        }

        [Inspect("IsSprite")]
        private Sprite PressedSprite
        {
            get => spriteState.pressedSprite;
            set
            {
                var sprite = spriteState;
                sprite.pressedSprite = value;
                spriteState = sprite;
            }
        }

        [Inspect("IsSprite")]
        private Sprite DisabledSprite
        {
            get => spriteState.disabledSprite;
            set
            {
                var sprite = spriteState;
                sprite.disabledSprite = value;
                spriteState = sprite;
            }
        }

        /// <summary>
        /// Read-only; named by the Inspect attribute on the color fields.
        /// </summary>
        private bool ColorWhenDisabled => colorWhenDisabled;

        [Inspect("IsAnimation", -8)]
        private string NormalTrigger
        {
            get => animationTriggers.normalTrigger;
            set
            {
                var trigger = animationTriggers;
                trigger.normalTrigger = value;
                animationTriggers = trigger;
            }
        }

        [Inspect("IsAnimation", -8)]
        private string HighlightedTrigger
        {
            get => animationTriggers.highlightedTrigger;
            set
            {
                var trigger = animationTriggers;
                trigger.highlightedTrigger = value;
                animationTriggers = trigger;
            }
        }

        [Inspect("IsAnimation", -8)]
        private string PressedTrigger
        {
            get => animationTriggers.pressedTrigger;
            set
            {
                var trigger = animationTriggers;
                trigger.pressedTrigger = value;
                animationTriggers = trigger;
            }
        }

        [Inspect("IsAnimation", -8)]
        private string DisabledTrigger
        {
            get => animationTriggers.disabledTrigger;
            set
            {
                var trigger = animationTriggers;
                trigger.disabledTrigger = value;
                animationTriggers = trigger;
            }
        }

        /// <summary>
        /// This property shares its name with the Navigation type, which is why IsExplicit has to
        /// spell out UnityEngine.UI.Navigation.Mode.
        /// </summary>
        [Inspect]
        private Navigation.Mode Navigation
        {
            get => navigation.mode;
            set
            {
                var nav = navigation;
                nav.mode = value;
                navigation = nav;
            }
        }

        /// <summary>
        /// The SelectOn properties are tied to IsExplicit, which holds only when the navigation
        /// mode is Explicit.
        /// </summary>
        [Inspect("IsExplicit")]
        private Selectable SelectOnUp
        {
            get => navigation.selectOnUp;
            set
            {
                var nav = navigation;
                nav.selectOnUp = value;
                navigation = nav;
            }
        }

        [Inspect("IsExplicit")]
        private Selectable SelectOnDown
        {
            get => navigation.selectOnDown;
            set
            {
                var nav = navigation;
                nav.selectOnDown = value;
                navigation = nav;
            }
        }

        [Inspect("IsExplicit")]
        private Selectable SelectOnLeft
        {
            get => navigation.selectOnLeft;
            set
            {
                var nav = navigation;
                nav.selectOnLeft = value;
                navigation = nav;
            }
        }

        [Inspect("IsExplicit")]
        private Selectable SelectOnRight
        {
            get => navigation.selectOnRight;
            set
            {
                var nav = navigation;
                nav.selectOnRight = value;
                navigation = nav;
            }
        }

        /// <summary>
        /// Exposes the inherited onClick event under the base class's serialized field name.
        /// </summary>
        [Inspect(10)]
        private ButtonClickedEvent m_OnClick
        {
            get => onClick;
            set => onClick = value;
        }

        /// <summary>
        /// Kept in menu as an assembly-qualified name. An empty name reads as null, and
        /// Type.GetType also returns null for a name it cannot resolve. Either way a click opens no
        /// view. Restrict names GetMenuType.
        /// </summary>
        [Inspect(2)]
        [Expandable(false)]
        [Restrict("GetMenuType")]
        private Type Menu
        {
            get => string.IsNullOrEmpty(menu) ? null : Type.GetType(menu);
            set => menu = value is null ? string.Empty : value.AssemblyQualifiedName;
        }

        /// <summary>
        /// Layer passed to UIManager.ShowView together with Menu.
        /// </summary>
        [Inspect(3)]
        [SerializeField]
        private ViewLayers layer = ViewLayers.Main;
        #endregion

        #region INITIALIZATION

        /// <summary>
        /// Colorizing here makes the graphics match the starting interactable state. The tag is
        /// checked once, here, but the listener reads analyticButtonClick when it fires. A tag that
        /// is empty now never sends an event, while a tag changed later sends the new value.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            if (colorWhenDisabled)
            {
                Colorize();
            }

            if (analyticButtonClick != string.Empty)
            {
                onClick.AddListener(() => { SendAnalyticButtonClicked(analyticButtonClick); });
            }
        }

        private void SendAnalyticButtonClicked(string tag)
        {
            OnButtonClicked?.Invoke(tag);
        }

        /// <summary>
        /// For example, an interactable button paints every listed graphic with initialColor; a
        /// non-interactable one paints them with adjustedColor.
        /// </summary>
        private void Colorize()
        {
            for (var i = 0; i < adjustedGraphics.Count; i++)
            {
                adjustedGraphics[i].color = Interactable ? initialColor : adjustedColor;
            }
        }

        #endregion

        #region HCI

        /// <summary>
        /// Builds the choices for Menu. The leading null entry stands for no menu. Every type in
        /// every loaded assembly that is assignable to View is added, View itself included.
        /// </summary>
        private IList GetMenuType()
        {
            var list = new List<Type> { null };

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                list.AddRange(assembly.GetTypes().Where(x => typeof(View).IsAssignableFrom(x)));
            }

            return list;
        }

        #endregion

        #region IUNITY BEHAVIOR

        /// <summary>
        /// Deactivating a GameObject stops its coroutines, so WaitForClickAsync may never clear
        /// clickDelayCoroutine. Resetting here keeps a re-enabled button from staying blocked and
        /// re-arms a single-click button.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            ResetClick();
        }

        /// <summary>
        /// Applies the same four checks as OnPointerClick, so the base press state is not entered
        /// for a press whose click would be dropped.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData)
        {
            if (clickDelayCoroutine != null)
            {
                return;
            }

            if (disabledOnTransition && UIManager.Transitioning)
            {
                return;
            }

            if (disabledWhenPromptActive && UIManager.PromptOnScreen)
            {
                return;
            }

            if (singleClickOnly && hasSingleClicked)
            {
                return;
            }

            base.OnPointerDown(eventData);
        }

        /// <summary>
        /// The checks run before the unavailable prompt, so a click during a cooldown or a
        /// transition shows nothing.
        /// </summary>
        public override void OnPointerClick(PointerEventData eventData)
        {
            if (clickDelayCoroutine != null)
            {
                return;
            }

            if (disabledOnTransition && UIManager.Transitioning)
            {
                return;
            }

            if (disabledWhenPromptActive && UIManager.PromptOnScreen)
            {
                return;
            }

            if (singleClickOnly && hasSingleClicked)
            {
                return;
            }

            if (unavailableOnDevice)
            {
                GenericPrompt.Pop(GenericPrompt.CannedMessage.UNAVAILABLE_CONTENT);
                return;
            }

            // The base click invokes onClick, including the analytics listener, only when the
            // button is active and interactable.
            base.OnPointerClick(eventData);

            // A non-interactable click leaves hasSingleClicked false and triggers no cooldown,
            // audio or view change.
            if (!Interactable)
            {
                return;
            }

            hasSingleClicked = true;

            // With delayBetweenClicks at 0.5, a click at t=0 starts the coroutine and clicks are
            // ignored until about t=0.5. WaitForSeconds uses scaled time, so with a timeScale of 0
            // the cooldown lasts until ResetClick.
            if (delayBetweenClicks > 0f)
            {
                clickDelayCoroutine = StartCoroutine(WaitForClickAsync());
            }

            // A per-button AudioItem takes precedence over the audioTag fallback.
            if (audio != null)
            {
                Audio.AudioManager.Play(audio);
            }
            else
            {
                Audio.AudioManager.Play(audioTag, false);
            }

            // GetComponentInParent also checks this GameObject. Closing runs before showing, so
            // one click can both close the enclosing view and open the Menu view.
            var view = GetComponentInParent<View>();
            if (closeView && view != null)
            {
                UIManager.CloseView(view);
            }

            var type = Menu;
            if (type != null)
            {
                UIManager.ShowView(type, layer, null);
            }
        }

        #endregion

        #region INSPECTOR CONDITIONS

        private bool IsColor()
        {
            return transition == Transition.ColorTint;
        }

        private bool IsColorOrSprite()
        {
            return transition is Transition.ColorTint or Transition.SpriteSwap;
        }

        private bool IsSprite()
        {
            return transition == Transition.SpriteSwap;
        }

        private bool IsAnimation()
        {
            return transition == Transition.Animation;
        }

        protected bool IsExplicit()
        {
            return navigation.mode == UnityEngine.UI.Navigation.Mode.Explicit;
        }

        #endregion

        /// <summary>
        /// Public, so other code can re-arm a single-click button; it also cancels a running
        /// cooldown.
        /// </summary>
        public void ResetClick()
        {
            hasSingleClicked = false;
            if (clickDelayCoroutine != null)
            {
                StopCoroutine(clickDelayCoroutine);
                clickDelayCoroutine = null;
            }
        }

        /// <summary>
        /// An iterator run by StartCoroutine; clearing the field after the wait is what lets clicks
        /// through again.
        /// </summary>
        protected IEnumerator WaitForClickAsync()
        {
            yield return new WaitForSeconds(delayBetweenClicks);
            clickDelayCoroutine = null;
        }
    }
}
