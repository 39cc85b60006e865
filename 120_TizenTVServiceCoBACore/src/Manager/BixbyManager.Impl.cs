/*
 * Loads an external assembly at runtime, creates its type named "Bixby" and reaches it only
 * through reflection. It also routes that object's action requests to handlers registered under an
 * (actionId, item) pair. LoadBixby fills the methods table and the ExecutionRequestHandlerMap
 * reference, and everything else here depends on them. SetBixbyAction stores the static
 * BixbyActionHandler in that map for an actionId, and UnsetBixbyAction writes null in its place.
 * When the loaded object raises a request, BixbyActionHandler reads the event's Parameters and
 * ActionHandlerKey by reflection and looks up the handler under the bixbyHandler lock. It calls
 * OnBixbyAction and copies the handler's Response back onto the event object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// The Class for BixbyManager
    /// </summary>
    public partial class BixbyManager : Singleton<BixbyManager>
    {
        #region member variables
        /// <summary>
        /// For store and manage actionId and handler
        /// </summary>
        private Dictionary<ActionKey, IBixbyHandler> bixbyHandler = new Dictionary<ActionKey, IBixbyHandler>(new ActionKeyEqualityComparer());

        /// <summary>
        /// SetAction or UnsetAction called before initialize bixby component.
        /// </summary>
        private List<string> actionIdList = new List<string>();

        /// <summary>
        /// is BixbyManager initialized
        /// </summary>
        private bool isInitialized = false;

        /// <summary>
        /// Bixby object instance
        /// </summary>
        private object bixbyObj = null;
        #endregion member variables

        #region bixby object reflection member variables
        /// <summary>
        /// Bixby singleton property
        /// </summary>
        private PropertyInfo Instance = null;

        /// <summary>
        /// ActionExecutionRequestedEventHandler property
        /// </summary>
        private PropertyInfo ActionExecutionRequestedEventHandler = null;

        /// <summary>
        /// ExecutionRequestHandler Map property
        /// </summary>
        private object ExecutionRequestHandlerMap = null;

        /// <summary>
        ///  mapping with shortname for reflection methods
        /// </summary>
        private Dictionary<BixbyMethods, MethodInfo> methods = null;
        #endregion

        #region public static methods
        /// <summary>
        /// Handler for Bixby Action matched with IBixbyHandler which is registered from client before.
        /// </summary>
        /// <param name="sender">Bixby object instance</param>
        /// <param name="e">BixbyActionRequestEventArgs instance</param>
        public static void BixbyActionHandler(object sender, object e)
        {
            // Every failure is logged here and none reaches the caller of the delegate, including
            // a missing property on the event object or a null Parameters bundle.
            try
            {
                using (new CheckTime("BixbyActionHandler"))
                {
                    // parameters
                    PropertyInfo propParameters = e.GetType().GetProperty("Parameters");
                    // The "as" cast gives null when the value is not a Bundle, so that case also
                    // ends at the throw below.
                    Bundle parameters = propParameters.GetValue(e) as Bundle;
                    if (parameters == null)
                    {
                        throw new Exception("Parameters is null");
                    }

                    // handlerKey
                    PropertyInfo propActionHandlerKey = e.GetType().GetProperty("ActionHandlerKey");
                    // Convert.ToInt32 accepts any boxed numeric type, and a null value becomes 0.
                    int actionHandlerKey = Convert.ToInt32(propActionHandlerKey.GetValue(e));

                    string actionId = parameters.GetItem<string>("actionId");
                    string item = parameters.GetItem<string>("item");
                    // The lookup goes through ActionKeyEqualityComparer, so a new key with equal
                    // actionId and item strings finds the registered entry.
                    var actionKey = new ActionKey(actionId, item);

                    FSLogger.ErrorC("actionId:%s1, item:%s2, action:%s3", actionKey.ActionId, actionKey.Item, parameters.GetItem<string>("action"));

                    // When the result is null, no handler runs and the event's Response is left as
                    // the loaded object set it.
                    IBixbyHandler handler = Singleton<BixbyManager>.GetInstance().BixbyHandler(actionKey);

                    if (handler != null)
                    {
                        // The handler gets its own args object carrying the key and parameters,
                        // not the reflected event object whose type comes from the loaded
                        // assembly.
                        BixbyActionRequestEventArgs e2 = new BixbyActionRequestEventArgs();
                        e2.ActionHandlerKey = actionHandlerKey;
                        e2.Parameters = parameters;

                        //set org.tizen.voice-client to VDB
                        Singleton<Vdb>.GetInstance().Set(Vdb.StringKey.CallerAppId, "org.tizen.voice-client");

                        handler?.OnBixbyAction(e2);

                        // The response is copied back only after OnBixbyAction returns, so a
                        // handler's Response must be set before it returns to reach the event.
                        PropertyInfo propResponse = e.GetType().GetProperty("Response");
                        propResponse.SetValue(e, e2.Response);
                    }
                }                
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }
        #endregion public static methods

        #region BixbyActionInterface Implementation
        /// <summary>
        /// set bixby action
        /// </summary>
        /// <param name="actionId">actionId</param>
        private void SetBixbyAction(string actionId)
        {
            FSLogger.DebugC("");

            // GetMethod requires exactly one public method with this name, which here is the
            // public static handler above.
            MethodInfo handlerMethod = GetMethod(GetType(), nameof(BixbyActionHandler));

            if (ExecutionRequestHandlerMap != null)
            {
                // "Item" is the map's indexer, so setting it with an index of actionId assigns the
                // map entry for that id.
                PropertyInfo item = ExecutionRequestHandlerMap.GetType().GetProperty("Item");

                // This builds a static delegate of the indexer's value type. BixbyActionHandler's
                // (object, object) signature must fit that type or CreateDelegate throws, and no
                // catch exists here, so the exception reaches SetAction or Initialize.
                var mhandler = Delegate.CreateDelegate(item.PropertyType, handlerMethod);

                // Every actionId gets the same delegate, and the handler is chosen later from the
                // request's actionId and item parameters.
                item.SetValue(ExecutionRequestHandlerMap, mhandler, new object[] { actionId });
            }
            else
            {
                FSLogger.DebugC("ExecutionRequestHandlerMap is null");
            }
        }

        /// <summary>
        /// unset bixby action
        /// </summary>
        /// <param name="actionId">actionId</param>
        private void UnsetBixbyAction(string actionId)
        {
            FSLogger.DebugC("");

            if (ExecutionRequestHandlerMap != null)
            {
                PropertyInfo item = ExecutionRequestHandlerMap.GetType().GetProperty("Item");
                // A null value clears the map entry for this id. Handlers stored in bixbyHandler
                // stay registered.
                item.SetValue(ExecutionRequestHandlerMap, null, new object[] { actionId });
            }
            else
            {
                FSLogger.DebugC("ExecutionRequestHandlerMap is null");
            }
        }
        #endregion BixbyActionInterface Implementation

        #region Bixby object methods
        /// <summary>
        /// complete ApplicationState request
        /// </summary>
        /// <param name="appStateHandlerKey">app state handler key</param>
        /// <param name="appState">app state</param>
        private void CompleteApplicationStateRequestHandler(int appStateHandlerKey, string appState)
        {
            try
            {
                FSLogger.DebugC("CompleteApplicationStateRequestHandler : %d1, %s1", appStateHandlerKey, appState);

                var args = new object[] { appStateHandlerKey, appState };
                // The MethodInfo comes from LoadBixby. If loading never stored it, the
                // KeyNotFoundException is logged by the catch below.
                methods[BixbyMethods.CompleteApplicationStateRequestHandler].Invoke(bixbyObj, args);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// complete ExecutionRequestHandler
        /// </summary>
        /// <param name="actionHandlerkey">action handler key</param>
        /// <param name="response">response</param>
        public void CompleteExecutionRequestHandler(int actionHandlerkey, string response)
        {
            try
            {
                FSLogger.ErrorC("CompleteExecutionRequestHandler : %d1, %s1", actionHandlerkey, response);

                var args = new object[] { actionHandlerkey, response };
                // The argument array must match the loaded method's parameter order: an int key,
                // then a string.
                methods[BixbyMethods.CompleteExecutionRequestHandler].Invoke(bixbyObj, args);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }

        /// <summary>
        /// dispose bixby object
        /// </summary>
        private void Dispose()
        {
            try
            {
                FSLogger.DebugC("Dispose");
                // A null argument array means the loaded Dispose must take no parameters.
                methods[BixbyMethods.Dispose].Invoke(bixbyObj, null);
            }
            catch (Exception ex)
            {
                FSLogger.Exception(ex);
            }
        }
        #endregion Bixby object methods

        #region private methods
        /// <summary>
        /// get registered handler through ActionKey(actionId, item).
        /// </summary>
        /// <param name="actionKey">actionKey</param>
        /// <returns>IBixbyHandler interface</returns>
        private IBixbyHandler BixbyHandler(ActionKey actionKey)
        {
            IBixbyHandler handler = null;

            // This takes the same lock as RegisterHandler and UnregisterHandler, so a lookup never
            // runs during an Add or Remove.
            lock (bixbyHandler)
            {
                if (bixbyHandler.ContainsKey(actionKey))
                {
                    handler = bixbyHandler[actionKey];
                }
            }

            return handler;
        }

        /// <summary>
        /// get MethodInfo for invoke method.
        /// </summary>
        /// <param name="type">message type</param>
        /// <param name="methodName">method to be found</param>
        /// <returns>MethodInfo</returns>
        private MethodInfo GetMethod(Type type, string methodName)
        {
            FSLogger.DebugC("GetMethod %s1 in %s2", methodName, type.Name);

            // GetMethods returns public methods only, inherited ones included. An overloaded name
            // matches more than once and leads to the throw below.
            var methods = type.GetMethods().Where(method => method.Name == methodName);

            if (methods.Count() == 1)
            {// success
                return methods.Single();
            }

            // fail
            throw new Exception(string.Format("Method not found!! Type={0} MethodName={1}", type, methodName));
        }

        /// <summary>
        /// load bixby dll from file path
        /// </summary>
        /// <returns>success</returns>
        private bool LoadBixby()
        {
            bool result = false;

            try
            {
                // The assembly path is built from DB.PATH_ROOT plus a fixed relative file name.
                string path = DB.PATH_ROOT + "bin/Tizen.Bixby.dll";

                FSLogger.DebugC("load : %s1", path);

                // A missing or unreadable file throws here and is handled by the catch at the end.
                Assembly asm = Assembly.LoadFile(path);

                if (asm != null)
                {
                    // When no exported type is named exactly "Bixby", this is null and
                    // CreateInstance throws ArgumentNullException, which the catch below handles.
                    Type bixby = asm.ExportedTypes.FirstOrDefault(type => type.Name == "Bixby");

                    // Passing true lets a non-public parameterless constructor be used.
                    bixbyObj = Activator.CreateInstance(bixby, true);
                }

                //Bixby Methods
                if (bixbyObj != null)
                {
                    MethodInfo[] methods = bixbyObj.GetType().GetMethods();

                    foreach (var memberInfo in methods)
                    {
                        FSLogger.DebugC("Method : %s1", memberInfo.Name);

                        switch (memberInfo.Name)
                        {
                            // The case labels are nameof of this class's own wrapper methods, so
                            // those wrappers must keep exactly the names of the loaded type's
                            // methods.
                            case nameof(CompleteApplicationStateRequestHandler):
                                this.methods.Add(BixbyMethods.CompleteApplicationStateRequestHandler, memberInfo);
                                break;

                            case nameof(CompleteExecutionRequestHandler):
                                // Dictionary.Add throws on a second method of the same name, for
                                // example an overload, and that exception ends the load.
                                this.methods.Add(BixbyMethods.CompleteExecutionRequestHandler, memberInfo);
                                break;

                            case nameof(Dispose):
                                this.methods.Add(BixbyMethods.Dispose, memberInfo);
                                break;

                            default:
                                // Ignore other member variables and methods
                                break;
                        }
                    }

                    // All three names must have been found. Anything less aborts loading even
                    // though bixbyObj was already created.
                    if (this.methods.Count != 3)
                    {
                        throw new Exception("BixbyMethod is missing");
                    }

                    //Bixby Properties
                    PropertyInfo[] properties = bixbyObj.GetType().GetProperties();

                    foreach (var prop in properties)
                    {
                        FSLogger.DebugC("Property : %s1", prop.Name);
                        switch (prop.Name)
                        {
                            // As with the methods, these labels take their text from this class's
                            // field names, so renaming a field breaks the match.
                            case nameof(Instance):
                                this.Instance = prop;
                                break;
                            case nameof(ActionExecutionRequestedEventHandler):
                                this.ActionExecutionRequestedEventHandler = prop; //just for reference
                                // The map is read once here. Later SetBixbyAction and
                                // UnsetBixbyAction calls write into this same object.
                                this.ExecutionRequestHandlerMap = ActionExecutionRequestedEventHandler.GetValue(bixbyObj); //this is delegate map
                                break;
                            default:
                                // Ignore other member variables and methods
                                break;
                        }
                    }

                    if (Instance == null || ActionExecutionRequestedEventHandler == null || ExecutionRequestHandlerMap == null)
                    {
                        throw new Exception("BixbyProperty is missing");
                    }
                }

                result = true;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                // After any failure bixbyObj is null and false is returned. Entries already added
                // to methods are not removed.
                bixbyObj = null;
                result = false;
            }

            return result;
        }
        #endregion private methods
    }
}
