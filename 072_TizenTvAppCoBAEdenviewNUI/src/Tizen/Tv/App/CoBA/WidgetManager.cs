/*
 * Routes the program's popup and widget requests: it keeps a registry of external widgets,
 * forwards the visibility changes of the message box and the image and input-text toasts as
 * WidgetView view events, and queues popup display through FSEventManager.Send so that views are
 * shown from the event loop. A message box that arrives while the page is not shown is held in one
 * field until CheckDelayedMessageBox shows it. InitWidget must run before the visibility events
 * are forwarded, and DisposeWidget undoes those subscriptions and disposes each singleton view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ViewPage = Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA
{
    using CoBA = Tizen.TV.Service.CoBA;

    namespace Edenview.NUI
    {
        internal class WidgetManager
        {
            /// <summary>
            /// Matches ChangeVisible's signature, so the views' VisibleChangeHandler events can be
            /// bound directly to it.
            /// </summary>
            public delegate void WidgetVisibleChangeHandler(bool bVisible, CoBA.BPI.DimType dimType = CoBA.BPI.DimType.Gradiant);

            private List<CoBA.BPI.ExternalWidget> listWidget = new List<CoBA.BPI.ExternalWidget>();
            private CoBA.BPI.MessageBox delayedMessageBox = null;

            /// <summary>
            /// Registering the same widget twice throws instead of adding a duplicate entry.
            /// </summary>
            internal void RegisterWidget(CoBA.BPI.ExternalWidget widget)
            {
                CoBA.Common.FSLogger.Debug("");
                if (listWidget.Contains(widget) == true)
                {
                    throw new Exception(string.Format("Widget({0}) is already registered in BPI", widget));
                }
                listWidget.Add(widget);
            }

            /// <summary>
            /// Unregistering a widget that is not in the list throws, so each registration must be
            /// paired with exactly one unregistration.
            /// </summary>
            internal void UnregisterWidget(CoBA.BPI.ExternalWidget widget)
            {
                CoBA.Common.FSLogger.Debug("");
                if (listWidget.Contains(widget) == false)
                {
                    throw new Exception(string.Format("Widget({0}) isn't in BPI", widget));
                }
                listWidget.Remove(widget);
            }

            internal void ChangeVisible(bool visible, CoBA.BPI.DimType type = CoBA.BPI.DimType.Gradiant)
            {
                ViewPage.ViewEventHandler.GetInstance().SendViewEvent(ViewPage.ViewEvent.WidgetView, new ViewPage.ViewEventArgs(visible, type));
            }

            internal void HideExternalWidget()
            {
                // Iterating over a copy lets the list change during an OnHide call without
                // breaking the loop.
                List<CoBA.BPI.ExternalWidget> backupList = new List<CoBA.BPI.ExternalWidget>(listWidget);
                backupList.ForEach(item => item.OnHide());
            }

            internal void InitWidget()
            {
                MessageBoxView.Instance.VisibleChangeHandler += ChangeVisible;
                ToastImagePopupView.Instance.VisibleChangeHandler += ChangeVisible;
                ToastInputTextPopupView.Instance.VisibleChangeHandler += ChangeVisible;
            }

            internal void DisposeWidget()
            {
                MessageBoxView.Instance.VisibleChangeHandler -= ChangeVisible;
                MessageBoxView.Instance.Dispose();

                // ToastPopupView and ToastDebugPopupView are disposed without unsubscribing,
                // because InitWidget never attached ChangeVisible to them.
                ToastPopupView.Instance.Dispose();
                ToastImagePopupView.Instance.VisibleChangeHandler -= ChangeVisible;
                ToastImagePopupView.Instance.Dispose();
                ToastDebugPopupView.Instance.Dispose();
                ToastInputTextPopupView.Instance.VisibleChangeHandler -= ChangeVisible;
                ToastInputTextPopupView.Instance.Dispose();
            }

            internal void HideWidget()
            {
                MessageBoxView.Instance.Hide();
                ToastImagePopupView.Instance.Hide();
                ToastInputTextPopupView.Instance.Hide();
            }

            internal void HideAll()
            {
                HideWidget();
                HideExternalWidget();
            }

            internal void ShowMessageBox(CoBA.BPI.MessageBox msgBox)
            {
                CoBA.Common.FSLogger.Debug("");
                // When the page is shown, the box is posted to the event manager and shown on a
                // later loop; otherwise only the most recent box is kept, replacing any earlier
                // delayed one.
                if (ViewPage.CurrentState.Shown == true)
                {
                    CoBA.Common.FSEventManager.Send<CoBA.Common.FSEventManager.Object>(
                            o =>
                            {
                                CoBA.Common.FSLogger.Debug("next loop");
                                MessageBoxView.Instance.Show(msgBox);
                            });
                }
                else
                {
                    delayedMessageBox = msgBox;
                    CoBA.Common.FSLogger.Info("now not shown. Delay message box");
                }
            }

            internal void ShowToastPopup(CoBA.BPI.ToastPopup toastPopup)
            {
                CoBA.Common.FSLogger.Debug("");
                // Always deferred through the event manager; ToastPopupView.Show itself still
                // decides whether the toast is dropped.
                CoBA.Common.FSEventManager.Send<CoBA.Common.FSEventManager.Object>(
                        o =>
                        {
                            ToastPopupView.Instance.Show(toastPopup);
                        });
            }

            internal void HideTopLeftToastPopup()
            {
                ToastPopupView.Instance.HideTopLeftToastPopup();
            }

            internal void ShowToastDebugPopup(CoBA.BPI.ToastPopup toastPopup)
            {
                CoBA.Common.FSLogger.Debug("");
                // Outside develop mode the request is only logged; a null ImageUrl goes to the
                // debug toast, while any non-null value, even an empty string, goes to the image
                // toast.
                if (CoBA.Common.FSSystemProperty.IsDevelopMode)
                {
                    CoBA.Common.FSEventManager.Send<CoBA.Common.FSEventManager.Object>(
                        o =>
                        {
                            if (toastPopup.ImageUrl() == null)
                                ToastDebugPopupView.Instance.Show(toastPopup);
                            else
                                ToastImagePopupView.Instance.Show(toastPopup);
                        });
                }
                else
                {
                    CoBA.Common.FSLogger.Debug("It is not develope mode. Do not show error pop up");
                    CoBA.Common.FSLogger.Error("Error msg: " + toastPopup.Message());
                }
            }

            /// <summary>
            /// Shows the held box directly without deferral and clears the field, so a second call
            /// shows nothing.
            /// </summary>
            internal void CheckDelayedMessageBox()
            {
                if (delayedMessageBox != null)
                {
                    MessageBoxView.Instance.Show(delayedMessageBox);
                    delayedMessageBox = null;
                }
            }

            internal void ShowPopupForAppRecorveryAtBoot()
            {
                using (new CoBA.Common.CheckTime())
                {
                    try
                    {
                        int perfMode;
                        CoBA.Common.FSConfigAdapter.GetInstance().GetConfigInt((CoBA.Common.FSConfigAdapter.IntKey)CoBA.Common.FSConfigAdapter.IntKeyInternal.BootMode, out perfMode);
                        bool isFile = File.Exists("/tmp/app_recovery_at_boot");
                        CoBA.Common.FSLogger.Info($"perfmode = {perfMode}, isFile = {isFile}");
                        // The popup appears only when the boot-mode config value equals 1 and the
                        // marker file exists; any exception from the config read or the file check
                        // is logged and skipped.
                        if (perfMode == 1 && isFile)
                        {
                            List<CoBA.BPI.MessageBox.Button> listButton = new List<CoBA.BPI.MessageBox.Button>
                                {
                                    new CoBA.BPI.MessageBox.Button("Check")
                                };
                            string messageTitle = "App Recovery Mode Run";
                            string messageContent = "";
                            CoBA.BPI.MessageBox msgBox = new CoBA.BPI.MessageBox(messageTitle, messageContent, listButton, 0, CoBA.BPI.DimType.Gradiant);
                            ShowMessageBox(msgBox);
                        }
                    }
                    catch (Exception e)
                    {
                        CoBA.Common.FSLogger.Error( e );
                    }
                }
            }

            /// <summary>
            /// Matches on the exact runtime type name, so a subclass with another name does not
            /// count, and it returns at the first match.
            /// </summary>
            internal bool IsExternalMangoWidgetExist()
            {
                foreach (CoBA.BPI.ExternalWidget item in listWidget)
                {
                    CoBA.Common.FSLogger.Debug(item.GetType().Name ?? "");
                    if (item.GetType().Name == "MangoAuthWidget")
                    {
                        CoBA.Common.FSLogger.Error("mango exists.");
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
