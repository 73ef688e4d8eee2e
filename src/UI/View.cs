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
        [SerializeField]
        protected Animator animator;

        public GameObject Visual { get; set; }

        public bool Modal
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Whether the Android back key (Escape) may call Back on this view.
        /// </summary>
        public virtual bool CatchAndroidBackButton
        {
            get { throw new System.NotImplementedException(); }
        }

        public string Path
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool Permanent
        {
            get { throw new System.NotImplementedException(); }
        }

        public string AnalyticsScreenTag { get; set; }

        public void Destroy()
        {
            throw new System.NotImplementedException();
        }

        public IEnumerator Intro()
        {
            throw new System.NotImplementedException();
        }

        public IEnumerator Outro()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Receives the view info passed to UIManager.ShowView.
        /// </summary>
        public virtual void Init(IViewInfo viewInfo)
        {
            throw new System.NotImplementedException();
        }

        public virtual void Back()
        {
            throw new System.NotImplementedException();
        }
    }
}
