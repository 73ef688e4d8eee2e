/*
 * Manages every UI view of a Unity game from static state. Awake builds a persistent canvas, an
 * optional camera and one child transform per ViewLayers value, and registers a loader for each
 * concrete View type found in the loaded assemblies. The public ShowView overloads find a loader
 * and pass it to a private ShowView, which records main-layer history and starts ShowViewAsync.
 * That coroutine takes a preloaded pooled copy or loads a prefab from Resources, parents it to its
 * layer, sets its sorting, runs the view's Intro and raises events. Closing runs Outro through
 * CloseViewAsync and then Close, which destroys the visual; only one main-layer show runs at a
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UI;
using Cameraman;
using UnityEngine;

namespace UI
{
    // Singleton class responsible for managing all views and layers.
    public class UIManager : Manager<UIManager>
    {
        // Views loaders. A loader defines how a view is loaded in the game and stores the instance of that view between
        // load/unload.
        private class TypeViewLoader : ViewLoader
        {
            /// <summary>
            /// The exact view type this loader serves; GetLoader(Type) compares it with ==, so a
            /// subclass never matches its base type's loader.
            /// </summary>
            private Type type;

            public TypeViewLoader(Type type)
            {
                this.type = type;
            }

            public Type Type { get { return type; } }
        }

        /// <summary>
        /// One main-layer show request, pushed on previousMainViewsStack so that PreviousMainView
        /// can replay it; requests made by type have type set and view null.
        /// </summary>
        public class ShowViewInfo
        {
            public IView view;
            public Type type;
            public ViewLayers layer;
            public IViewInfo viewInfo;
        }

        /// <summary>
        /// Matched by GetLoader(IView) through reference equality with one specific view instance,
        /// not by type.
        /// </summary>
        private class FileViewLoader : ViewLoader
        {
            private IView view;

            public FileViewLoader(IView view)
            {
                this.view = view;
            }

            public IView View { get { return view; } }
        }

        /// <summary>
        /// visual holds the prefab loaded from Resources, or the pooled instance when the view was
        /// preloaded; IsLoaded tests it for null, and Close clears it for views that are not
        /// Permanent.
        /// </summary>
        private class ViewLoader
        {
            public GameObject visual;
        }

        /// <summary>
        /// Multiplied by the layer's enum value and added to each view canvas's sorting order: a
        /// canvas with order 3 on a layer whose value is 2 gets 2003, so layers stay apart while
        /// orders within a layer stay below 1000.
        /// </summary>
        private const int LAYER_SORTING_OFFSET = 1000;

        public delegate void UIEventHandler(IView screen);
        public delegate void UIEventViewInfoHandler(IView screen, IViewInfo viewInfo);
        /// <summary>
        /// OnViewLoaded fires after Init and Visual are set but before Intro; OnShowedView fires
        /// after Intro; OnClosedView fires last in Close with the info passed to it.
        /// </summary>
        public static event UIEventHandler OnViewLoaded;
        public static event UIEventViewInfoHandler OnShowedView;
        public static event UIEventViewInfoHandler OnClosedView;

        public static bool Transitioning
        {
            // True while any view type is between the start and end of a show or close.
            get { return viewsInTransition.Count > 0; }
        }

        public static bool ModalOnScreen
        {
            get
            {
                // Relies on Awake having created the layer transforms; any child counts, including
                // a view still playing its Outro.
                Transform layer;
                layers.TryGetValue(ViewLayers.Modal, out layer);
                return layer.childCount > 0;
            }
        }
        public static bool PromptOnScreen
        {
            get
            {
                Transform layer;
                layers.TryGetValue(ViewLayers.Prompt, out layer);
                return layer.childCount > 0;
            }
        }

        // Collection containing all the views loaders that are defined in the game.
        private static HashSet<ViewLoader> definitions = new HashSet<ViewLoader>();
        // Collection containing a reference to all the game objects of all the preloaded views.
        private static Dictionary<Type, PreloadedViewInfo> preloadedViewsByType = new Dictionary<Type, PreloadedViewInfo>();
        // All the screens that have been loaded and are being shown or are on standby.
        private static HashSet<IView> views = new HashSet<IView>();
        // Collection of views that are currently in transition (showing or hiding).
        private static HashSet<Type> viewsInTransition = new HashSet<Type>();
        // Active views
        private static List<IView> activeViews = new List<IView>();
        // Collection of show view info to be applied for back actions.
        private static Stack<ShowViewInfo> previousMainViewsStack = new Stack<ShowViewInfo>();
        // Layer game objects.
        private static Dictionary<ViewLayers, Transform> layers = new Dictionary<ViewLayers, Transform>();

        // If a view is on the way to being loaded no other view can be loaded until that one has finished.
        private static Coroutine blocking = null;
        // Reference to the current view that is on standby.
        private static IView mainView = null;
        // Reference to the main Unity GUI canvas.
        private static Canvas canvas;
        /// <summary>
        /// Its sizeDelta is the size that WorldToUI scales viewport coordinates by.
        /// </summary>
        private static RectTransform canvasTransform;
        // Reference to the camera that renders the UI canvas.
        private static CameraBehaviour cameraInstance;
        /// <summary>
        /// The request behind the current main view; it is pushed on the history stack when another
        /// main request is accepted.
        /// </summary>
        private static UIManager.ShowViewInfo currentMainShowViewInfo;
        /// <summary>
        /// Info of the latest accepted show request on any layer; CloseView and ForceClose hand it
        /// to OnClosedView.
        /// </summary>
        private static IViewInfo currenViewInfo;
        /// <summary>
        /// Info the outgoing main view was shown with, passed to its close when a new main view
        /// replaces it.
        /// </summary>
        private static IViewInfo closingViewInfo;
        private static IViewInfo mainViewInfo;

        [DefaultPrefab("Framework5/Prefabs/Canvas")]
        [SerializeField]
        private Canvas template;
        [SerializeField]
        private CameraBehaviour cameraPrefab;

        public static Canvas Canvas
        {
            get { return canvas; }
        }
        public static CameraBehaviour CameraBehaviour
        {
            get { return cameraInstance; }
        }

        // Initialize all game object parents: canvas, camera and layers.
        private void Awake()
        {
            // The canvas is kept across scene loads, and every layer and view is parented under
            // it.
            canvas = Instantiate(template.gameObject).GetComponent<Canvas>();
            canvasTransform = canvas.GetComponent<RectTransform>();
            DontDestroyOnLoad(canvas);

            // planeDistance only matters in ScreenSpaceCamera mode, which is set below when a
            // camera prefab is assigned.
            canvas.planeDistance = 7.5f;

            if (cameraPrefab != null)
            {
                cameraInstance = Instantiate(cameraPrefab.gameObject, Vector3.zero, Quaternion.identity).GetComponent<CameraBehaviour>();
                DontDestroyOnLoad(cameraInstance);

                canvas.renderMode = RenderMode.ScreenSpaceCamera;
                canvas.worldCamera = cameraInstance.GetComponent<Camera>();
            }

            // Enum.GetValues yields the values in ascending order; each layer name is also used as
            // the sorting layer name in ShowViewAsync.
            foreach(ViewLayers layer in Enum.GetValues(typeof(ViewLayers)))
            {
                GameObject child = new GameObject(layer.ToString());
                RectTransform rect = child.AddComponent<RectTransform>();
                SetParentAndAlign(child, canvas.gameObject);
                layers.Add(layer, rect);
            }

            // Only non-abstract types assignable to View get a loader; ShowView silently does
            // nothing for any other type because no loader is found.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if(type.IsAbstract || !typeof(View).IsAssignableFrom(type)) continue;

                    definitions.Add(new UIManager.TypeViewLoader(type));
                }
            }
        }

        // Loads the view by its type on background and place it on a preload view pool.
        public static Coroutine PreloadView<T>()
        {
            // Nothing is preloaded if a view assignable to T, subclasses included, is already in
            // views; the coroutine runs on Universe.Instance, not on this manager.
            foreach (IView view in views) 
            {
                if (typeof(T).IsAssignableFrom(view.GetType()))
                    return null;
            }

            return Universe.Instance.StartCoroutine(PreloadViewCoroutine<T>());
        }

        private static IEnumerator PreloadViewCoroutine<T>() 
        {
            Type type = typeof(T);

            // Prefabs follow the path convention UI/Name/Name, where Name is the type's short
            // name, in both folder and file.
            string path = string.Format("UI/{0}/{0}", type.Name);
            GameObject view = Resources.Load(path, typeof(GameObject)) as GameObject;
            CanvasGroup canvasGroup = view.GetComponent<CanvasGroup>();
            // The prefab asset's alpha is zeroed while the pool preloads it and restored after;
            // the original value is kept so ShowViewAsync can set it on the pooled instance.
            float initialAlpha = canvasGroup.alpha;
            canvasGroup.alpha = 0;

            yield return ObjectPoolController.Preload(view);

            canvasGroup.alpha = initialAlpha;

            // The indexer replaces any earlier record for the same type.
            preloadedViewsByType[type] = new PreloadedViewInfo(view, initialAlpha);
        }

        public static void UnpreloadAllViewsOfType<T>()
        {
            // Reloads the prefab only to find its pool through the PoolableObject component, then
            // disposes that pool.
            Type type = typeof(T);

            string path = string.Format("UI/{0}/{0}", type.Name);
            GameObject view = Resources.Load(path, typeof(GameObject)) as GameObject;

            ObjectPoolController.ObjectPool pool = ObjectPoolController.GetPool(view.GetComponent<PoolableObject>());
            pool.Dispose();
        }

        // Convert a world position to screen space.
        public static Vector3 WorldToScreen(Vector3 worldPos)
        {
            // Uses Camera.main, not the UI camera created in Awake.
            return Camera.main.WorldToScreenPoint(worldPos);
        }

        // Convert a world position to a position relative to the canvas.
        public static Vector2 WorldToUI(Vector3 worldPos, Vector2 uiPosOffset)
        {
            // The viewport point (0 to 1, origin bottom-left) is scaled by the canvas size,
            // offset, then truncated: viewport (0.5, 0.25) on a 1920x1080 canvas gives (960, 270),
            // and an offset of (10.7, 0) gives 970.7, stored as 970.
            Vector2 viewportPoint = Camera.main.WorldToViewportPoint(worldPos);
            Vector2 worldObject_ScreenPosition = new Vector2((canvasTransform.sizeDelta.x * viewportPoint.x), (canvasTransform.sizeDelta.y * viewportPoint.y));
            worldObject_ScreenPosition += uiPosOffset;
            worldObject_ScreenPosition.x = (int)worldObject_ScreenPosition.x;
            worldObject_ScreenPosition.y = (int)worldObject_ScreenPosition.y;
            return worldObject_ScreenPosition;
        }

        public static bool IsLoaded(Type type)
        {
            // Stays true after a Permanent view closes, since Close keeps the loader's visual for
            // those.
            ViewLoader loader = GetLoader(type);
            return loader != null && loader.visual != null;
        }

        public static bool IsLoaded(IView view)
        {
            ViewLoader loader = GetLoader(view);
            return loader != null && loader.visual != null;
        }

        private static UIManager.ViewLoader GetLoader(Type type)
        {
            foreach (UIManager.ViewLoader definition in definitions)
            {
                // Linear scan over all loaders; the first loader of the exact type wins.
                if (definition is TypeViewLoader && ((TypeViewLoader)definition).Type == type)
                    return definition;
            }

            return null;
        }

        private static UIManager.ViewLoader GetLoader(IView view)
        {
            foreach (UIManager.ViewLoader definition in definitions)
            {
                if (definition is FileViewLoader && ((FileViewLoader)definition).View == view)
                    return definition;
            }

            return null;
        }

        public static void ShowView<T>(ViewLayers layer = ViewLayers.Main, IViewInfo viewInfo = null) where T : IView
        {
            ShowView(typeof(T), layer, viewInfo);
        }

        public static void ShowView(Type type, ViewLayers layer = ViewLayers.Main, IViewInfo viewInfo = null)
        {
            if (type == null)
                return;

            // Ignore if shown view type is the same as the current.
            if (layer == ViewLayers.Main && mainView != null && mainView.GetType() == type)
                return;

            UIManager.ViewLoader loader = GetLoader(type);
            ShowView(null, type, loader, layer, viewInfo);
        }

        public static void ShowView(IView view, ViewLayers layer = ViewLayers.Main, IViewInfo viewInfo = null)
        {
            if (view == null)
                return;
            
            // This overload never shows on the Main layer; it serves only views registered under a
            // FileViewLoader for this exact instance.
            if (layer == ViewLayers.Main || mainView == view)
                return;

            UIManager.ViewLoader loader = GetLoader(view);
            ShowView(view, null, loader, layer, viewInfo);
        }

        public static void PreviousMainView()
        {
            if (previousMainViewsStack.Count == 0)
                return;

            // Cleared before replay so that the private ShowView does not push the view being left
            // back on the stack, and going back shrinks the history.
            currentMainShowViewInfo = null;

            ShowViewInfo showViewInfo = previousMainViewsStack.Pop();

            UIManager.ViewLoader loader = null;
            if (showViewInfo.type != null)
            {
                loader = GetLoader(showViewInfo.type);
            }
            else if (showViewInfo.view != null)
            {
                loader = GetLoader(showViewInfo.view);
            }

            // Bypasses the same-type check of the public overload; if the private ShowView drops
            // the request, the popped entry is not pushed back.
            ShowView(showViewInfo.view, showViewInfo.type, loader, showViewInfo.layer, showViewInfo.viewInfo);
        }

        void Update()
        {
            if(Input.GetKeyDown(KeyCode.Escape) && !ModalOnScreen && !Transitioning)
            {
                // Picks the active view that wants the back button and whose root canvas has the
                // highest sortingOrder; since that order includes the layer offset, views on
                // higher layers win, and ties go to the one added first.
                IView viewWithHighestPriority = activeViews.Where(x => x.CatchAndroidBackButton).OrderByDescending(x => x.Visual.GetComponent<Canvas>().sortingOrder).FirstOrDefault();
                if (viewWithHighestPriority != null)
                    viewWithHighestPriority.Back();
            }
        }

        private static void ShowView(IView view, Type type, UIManager.ViewLoader loader, ViewLayers layer, IViewInfo viewInfo)
        {
            if (loader == null) 
                return;

            // A type that is already showing or closing is ignored, whether named by instance or
            // by type.
            if ((view != null && viewsInTransition.Contains(view.GetType())) ||
                (type != null && viewsInTransition.Contains(type)))
                return;

            // A main-layer request dropped here changes no view info.
            if (layer == ViewLayers.Main && blocking != null)
                return;

            // Set even for non-main layers, before any main-layer bookkeeping.
            currenViewInfo = viewInfo;

            if (layer == ViewLayers.Main)
            {
                // This keeps the info the current main view was shown with before it is replaced, so
                // that closing it in ShowViewAsync receives that info, whatever other layers showed.
                closingViewInfo = mainViewInfo;
                mainViewInfo = viewInfo;

                // The first main show has nothing to push; each later accepted one pushes the
                // request it replaces.
                if (currentMainShowViewInfo != null)
                {
                    previousMainViewsStack.Push(currentMainShowViewInfo);
                }

                currentMainShowViewInfo = new ShowViewInfo
                {
                    view = view,
                    type = type,
                    layer = layer,
                    viewInfo = viewInfo
                };

                // blocking holds this coroutine until the main view finishes its Intro, or until a
                // failed show releases it.
                blocking = Instance.StartCoroutine(ShowViewAsync(view, type, loader, layer, viewInfo));
            }
            else
            {
                // Non-main shows are not tracked in blocking, so they can run alongside each other
                // and alongside a main show.
                Instance.StartCoroutine(ShowViewAsync(view, type, loader, layer, viewInfo));
            }
        }

        private static IEnumerator ShowViewAsync(IView view, Type type, UIManager.ViewLoader loader, ViewLayers layer, IViewInfo viewInfo)
        {
            if (view != null && type == null)
            {
                // The type is the key for viewsInTransition and preloadedViewsByType, so it is
                // derived from the instance when only a view was given.
                type = view.GetType();
            }

            viewsInTransition.Add(type);

            PreloadedViewInfo preloadedView;
            GameObject viewInstance = null;

            if (preloadedViewsByType.TryGetValue(type, out preloadedView))
            {
                // The current main view is closed before the new one appears, using the info it
                // was shown with.
                if (layer == ViewLayers.Main && mainView != null)
                    yield return Instance.StartCoroutine(CloseViewAsync(mainView, closingViewInfo));

                // The record is removed so the next show of this type loads from Resources again.
                preloadedViewsByType.Remove(type);

                viewInstance = ObjectPoolController.Instantiate(preloadedView.viewPrefab);
                loader.visual = viewInstance;

                viewInstance.GetComponent<CanvasGroup>().alpha = preloadedView.initialAlpha;
            }
            else
            {
                ResourceRequest request = null;

                // Loading starts before the old main view closes, so it overlaps that view's
                // Outro; a cached prefab skips loading.
                if (loader.visual == null)
                {
                    string path = string.Format("UI/{0}/{0}", type.Name);
                    request = Resources.LoadAsync(path, typeof(GameObject));
                }

                if (layer == ViewLayers.Main && mainView != null)
                    yield return Instance.StartCoroutine(CloseViewAsync(mainView, closingViewInfo));

                if (request != null)
                {
                    if (!request.isDone)
                        yield return request;

                    loader.visual = request.asset as GameObject;
                }

                // A prefab missing at its path shows nothing, and the next show may run. A main show
                // is released a frame later, once ShowView has kept it in blocking.
                if (loader.visual == null)
                {
                    viewsInTransition.Remove(type);
                    if (layer == ViewLayers.Main)
                    {
                        yield return null;
                        blocking = null;
                    }
                    yield break;
                }
                    
                // Placed at the origin here; SetParentAndAlign then resets its local transform
                // under the layer.
                viewInstance = Instantiate(loader.visual, Vector3.zero, Quaternion.identity);
            }

            SetParentAndAlign(viewInstance, layers[layer].gameObject);

            // A view without a canvas is not shown: its instance goes, and the next show may run,
            // a main one a frame later, once ShowView has kept it in blocking.
            Canvas canvas = viewInstance.GetComponent<Canvas>();
            if (canvas == null)
            {
                DestroyImmediate(viewInstance);
                viewsInTransition.Remove(type);
                if (layer == ViewLayers.Main)
                {
                    yield return null;
                    blocking = null;
                }
                yield break;
            }
            // Without an argument, GetComponentsInChildren covers the root and its active children
            // only.
            Canvas[] canvases = viewInstance.GetComponentsInChildren<Canvas>();
            for (int i = 0; i < canvases.Length; i++)
            {
                canvases[i].overrideSorting = true;
                canvases[i].sortingLayerName = layer.ToString();
                // A canvas with order 0 gets the root's child count instead: a root with 4
                // children on a layer of value 1 gives 4 + 1000 = 1004, while a canvas with order
                // 7 there gets 1007.
                canvases[i].sortingOrder = (canvases[i].sortingOrder == 0 ? viewInstance.transform.childCount : canvases[i].sortingOrder) + LAYER_SORTING_OFFSET * (int)layer;
            }
            Renderer[] renderers = viewInstance.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].sortingLayerName = layer.ToString();
            }

            // The view comes from the given instance, then an IView component on the root, and
            // only then from CreateView.
            if (view == null)
                view = viewInstance.GetComponent(typeof(IView)) as IView;

            if (view == null)
                view = CreateView(type);

            // Visual is assigned only after Init returns.
            view.Init(viewInfo);
            view.Visual = viewInstance;

            views.Add(view);
            activeViews.Add(view);

            if (OnViewLoaded != null)
                OnViewLoaded(view);

            // mainView and blocking change only after Intro, so another main show cannot start
            // during it.
            yield return Instance.StartCoroutine(view.Intro());

            if (layer == ViewLayers.Main)
            {
                mainView = view;
                blocking = null;
            }

            viewsInTransition.Remove(view.GetType());

            if (OnShowedView != null)
                OnShowedView(view, viewInfo);
        }

        public static void CloseView(IView view)
        {
            // Unknown views, the main view and types already in transition are ignored; the main
            // view is only replaced by showing another main view.
            if (!views.Contains(view))
                return;

            if (mainView == view)
                return;

            if (viewsInTransition.Contains(view.GetType()))
                return;

            viewsInTransition.Add(view.GetType());

            // The transition mark set here is cleared by Close once Outro has run.
            Instance.StartCoroutine(CloseViewAsync(view, currenViewInfo));
        }

        public static void ForceClose(IView view)
        {
            if (view == null)
                return;

            if (mainView == view)
                return;

            // Skips Outro and the transition check and closes at once.
            Close(view, currenViewInfo);
        }

        private static IEnumerator CloseViewAsync(IView view, IViewInfo viewInfo)
        {
            RemovePreloadedView(view);
            yield return Instance.StartCoroutine(view.Outro());
            // Close runs one frame end after Outro finishes.
            yield return new WaitForEndOfFrame();
            Close(view, viewInfo);
        }

        private static void Close(IView view, IViewInfo viewInfo)
        {
            RemovePreloadedView(view);

            if (TextInputManager.Instance.keyboardIsActive)
                TextInputManager.Instance.Hide();

            if (mainView == view)
                mainView = null;

            // Permanent views keep their loader's visual, so the next show skips the Resources
            // load.
            if(!view.Permanent)
            {
                UIManager.ViewLoader loader = GetLoader(view.GetType());
                if (loader != null)
                {
                    loader.visual = null;
                }
            }

            views.Remove(view);
            activeViews.Remove(view);

            // DestroyImmediate removes the visual at once, so layer child counts drop in the same
            // frame.
            if (view.Visual != null)
                DestroyImmediate(view.Visual);

            view.Visual = null;

            // Runs a full collection and an asset unload on every close.
            GC.Collect();
            Resources.UnloadUnusedAssets();

            // Cleared only after the visual is destroyed, so Transitioning stays true until then.
            viewsInTransition.Remove(view.GetType());

            if (OnClosedView != null)
                OnClosedView(view, viewInfo);
        }

        private static void RemovePreloadedView(IView view)
        {
            // Drops only the preload record; the object pool itself is untouched.
            Type viewType = view.GetType();
            if(preloadedViewsByType.ContainsKey(viewType))
            {
                preloadedViewsByType.Remove(viewType);
            }
        }

        public static void CloseAllViewOfLayer(ViewLayers layerType)
        {
            Transform layer;
            layers.TryGetValue(layerType, out layer);
            if (layer.childCount > 0)
            {
                // Only IView components on the layer's objects are found, and each goes through
                // CloseView, so the main view and transitioning types stay open.
                IView[] loadedComponents = layer.GetComponentsInChildren<IView>();
                foreach (IView screen in loadedComponents)
                    CloseView(screen);
            }
        }

        public static void CloseAllViewOfType<T>() where T : IView
        {
            // Safe to iterate directly because CloseView only starts a coroutine; views are
            // removed later, in Close, after Outro.
            foreach (IView view in views)
            {
                if (!typeof(T).IsAssignableFrom(view.GetType())) continue;

                CloseView(view);
            }
        }

        public static void ForceCloseAllViewOfType<T>() where T : IView
        {
            // Copied first because ForceClose removes views from the set at once.
            foreach (IView view in views.ToArray())
            {
                if (!typeof(T).IsAssignableFrom(view.GetType())) continue;

                ForceClose(view);
            }
        }

        public static T GetInstance<T>() where T : IView
        {
            // Returns the first match in HashSet order, subclasses included; preloaded pool
            // objects are used only when no view matches.
            foreach(IView view in views)
            {
                if (typeof(T).IsAssignableFrom(view.GetType()))
                {
                    return (T)view;
                }
            }

            Type t = typeof(T);
            if (preloadedViewsByType.ContainsKey(t))
            {
                ObjectPoolController.ObjectPool pool = ObjectPoolController.GetPool(preloadedViewsByType[t].viewPrefab.GetComponent<PoolableObject>());
                return pool.GetInactiveObjects()[0].GetComponent<T>();
            }

            return default(T);
        }

        public static T GetPreloadedInstance<T>() where T : IView
        {
            Type t = typeof(T);
            if (preloadedViewsByType.ContainsKey(t))
            {
                ObjectPoolController.ObjectPool pool = ObjectPoolController.GetPool(preloadedViewsByType[t].viewPrefab.GetComponent<PoolableObject>());
                // Returns the T component of the pool's first inactive object, without taking it
                // from the pool.
                return pool.GetInactiveObjects()[0].GetComponent<T>();
            }

            return default(T);
        }

        public static IView GetInstance(Type type)
        {
            // Unlike the generic overload, this one never looks at preloaded pools.
            foreach (IView view in views)
            {
                if (type.IsAssignableFrom(view.GetType()))
                {
                    return view;
                }
            }

            return null;
        }

        public static T[] GetInstances<T>() where T : IView
        {
            List<T> viewInstances = new List<T>();
            foreach (IView view in views)
            {
                // Collects every view assignable to T, subclasses included.
                if (typeof(T).IsAssignableFrom(view.GetType())) 
                {
                    viewInstances.Add((T)view);
                }
            }

            return viewInstances.ToArray();
        }

        public static IView[] GetInstances(Type type)
        {
            List<IView> viewInstances = new List<IView>();
            foreach (IView view in views)
            {
                // Collects every view assignable to type, subclasses included.
                if (type.IsAssignableFrom(view.GetType())) 
                {
                    viewInstances.Add(view);
                }
            }

            return viewInstances.ToArray();
        }

        private static IView CreateView(Type type)
        {
            IView view = null;
            // MonoBehaviour views are added as components on the manager's own GameObject, not on
            // the view instance; the result is null if the type does not implement IView.
            if (typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                view = Instance.gameObject.AddComponent(type) as IView;
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type)) 
            {
                view = ScriptableObject.CreateInstance(type) as IView;
            }
            else
            {
                view = Activator.CreateInstance(type) as IView;
            }

            return view;
        }

        private static IView CreateView<T>() where T : IView
        {
            IView view = null;
            // Same three cases as CreateView(Type); the last requires T to have a public
            // parameterless constructor.
            if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
            {
                view = Instance.gameObject.AddComponent(typeof(T)) as IView;
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(typeof(T))) 
            {
                view = ScriptableObject.CreateInstance(typeof(T)) as IView;
            }
            else
            {
                view = (IView)Activator.CreateInstance<T>();
            }

            return view;
        }

        private static void SetParentAndAlign(GameObject child, GameObject parent)
        {
            // With a null parent nothing is changed and the child stays unparented.
            if (parent != null)
            {
                // false keeps local values, so the child is laid out in the parent's space and not
                // kept at its world position.
                child.transform.SetParent(parent.transform, false);

                RectTransform rectTransform = child.transform as RectTransform;
                if (rectTransform != null)
                {
                    // Anchors from 0 to 1 with a zero sizeDelta stretch the child to exactly fill
                    // its parent.
                    rectTransform.anchoredPosition = Vector2.zero;
                    rectTransform.anchorMin = Vector2.zero;
                    rectTransform.anchorMax = Vector2.one;
                    rectTransform.sizeDelta = Vector2.zero;

                    Vector3 pos = rectTransform.localPosition;
                    pos.z = 0;
                    rectTransform.localPosition = pos;
                }
                else
                {
                    child.transform.localPosition = Vector3.zero;
                }

                child.transform.localRotation = Quaternion.identity;
                child.transform.localScale = Vector3.one;
                // Copies the parent's Unity layer, which is what cameras use to decide whether to
                // render the object.
                child.layer = parent.layer;
            }
        }
    }
}
