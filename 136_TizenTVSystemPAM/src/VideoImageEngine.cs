/*
 * Shows one image URL through a Unipicture player that draws into an NUI window, with parsing and
 * decoding done on a background task. The caller first sets the window, the scaler and the URL,
 * and then calls Show, which waits up to one second for any earlier run and starts runUnipicture
 * with a new cancellation token. Hide and Destroy, on the GUI thread, cancel that token, destroy
 * the picture handle and the display, and dispose the player. The player, isHandleAlive,
 * tokenSource and waitHandle are shared by both threads. On a resource loss, the task thread
 * cancels the run, posts OnStateChanged to the GUI context and blocks for up to one second.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Tizen.NUI;
using Tizen.TV.Multimedia;
using Tizen.TV.NUI;
using Tizen.TV.System;
using Tizen.TV.System.Manager;

namespace Tizen.TV.System.PAM
{
    /// <summary>
    /// Class for handling Unipicture.
    /// </summary>
    internal class VideoImageEngine : ImageEngine
    {
        // These are used for synchonization between gui thread and task thread.
        // The GUI thread Can't continue to set window with accessing picturePlayer while task thread calls the function.
        // It can cause a person of interest of the current thread is keeping a lock indefinitely.
        // So locking context is separated into two. 1.gui thread(main) and 2.task thread (running unipicture).

        // SynchronizationContext refer to the GUI thread.
        private readonly SynchronizationContext guiCtx;

        /// <summary>
        /// Created once in the constructor and registered on every run, so each player handle
        /// reports to the same delegate.
        /// </summary>
        private readonly UnipictureEventHandler resourceCb;

        /// <summary>
        /// Set at the start of runUnipicture and cleared when the handle is destroyed; Hide and
        /// Destroy only destroy the handle while it is set.
        /// </summary>
        private bool isHandleAlive;

        /// <summary>
        /// Reused across runs until Hide or Destroy disposes it and sets it to null, after which
        /// the next run creates a new one.
        /// </summary>
        private Unipicture picturePlayer;

        /// <summary>
        /// False only for engine index 0, and only until the first run ends, because
        /// runUnipicture's finally block sets it to true.
        /// </summary>
        private bool needSWDecoding;

        /// <summary>
        /// Stays PAMResource.None until SetScalerType is called; None has no entry in ScalerDic, so
        /// a run stops with KeyNotFoundException.
        /// </summary>
        private PAMResource scalerType;

        private string url;

        /// <summary>
        /// Created only by OnResourceConflict while the task thread waits; Hide and Destroy wait on
        /// it for 10 ms, then close and dispose it.
        /// </summary>
        public AutoResetEvent waitHandle;

        private Window window;

        /// <summary>
        /// The latest background run; Show waits on it before starting another.
        /// </summary>
        private Task unipictureTask;
        /// <summary>
        /// Non-null while a run is in progress; the run's finally block disposes it and resets it
        /// to null, and Hide, Destroy and resource loss cancel it.
        /// </summary>
        private CancellationTokenSource tokenSource;

        /// <summary>
        /// Only the four scalers are mapped; Graphics and None are not.
        /// </summary>
        private Dictionary<PAMResource, UnipictureScalerType> ScalerDic = new Dictionary<PAMResource, UnipictureScalerType>
        {
            { PAMResource.MainScaler, UnipictureScalerType.Main },
            { PAMResource.SubScaler1, UnipictureScalerType.Sub1 },
            { PAMResource.SubScaler2, UnipictureScalerType.Sub2 },
            { PAMResource.SubScaler3, UnipictureScalerType.Sub3 }
        };

        /// <summary>
        /// Construct this on the GUI thread, so that SynchronizationContext.Current is the context
        /// DoGUIAction posts to.
        /// </summary>
        public VideoImageEngine(int index)
        {
            // Get synchronization context for main thread.
            this.guiCtx = SynchronizationContext.Current;

            // Wraps OnResourceConflict in a delegate held in a field, which keeps one stable
            // instance to pass to each player.
            this.resourceCb = (pictureHandle, eventType, resultCode) =>
            {
                // here comes from task thread. It is the task thread.
                OnResourceConflict(pictureHandle, eventType, resultCode);
            };

            waitHandle = null;

            // Index 0 starts with hardware decoding; any other index uses software decoding from
            // the first run.
            this.needSWDecoding = (index == 0) ? false : true;

            this.unipictureTask = null;
        }

        /// <summary>
        ///  Event handler for finishing resource change from the other resources.
        /// </summary>
        public event EventHandler OnStateChanged;

        /// <summary>
        /// Raised on the task thread when a run ends; IsForceKilled is true on cancellation,
        /// suspend or error.
        /// </summary>
        public event EventHandler OnShowFinished;

        /// <summary>
        /// Raised by Hide on the caller's thread after the display is destroyed; not raised when
        /// DestroyDisplay throws.
        /// </summary>
        public event EventHandler OnHideFinished;

        /// <summary>
        /// Assign Window for drawing of the image
        /// </summary>
        public void SetWindowController(WindowController windowController)
        {
            // only main thread can access, no need to lock.
            this.window = windowController.GetWindow();

            // The check comes after the assignment, so a failed call leaves the field null.
            if (this.window == null)
            {
                throw new ArgumentNullException(nameof(windowController));
            }

            Log.Info(Define.LogTag, "[" + scalerType.ToString() + "]set window " + TVWindow.GetResourceID(this.window));
        }

        public void Prepare(string url)
        {
            Log.Info(Define.LogTag, "[" + scalerType.ToString() + "]" + url);
            // Only stores the URL; runUnipicture later builds the handle from it on the task
            // thread.
            this.url = url ?? throw new ArgumentNullException(nameof(url));
        }

        public void Show()
        {
            Log.Info(Define.LogTag, scalerType.ToString() + " show start");

            try
            {
                // Gives a previous run up to one second to finish; a run that faulted shows up
                // here as an AggregateException, which is only logged.
                unipictureTask?.Wait(1000);
            }
            catch (AggregateException error)
            {
                Log.Error(Define.LogTag, error.Message);
            }

            // Only a completed task is disposed; a run still going after the one-second wait keeps
            // running while a new one starts.
            if (unipictureTask?.IsCompleted == true)
            {
                unipictureTask.Dispose();
            }

            Log.Info(Define.LogTag, "Previous task wait done");

            // A token that is still present means the previous run has not reached its finally
            // block; it is disposed here and replaced.
            if (tokenSource != null)
            {
                Log.Error(Define.LogTag, "token is not yet disposed");
                tokenSource?.Dispose();
            }
            tokenSource = new CancellationTokenSource();

            // Runs the pipeline on a thread-pool task, so Show returns without waiting for
            // decoding.
            this.unipictureTask = Task.Factory.StartNew(() =>
            {
                runUnipicture(tokenSource.Token);
            });
        }

        /// <summary>
        /// Builds a player handle for url on the task thread, parses and decodes it, destroys the
        /// handle and reports through OnShowFinished. The token is checked after setup, after Parse
        /// and after Decode, and each cancelled exit destroys the handle and reports IsForceKilled
        /// as true.
        /// </summary>
        private void runUnipicture(CancellationToken token)
        {
            Log.Info(Define.LogTag, "runUnipicture!");
            try
            {
                try
                {
                    // Reuses a player left by an earlier run unless Hide or Destroy has disposed
                    // it.
                    this.picturePlayer = (this.picturePlayer == null) ? new Unipicture() : this.picturePlayer;

                    // Set before any handle call, so that Hide and Destroy on the GUI thread also
                    // cancel and destroy a handle whose setup is only half done.
                    this.isHandleAlive = true;

                    this.picturePlayer.SetAvocFlag(Tizen.TV.Multimedia.UnipictureAvocFlag.Async);
                    // Throws KeyNotFoundException for Graphics or None, which is caught below.
                    this.picturePlayer.SetScalerType(ScalerDic[this.scalerType]);
                    this.picturePlayer.CreateHandleFromUrl(url);
                    // Resource-loss notifications for this handle arrive on this task thread via
                    // resourceCb.
                    this.picturePlayer.AddEventCallback(UnipictureEventType.UnipictureEventtypeScreenDisplay, resourceCb);
                    this.picturePlayer.EnableStandAlone(1);
                    this.picturePlayer.InitDisplayForNUI(TVWindow.GetWindowHandle(this.window));
                    // Picks the UI type from the window width: 3840 gives HDMax, and 1920 or less
                    // gives SDMax.
                    this.picturePlayer.SetAppUIType(((this.window.WindowSize.Width) > 1920) ? UnipictureAppUIType.HDMax : UnipictureAppUIType.SDMax);
                    this.picturePlayer.SetGeometrySize(UnipictureGeometryMode.Hd);
                    this.picturePlayer.SetAlpha(255);

                    this.picturePlayer.SetDisplayValue(1);

                    // First cancellation point, before Parse and Decode run.
                    if (token.IsCancellationRequested == true)
                    {
                        Log.Error(Define.LogTag, "cancel requested");
                        this.picturePlayer.DestroyPicturHandle();
                        this.isHandleAlive = false;
                        this.OnShowFinished?.Invoke(this, new ShowEventArgs(token.IsCancellationRequested));
                        Log.Info(Define.LogTag, "end render");
                        return;
                    }

                    this.picturePlayer.Parse();

                    // A device entering suspend is treated like a cancel, so no decode starts.
                    var powerState = Deviced.DevicePowerGetState();

                    if (token.IsCancellationRequested == true || (powerState == PowerState.Suspend))
                    {
                        Log.Error(Define.LogTag, "cancel requested");
                        this.picturePlayer.DestroyPicturHandle();
                        this.isHandleAlive = false;
                        this.OnShowFinished?.Invoke(this, new ShowEventArgs(true));
                        Log.Info(Define.LogTag, "end render");
                        return;
                    }

                    if (this.needSWDecoding == true)
                    {
                        this.picturePlayer.ForceUseSWDecode();
                        Log.Info(Define.LogTag, "swDecode start!");
                    }
                    else
                        Log.Info(Define.LogTag, "hwDecode start!");

                    // Decode draws the image; after it, the handle is no longer needed and is
                    // destroyed at once.
                    this.picturePlayer.Decode();

                    Log.Info(Define.LogTag, "Decode end!");

                    this.picturePlayer.DestroyPicturHandle();
                    this.isHandleAlive = false;

                    Log.Info(Define.LogTag, "[" + scalerType.ToString() + "]display done");

                    // A cancel that arrived during Decode is still reported as a forced stop.
                    if (token.IsCancellationRequested == true)
                    {
                        Log.Error(Define.LogTag, "cancel requested");
                        this.picturePlayer.DestroyPicturHandle();
                        this.isHandleAlive = false;
                        this.OnShowFinished?.Invoke(this, new ShowEventArgs(token.IsCancellationRequested));
                        Log.Info(Define.LogTag, "end render");
                        return;
                    }

                    // Normal completion: IsForceKilled is false unless a cancel arrives just after
                    // the previous check.
                    this.OnShowFinished?.Invoke(this, new ShowEventArgs(token.IsCancellationRequested));
                }
                catch (InvalidOperationException error)
                {
                    // Player calls signal failure with InvalidOperationException; if a cancel or
                    // suspend is under way, this counts as a forced stop rather than an error.
                    Log.Error(Define.LogTag, error.Message);
                    var powerState = Deviced.DevicePowerGetState();
                    Log.Error(Define.LogTag, "current power state : " + powerState.ToString());

                    if (token.IsCancellationRequested == true || (powerState == PowerState.Suspend))
                    {
                        Log.Error(Define.LogTag, "cancel requested");
                        this.picturePlayer?.DestroyPicturHandle();
                        this.isHandleAlive = false;
                        this.OnShowFinished?.Invoke(this, new ShowEventArgs(true));
                        Log.Info(Define.LogTag, "end render");
                        return;
                    }

                    Log.Error(Define.LogTag, "unexpected error");
                    // Any other failure tears down the whole engine, player included, before
                    // reporting a forced stop.
                    this.Destroy();
                    this.OnShowFinished?.Invoke(this, new ShowEventArgs(true));
                }
                catch (NullReferenceException error)
                {
                    // Destroys any live handle and reports the run as a forced stop.
                    Log.Error(Define.LogTag, error.Source + error.Message);
                    this.picturePlayer?.DestroyPicturHandle();
                    this.isHandleAlive = false;
                    this.OnShowFinished?.Invoke(this, new ShowEventArgs(true));
                    Log.Info(Define.LogTag, "end render");
                }
                catch (KeyNotFoundException error)
                {
                    Log.Error(Define.LogTag, error.Message);
                    // An unmapped scaler is only logged, so no OnShowFinished is raised for this
                    // run.
                    Log.Info(Define.LogTag, "not supported scaler type" + this.scalerType.ToString());
                }
                catch (Exception error)
                {
                    // Other exceptions are logged and rethrown, which faults the task; the next
                    // Show's Wait receives them as an AggregateException.
                    Log.Error(Define.LogTag, error.Message);
                    throw;
                }
            }
            finally
            {
                // Runs on every exit, including the rethrow, so the next Show finds no leftover
                // token.
                tokenSource.Dispose();
                tokenSource = null;
                // From here on, every run of this engine forces software decoding.
                needSWDecoding = true;
            }
        }

        /// <summary>
        /// Called on the GUI thread while a run may still be executing; the cancel makes the run
        /// stop at its next token check.
        /// </summary>
        public void Hide()
        {
            if (isHandleAlive == true)
            {
                try
                {
                    Log.Info(Define.LogTag, "destroy picture handle");
                    // Cancels before destroying the handle, so the run stops at its next check
                    // instead of carrying on with a destroyed handle.
                    tokenSource?.Cancel();
                    Log.Info(Define.LogTag, "Cancel Token");
                    this.picturePlayer?.DestroyPicturHandle();
                    this.isHandleAlive = false;
                }
                catch (InvalidOperationException error)
                {
                    Log.Error(Define.LogTag, error.Message);
                }
            }

            try
            {
                Log.Info(Define.LogTag, "destroy display");
                // Cancels again for the case where no handle was alive.
                tokenSource?.Cancel();
                Log.Info(Define.LogTag, "Cancel Token");
                this.picturePlayer?.DestroyDisplay();
                this.OnHideFinished?.Invoke(this, new EventArgs());
            }
            catch (ObjectDisposedException error)
            {
                Log.Error(Define.LogTag, error.Message);
                // A disposed object means teardown has partly happened; Destroy completes it and
                // the exception is not rethrown.
                this.Destroy();
            }
            catch (InvalidOperationException error)
            {
                Log.Error(Define.LogTag, error.Message);
                // Destroys everything, then rethrows so the caller sees the failure; the finally
                // block still runs.
                this.Destroy();
                throw;
            }
            finally
            {
                Log.Info(Define.LogTag, "dispose picturePlayer, waitHandle");
                // The player is dropped even on error, so the next run creates a fresh Unipicture.
                this.picturePlayer?.Dispose();
                this.picturePlayer = null;

                // gui thread might just start waiting.
                this.waitHandle?.WaitOne(10);
                // The wait in OnResourceConflict is bounded at one second, and its own finally
                // block also disposes and clears this field.
                this.waitHandle?.Close();
                this.waitHandle?.Dispose();
                this.waitHandle = null;
            }
        }

        /// <summary>
        /// Same teardown as Hide, but raises no OnHideFinished and rethrows nothing; runUnipicture
        /// also calls it on the task thread after an unexpected error.
        /// </summary>
        public void Destroy()
        {
            if (isHandleAlive)
            {
                try
                {
                    tokenSource?.Cancel();
                    Log.Info(Define.LogTag, "Cancel Token");
                    this.picturePlayer?.DestroyPicturHandle();
                    this.isHandleAlive = false;
                }
                catch (InvalidOperationException error)
                {
                    Log.Error(Define.LogTag, error.Message);
                }
            }

            try
            {
                Log.Info(Define.LogTag, "destroy" + this.picturePlayer?.ToString());
                // Runs whether or not a handle was alive, so the display is released after any
                // run.
                this.picturePlayer?.DestroyDisplay();
            }
            catch (InvalidOperationException error)
            {
                Log.Error(Define.LogTag, error.ToString());
            }
            finally
            {
                Log.Info(Define.LogTag, "dispose picturePlayer, waitHandle");
                this.picturePlayer?.Dispose();
                this.picturePlayer = null;

                // gui thread might just start waiting.
                this.waitHandle?.WaitOne(10);
                this.waitHandle?.Close();
                this.waitHandle?.Dispose();
                this.waitHandle = null;
            }
        }
        /// <summary>
        /// Call this before Show; the value selects the Unipicture scaler and labels the log lines.
        /// </summary>
        public void SetScalerType(PAMResource scalerType)
        {
            this.scalerType = scalerType;
        }

        /// <summary>
        /// Called on the task thread through resourceCb. Only a screen-display resource loss is
        /// handled: it cancels the run, posts OnStateChanged with this engine's scaler to the GUI
        /// thread, then blocks this thread for up to one second so the GUI side can start teardown.
        /// </summary>
        private void OnResourceConflict(IntPtr pictureHandle, UnipictureEventType eventType, UnipictureEventResult resultCode)
        {
            Log.Error(Define.LogTag, "[" + scalerType.ToString() + "]" + resultCode.ToString());
            // get resource losing event
            switch (resultCode)
            {
                case UnipictureEventResult.UnipictureEventResultScreenDisplayResourceLose:
                    // lock and start to release resource
                    if (this.tokenSource != null)
                    {
                        // Stops runUnipicture at its next token check.
                        tokenSource.Cancel();
                        Log.Info(Define.LogTag, "cancel Token");
                    }

                    // Post does not wait, so the task thread goes straight on to the wait below.
                    DoGUIAction(() =>
                    {
                        var e = new ResourceEventArgs
                        {
                            PAMResource = this.scalerType
                        };
                        OnStateChanged?.Invoke(this, e);
                        // unlock. go to waiting for the previous task to be cancelled.
                    });

                    // Stored in the field so that Hide and Destroy on the GUI thread can find,
                    // close and dispose it.
                    this.waitHandle = new AutoResetEvent(false);
                    try
                    {
                        // A bounded wait: after 1000 ms the task thread resumes either way.
                        this.waitHandle?.WaitOne(1000);
                        this.waitHandle?.Close();
                        Log.Error(Define.LogTag, "[" + scalerType.ToString() + "]wake up!");
                    }
                    catch (ObjectDisposedException error)
                    {
                        // Raised if the GUI thread has already disposed the handle.
                        Log.Error(Define.LogTag, error.Message);
                    }
                    catch (AbandonedMutexException error)
                    {
                        Log.Error(Define.LogTag, error.Message);
                    }
                    catch (InvalidOperationException error)
                    {
                        Log.Error(Define.LogTag, error.Message);
                    }
                    finally
                    {
                        // Null-conditional because the GUI thread may already have cleared the
                        // field.
                        this.waitHandle?.Dispose();
                        this.waitHandle = null;
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Queues act on the GUI context captured in the constructor, without waiting for it to
        /// run.
        /// </summary>
        private void DoGUIAction(Action act)
        {
            this.guiCtx.Post(obj => act(), null);
        }
    }
}
