/*
 * Runs a scene by id through Interop.SmartThingsClient.DoScene and reports the outcome through the
 * SceneResultChanged event. The delegate handed to the interop call and the event behind it are
 * both static, so all Scene objects share one callback and one subscriber list. When the callback
 * fires, it wraps its scene id, representation and error code in SceneResultEventArgs and raises
 * the shared event.
 */
using System;
using Newtonsoft.Json;
using Tizen;

namespace Quavilor.Tizen.SmartThings.Client
{
    public class Scene
    {
        /// <summary>
        /// Handlers go onto the static _sceneResult, so one attached through any Scene also
        /// receives results raised for every other Scene, and the sender passed is null.
        /// </summary>
        public event EventHandler<SceneResultEventArgs> SceneResultChanged
        {
            add
            {
                _sceneResult += value;
            }

            remove
            {
                _sceneResult -= value;
            }
        }

        internal Scene()
        {
            Log.Debug("SC_CSAPI", "Scene Constructor ");
            _sceneId = string.Empty;
            _jsonValue = string.Empty;
            // Each new Scene replaces the single static callback; the event args take their scene
            // id from the callback's sceneId argument, not from this instance's _sceneId.
            _sceneResultCallback = (result, sceneId, rcsRep, ocfErrorCode, userData) =>
            {
                Log.Info("SC_CSAPI", "_sceneResultCallback is called");
                SceneResultEventArgs eventArgs = new SceneResultEventArgs() { SceneId = sceneId, ResourceRepresentation = rcsRep, OCFErrorCode = ocfErrorCode};
                _sceneResult?.Invoke(null, eventArgs);
            };
        }

        ~Scene()
        {
            Log.Debug("SC_CSAPI", "Scene Destructor ");
        }

        private string _sceneId;
        public string Id
        {
            get
            {
                return _sceneId;
            }
            internal set
            {
                _sceneId = value;
            }
        }

        private string _jsonValue;

        public string Value
        {
            get
            {
                return _jsonValue;
            }

            internal set
            {
                _jsonValue = value;
            }
        }

        public void DoScene()
        {
            Log.Debug("SC_CSAPI", "Do Scene");

            int ret = 0;

            // IntPtr.Zero goes in as user data, so results can be told apart only by the sceneId
            // the callback receives.
            ret = Interop.SmartThingsClient.DoScene(SmartThingsClientHandle.Instance.Handle, _sceneId, _sceneResultCallback, System.IntPtr.Zero);
            /* if failed */
            if (ret != 0)
            {
                Log.Debug("SC_CSAPI", "Fail to Do Scene");
                throw SmartThingsClientError.GetException(ret);
            }
        }

        private static Interop.SmartThingsClient.SceneResultCallback _sceneResultCallback;
        private static event EventHandler<SceneResultEventArgs> _sceneResult;
    }
}
