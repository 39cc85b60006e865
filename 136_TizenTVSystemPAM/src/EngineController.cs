/*
 * Decides which display engine should show content and tracks which one does. The constructor
 * builds a priority list, either from CustomPolicy or from the caller, and creates one engine per
 * entry, keyed by resource. properResource names the engine callers should use next, and
 * currentResource the one the caller reported as showing through SetCurrentImageEngine. Conflict
 * events from scaler engines and availability events from ResourceChecker move properResource
 * along the list and raise OnStateChanged, so the caller can query GetProperImageEngine again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tizen.TV.System.PAM
{
    using NUI = global::Tizen.NUI; // Tizen.TV.NUI would hide an alias outside the namespace
    internal class EngineController : IDisposable
    {
        /// <summary>
        /// Length of the namespace; log lines cut this plus one character for the dot off engine
        /// type names.
        /// </summary>
        private static readonly int namespaceLen = "Tizen.TV.System.PAM".Length;

        private ResourceChecker resourceChecker;
        private List<PAMResource> priorityList;

        /// <summary>
        /// Each priority-list entry maps to its engine; None maps to null, and resources without a
        /// case in CreateImageEngine have no entry.
        /// </summary>
        private Dictionary<PAMResource, ImageEngine> engineDic;
        private WindowController winController;

        public GraphicsImageEngine Graphics;
        public VideoImageEngine MainScaler;
        /// <summary>
        /// Shared by SubScaler1 to SubScaler3: each creation overwrites this field, while engineDic
        /// keeps every instance.
        /// </summary>
        public VideoImageEngine SubScaler;
        public VideoClipEngine VideoClip;
        private GraphicsTransitionEngine transitionEngine;

        /// <summary>
        /// The resource the caller last reported as displayed; it is None until
        /// SetCurrentImageEngine finds a match.
        /// </summary>
        private PAMResource currentResource;
        /// <summary>
        /// The resource whose engine GetProperImageEngine returns; SetProperResource, OnConflict,
        /// OnAvailable and SetCurrentImageEngine move it.
        /// </summary>
        private PAMResource properResource;

        private CustomPolicy customPolicy;
        public event EventHandler OnStateChanged;

        private bool muted;

        public bool 
            Muted {
            get => muted;
            // The value is kept so that a clip engine created later in GetProperClipEngine starts
            // with the same mute state.
            set {
                if (VideoClip != null)
                {
                    VideoClip.Muted = value;
                }
                muted = value;
            }
        }

        private NUI.Window window;
        private NUI.BaseComponents.View BGView;

        /// <summary>
        /// Forced mode takes the first entry even if it is unavailable, and it needs a non-empty
        /// list. Otherwise the first available entry wins; if none is available, properResource
        /// keeps its previous value.
        /// </summary>
        private void SetProperResource(bool forceTakeResource)
        {
            Log.Info(Define.LogTag, "[count]" + priorityList.Count.ToString());
            if (forceTakeResource)
            {
                properResource = priorityList[0];
            }
            else
            {
                foreach (PAMResource resource in priorityList)
                {
                    if (resourceChecker.GetAvailability(resource))
                    {
                        properResource = resource;
                        Log.Info(Define.LogTag, "proper resource is " + resource.ToString());
                        break;
                    }
                }
            }
        }

        public EngineController(PAMAttribute attribute)
        {
            // This must run first, because it creates BGView and winController, which every engine
            // built below receives.
            SetWindow(attribute.window);

            resourceChecker = new ResourceChecker();
            resourceChecker.OnAvailable += OnAvailable;

            if (attribute.UserPriorityList == null)
            {
                Log.Info(Define.LogTag, "use custom priority");
                // The default order is the checker's resource list, filtered and sorted by
                // CustomPolicy.
                priorityList = ResourceChecker.GetResourceList();
                customPolicy = new CustomPolicy();
                customPolicy.GetPriorityList(ref priorityList);
            }
            else
            {
                Log.Info(Define.LogTag, "use user priority");
                // CustomPolicy is still needed here because GetProperClipEngine asks it for the
                // clip scaler.
                customPolicy = new CustomPolicy();
                priorityList = attribute.UserPriorityList;
                // Distinct().ToList() makes a new list, so the caller's list is not modified;
                // duplicates keep their first position.
                priorityList = priorityList.Distinct().ToList();
                priorityList.Remove(PAMResource.Graphics);
                // Graphics is moved or appended to the end as the last fallback: [Graphics,
                // MainScaler, MainScaler] becomes [MainScaler, Graphics].
                priorityList.Add(PAMResource.Graphics);
            }

            engineDic = new Dictionary<PAMResource, ImageEngine>();
            // The index is the entry's rank in the priority list, and it is handed to each video
            // engine.
            foreach(var (resource, index) in priorityList.Select((resource,index)=>(resource,index)))
            {
                resourceChecker.RegisterStateChangeCallback(resource);
                CreateImageEngine(resource, index);
            }

            string chipset = Config.system_info.GetCustomString("com.quavilor/featureconf/product.chipset");
            // On this chipset MainScaler is watched even when it is absent from the list; Dispose
            // undoes this with the same check.
            if (chipset == "OSCARS")
            {
                resourceChecker.RegisterStateChangeCallback(PAMResource.MainScaler);
            }

            SetProperResource(attribute.ForceTakeResource);
            currentResource = PAMResource.None;
            Log.Info(Define.LogTag, "set proper resource : " + properResource.ToString());
        }

        private void CreateImageEngine(PAMResource resource, int index)
        {
            switch (resource)
            {
                case PAMResource.MainScaler:
                    MainScaler = new VideoImageEngine(index);
                    MainScaler.SetWindowController(winController);
                    MainScaler.SetScalerType(resource);
                    
                    MainScaler.OnStateChanged += OnConflict;
                    engineDic.Add(resource, MainScaler);
                    break;
                case PAMResource.SubScaler1:
                case PAMResource.SubScaler2:
                case PAMResource.SubScaler3:
                    SubScaler = new VideoImageEngine(index);
                    SubScaler.SetWindowController(winController);
                    SubScaler.SetScalerType(resource);
                   
                    SubScaler.OnStateChanged += OnConflict;
                    engineDic.Add(resource, SubScaler);
                    break;
                case PAMResource.Graphics:
                    Graphics = new GraphicsImageEngine();
                    Graphics.SetWindowController(winController);
                    Graphics.SetView(BGView);
                    engineDic.Add(resource, Graphics);
                    break;
                // A None entry gets a null engine, so GetImageEngine returns null without logging
                // an error.
                case PAMResource.None:
                    engineDic.Add(resource, null);
                    break;
            }
            Log.Info(Define.LogTag, "construct engine of " + resource.ToString());

        }

        private ImageEngine GetImageEngine(PAMResource resource)
        {
            if(engineDic.ContainsKey(resource))
            {
                return engineDic[resource];
            }
            else
            {
                Log.Error(Define.LogTag, "not supported resource" + resource.ToString());
                return null;
            }
        }

        /// <summary>
        /// Handles a scaler engine's state change by searching only the entries after the
        /// conflicting one for the first available resource. Example: with [MainScaler, SubScaler1,
        /// Graphics], a conflict on MainScaler while SubScaler1 is busy and Graphics is free makes
        /// Graphics proper. If nothing after it is available, properResource stays unchanged, but
        /// OnStateChanged is raised either way.
        /// </summary>
        public void OnConflict(object sender, EventArgs e)
        {
            if (e is ResourceEventArgs args)
            {
                Log.Info(Define.LogTag, args.PAMResource.ToString() + " conflict!");
                if(currentResource != args.PAMResource)
                {
                    Log.Error(Define.LogTag, args.PAMResource.ToString() + " is not current resource");
                }

                // A resource missing from the list gives -1, so the search starts from the first
                // entry; a mismatch with currentResource above is only logged.
                int index = priorityList.IndexOf(args.PAMResource);
                for(int i = index + 1; i< priorityList.Count;i++)
                {
                    if (resourceChecker.GetAvailability(priorityList[i]))
                    {
                        properResource = priorityList[i];
                        Log.Info(Define.LogTag, "find proper resource : " + properResource.ToString());
                        break;
                    }
                }
                OnStateChanged?.Invoke(sender, new EventArgs());
            }
            
        }

        /// <summary>
        /// Only upgrades: a newly available resource replaces properResource when it ranks earlier
        /// in the list. If properResource is not in the list, its index is -1, so no upgrade
        /// happens.
        /// </summary>
        private void OnAvailable(object sender, EventArgs e)
        {
            if (e is ResourceEventArgs args)
            {
                if (priorityList.Contains(args.PAMResource) && priorityList.IndexOf(args.PAMResource) < priorityList.IndexOf(properResource))
                {
                    Log.Info(Define.LogTag, "Change proper resource :" + properResource.ToString() + "->" + args.PAMResource.ToString());
                    properResource = args.PAMResource;

                    OnStateChanged?.Invoke(sender, new EventArgs());
                }
            }
        }

        public TransitionEngine GetTransitionEngine()
        {
            if(transitionEngine == null)
            {
                transitionEngine = new GraphicsTransitionEngine();
                transitionEngine.SetWindowController(winController);
                transitionEngine.SetView(BGView);
            }
                       
            return transitionEngine;
        }

        /// <summary>
        /// Returns the clip engine when the policy's clip scaler is already held by the current
        /// engine or is free, and null otherwise. The clip engine is built once, so the first
        /// successful call fixes its scaler and initial mute state.
        /// </summary>
        public VideoClipEngine GetProperClipEngine()
        {
            var resource = customPolicy.GetClipResource(ref priorityList);
            if(GetImageEngine(resource) == GetCurrentImageEngine() || resourceChecker.GetAvailability(resource))
            {
                if (VideoClip == null)
                {
                    VideoClip = new VideoClipEngine();
                    VideoClip.SetScaler(resource);
                    VideoClip.SetWindowController(winController);
                    VideoClip.Muted = muted;
                }
                return VideoClip;
            }
            return null;
        }

        private void SetWindow(NUI.Window window)
        {
            // Sets the auxiliary hint that turns window effects off.
            window.AddAuxiliaryHint("wm.comp.win.effect.enable", "0");
            BGView = new NUI.BaseComponents.View
            {
                Size2D = window.Size,
                Position = new NUI.Position(0.0f, 0.0f, 0.0f),
                ParentOrigin = NUI.ParentOrigin.Center,
                PositionUsesPivotPoint = true,
                PivotPoint = new NUI.Vector3(0.5f, 0.5f, 0.5f),
            };
            window.Add(BGView);
            // Lowers the full-window background view beneath its sibling views, so displayed
            // images sit behind other content.
            BGView.LowerToBottom();
            winController = new WindowController(window);
        }

        public ImageEngine GetProperImageEngine()
        {
            return GetImageEngine(properResource);
        }

        public ImageEngine GetCurrentImageEngine()
        {
            return GetImageEngine(currentResource);
        }

        /// <summary>
        /// Every scaler maps to video, Graphics maps to graphics, and None or any other value maps
        /// to no display.
        /// </summary>
        public DisplayState GetCurrentState()
        {
            DisplayState state;
            switch (currentResource)
            {
                case PAMResource.None:
                    state = DisplayState.DisplayNone;
                    break;
                case PAMResource.MainScaler:
                case PAMResource.SubScaler1:
                case PAMResource.SubScaler2:
                case PAMResource.SubScaler3:
                    state = DisplayState.DisplayVideo;
                    break;
                case PAMResource.Graphics:
                    state = DisplayState.DisplayGraphics;
                    break;
                default:
                    state = DisplayState.DisplayNone;
                    break;
            }
            Log.Info(Define.LogTag, "[state] " + state.ToString());
            return state;
        }

        public void SetCurrentImageEngine(ImageEngine currentEngine)
        {
            Log.Error(Define.LogTag, "[current Image]" + currentEngine?.ToString().Substring(namespaceLen+1));
            // Reporting the engine that is already current does nothing, so properResource is not
            // touched.
            if (GetImageEngine(currentResource) == currentEngine)
            {
                return;
            }
            PAMResource prev = properResource;
            currentResource = PAMResource.None;
            // Looks up the resource that owns this engine; an engine not in the list leaves
            // currentResource as None.
            foreach (var resource in priorityList)
            {
                if(GetImageEngine(resource) == currentEngine)
                {
                    currentResource = resource;
                    break;
                }
            }
            Log.Error(Define.LogTag, "[current resource]" + currentResource.ToString() + ", [current engine]" + currentEngine?.ToString().Substring(namespaceLen + 1));

            // properResource follows the displayed resource; with no match, it returns to its
            // value before this call.
            properResource = (currentResource != PAMResource.None) ? currentResource : prev;
        }

        private bool disposedValue = false;
        /// <summary>
        /// disposedValue makes repeated calls do nothing. Engines, the clip engine and the checker
        /// are released on both paths, while the list is cleared and the transition engine
        /// destroyed only when called from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Log.Info(Define.LogTag,"dispose:" + disposing.ToString());
            if (!disposedValue)
            {
                foreach (var resource in priorityList)
                {
                    resourceChecker.UnregisterStateChangeCallback(resource);

                    var engine = GetImageEngine(resource);
                    Log.Info(Define.LogTag, "destroy " + engine);
                    engine?.Destroy();
                    engine = null;
                }

                string chipset = Config.system_info.GetCustomString("com.quavilor/featureconf/product.chipset");
                if (chipset == "OSCARS")
                {
                    resourceChecker.UnregisterStateChangeCallback(PAMResource.MainScaler);
                }

                if (disposing)
                {
                    priorityList.Clear();

                    transitionEngine?.Destroy();
                    transitionEngine = null;
                }


                VideoClip?.Destroy();
                VideoClip = null;

                resourceChecker?.Dispose();
                resourceChecker = null;

                disposedValue = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose() was not called, since Dispose() suppresses finalization.
        /// </summary>
        ~EngineController()
        {
            Log.Info(Define.LogTag, "finalizer");
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
