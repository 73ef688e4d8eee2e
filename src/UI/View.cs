using System.Collections;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Base of every screen and prompt. UIManager registers each concrete subclass, loads its prefab
    /// by its type name from Resources/UI/ and drives it through IView.
    /// </summary>
    public abstract class View : MonoBehaviour, IView
    {
        private const string OPEN_TRIGGER = "Open";
        private const string CLOSE_TRIGGER = "Close";

        [SerializeField]
        protected Animator animator;

        /// <summary>
        /// Shown in front of everything, blocking what lies behind.
        /// </summary>
        [SerializeField]
        private bool modal;

        /// <summary>
        /// Kept loaded between shows, so the next show skips loading its prefab.
        /// </summary>
        [SerializeField]
        private bool permanent;

        public GameObject Visual { get; set; }

        public bool Modal
        {
            get { return modal; }
        }

        /// <summary>
        /// Whether the Android back key (Escape) may call Back on this view.
        /// </summary>
        public virtual bool CatchAndroidBackButton
        {
            get { return true; }
        }

        /// <summary>
        /// The view's prefab under Resources.
        /// </summary>
        public string Path
        {
            get { return string.Format("UI/{0}/{0}", GetType().Name); }
        }

        public bool Permanent
        {
            get { return permanent; }
        }

        public string AnalyticsScreenTag { get; set; }

        public void Destroy()
        {
            Destroy(Visual != null ? Visual : gameObject);
        }

        /// <summary>
        /// Opens the view: it takes input, and its animator, if any, is told to open. The view
        /// counts as shown from the next frame, once it has started.
        /// </summary>
        public IEnumerator Intro()
        {
            SetInteractable(true);
            if (animator != null)
                animator.SetTrigger(OPEN_TRIGGER);
            yield return null;
        }

        /// <summary>
        /// Closes the view: it stops taking input, and its animator, if any, is told to close,
        /// taking a frame.
        /// </summary>
        public IEnumerator Outro()
        {
            SetInteractable(false);
            if (animator != null)
                animator.SetTrigger(CLOSE_TRIGGER);
            yield return null;
        }

        private void SetInteractable(bool value)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group != null)
            {
                group.interactable = value;
                group.blocksRaycasts = value;
            }
        }

        /// <summary>
        /// Receives the view info passed to UIManager.ShowView.
        /// </summary>
        public virtual void Init(IViewInfo viewInfo)
        {
        }

        /// <summary>
        /// The back key's action; each view adds its own navigation.
        /// </summary>
        public virtual void Back()
        {
        }
    }
}
