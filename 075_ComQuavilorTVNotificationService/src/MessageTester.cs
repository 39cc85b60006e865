/*
 * Supplies canned JSON payloads for exercising the notification service by hand. GetTestMessage
 * maps a numeric selector string to one private builder, and each builder returns a complete
 * message string. The payloads take three shapes: iotivity messages with x.org.iotivity.ns keys
 * beside an x.com.quavilor.data object, notification messages whose data holds message_type
 * "notification" and a notification object with buttons, and action messages whose data holds
 * message_type "action" and one action object. Builders that take arguments fill them in with
 * string.Format, so their literals double every brace. No state is kept between calls.
 */
using Tizen.Messaging.Push;

using Tizen.TV.UIFW.UIConfig;
using Resource = NotificationServiceAppTextResources.Resources;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// Has only static members and no fields, so no instance is needed, and GetTestMessage is the
    /// only member reachable from outside because every builder is private.
    /// </summary>
    class MessageTester
    {
        /// <summary>
        /// Returns the payload for a selector from "1" to "23" and null for anything else, such as
        /// "0", "24", "01" or null itself. The switch matches whole strings exactly and has no
        /// default branch, so ret keeps its initial null whenever no case matches.
        /// </summary>
        public static string GetTestMessage(string testType) {
            string ret = null;
            switch (testType) {
                // Selectors 1 and 2 share one iotivity template and differ only in the code value
                // written into x.com.quavilor.code.
                case "1":
                    ret = TestIoTMessage("DA_WM_T_0001");
                    break;
                case "2":
                    ret = TestIoTMessage("MO_Accessibility_E0001");
                    break;
                // Selector 3 is the only iotivity message that also carries a title, datetime and
                // source.
                case "3":
                    ret = TestOcfMessage();
                    break;
                // Selectors 4 to 7 build notification messages under the same service id, with
                // message_id values ending in _0, _1, _2 and _3 in that order.
                case "4":
                    ret = TestTuneMessage();
                    break;
                case "5":
                    ret = TestLaunchMessage();
                    break;
                case "6":
                    ret = TestLaunchURIsMessage();
                    break;
                case "7":
                    ret = TestDeepLinkMessage();
                    break;
                // Selectors 8 to 10 send the same tune, popup launch and store deep link as the OK
                // buttons of selectors 4, 5 and 7, but as bare actions with no notification in
                // front of them.
                case "8":
                    ret = TestTuneAction();
                    break;
                case "9":
                    ret = TestLaunchAction();
                    break;
                case "10":
                    ret = TestDeepLinkAction();
                    break;
                // Selectors 11 and 12 reuse the service id and message ids _1 and _2 of selectors
                // 5 and 6, with remote image URLs in place of the packaged logo.
                case "11":
                    ret = TestDownloadImage("com.quavilor.vd.notification.search", "com.quavilor.vd.notification.search_1");
                    break;
                case "12":
                    ret = TestDownloadImage("com.quavilor.vd.notification.search", "com.quavilor.vd.notification.search_2");
                    break;
                // Selectors 13 and 14 use a second service id with plain numeric message ids "0"
                // and "1".
                case "13":
                    ret = TestDownloadImage("com.quavilor.notification.iot", "0");
                    break;
                case "14":
                    ret = TestDownloadImage("com.quavilor.notification.iot", "1");
                    break;
                // Selector 15 names one message by id, selector 16 names only the service.
                case "15":
                    ret = TestDeleteMessage();
                    break;
                case "16":
                    ret = TestDeleteMessageAll();
                    break;
                // Selectors 17 and 19 both send action_type service_register, each for a different
                // service id; selector 18 sends service_delete for the search service that
                // selectors 4 to 7 use.
                case "17":
                    ret = TestServiceRegister();
                    break;
                case "18":
                    ret = TestServiceUnRegister();
                    break;
                case "19":
                    ret = TestServiceUpdate();
                    break;
                // Selectors 20 and 21 write a comma-separated list or a single entry into
                // skip_filter.
                case "20":
                    ret = TestSkipIoTMessage("mobile,tv");
                    break;
                case "21":
                    ret = TestSkipIoTMessage("mobile");
                    break;
                // Selectors 22 and 23 nest the notification one level deeper, under rep, and tune
                // by program source id or by major and minor numbers respectively.
                case "22":
                    ret = TestMobileTuneSourceidMessage();
                    break;
                 case "23":
                    ret = TestMobileTuneChannelMessage();
                    break;
            }
            // null here means the selector matched no case, so callers must check for it before
            // using the result.
            return ret;
        }

        /// <summary>
        /// Builds a notification in the iotivity layout with the given code placed under
        /// x.com.quavilor.code. For example, selector "1" yields code "DA_WM_T_0001".
        /// </summary>
        private static string TestIoTMessage(string code)
        {
            // Every literal brace is doubled because this is a composite format string; {0} is its
            // only placeholder. The code is written between quotes exactly as given, with no JSON
            // escaping. messageid, providerid and type are fixed, so every call yields messageid
            // 1.
            string TestIotMsg = @"{{
                ""x.com.quavilor.code"":""{0}"",
                ""x.com.quavilor.data"":{{
                    ""dname"":""[robot vacuum] Quavilor"",
                    ""dt"":""oic.d.refrigerator""
                }},
                ""x.org.iotivity.ns.messageid"":1,
                ""x.org.iotivity.ns.providerid"":""97785cac-854a-4fee-a314-6ce4dda60e55"",
                ""x.org.iotivity.ns.type"":1,
                ""x.org.iotivity.ns.contenttext"":""주행 중 끼임, 걸림, 갇힘 등 문제 발생. 바닥면에 있는 비상스위치를 끈 후 다른 곳으로 청소로봇을 이동하여 주세요.""
            }}";
            // string.Format turns each {{ and }} back into a single brace. Selector 2, for
            // example, produces a message whose x.com.quavilor.code value is
            // "MO_Accessibility_E0001".
            return string.Format(TestIotMsg, code);
        }

        private static string TestOcfMessage()
        {
            // Nothing is substituted, so braces stay single. Besides the iotivity keys this
            // message has a type of 2 and carries mobileAppId and mobileBtAddr under
            // x.com.quavilor.data instead of a code.
            string TestOcfMsg = @"{
                ""x.org.iotivity.ns.messageid"": 1,
                ""x.org.iotivity.ns.providerid"": ""Quavilor Connect's di"",
                ""x.org.iotivity.ns.title"":""Test Ocf message"",
                ""x.org.iotivity.ns.contenttext"":""Success"",
                ""x.org.iotivity.ns.datetime"":""2017-10-24T22:59:51"",
                ""x.org.iotivity.ns.type"": 2,
                ""x.org.iotivity.ns.source"":""org.tizen.ScreenMirroring-app-tv"",
                ""x.com.quavilor.data"":{
                    ""mobileAppId"":2,
                    ""mobileBtAddr"":""00:00:5E:00:53:01""
                }
            }";
            return TestOcfMsg;
        }

        private static string TestTuneMessage()
        {
            // Not a format string, so braces stay single. The resource path is concatenated in
            // twice, for main_image and large_image, each time the method runs. The OK button's
            // tune_info asks for antenna channel 10-1, matching the message text, and the cancel
            // button has no action. Both timeouts are strings, not numbers.
            string TestTuneNotificationMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""notification"",
                    ""x.com.quavilor.tv.notification"":{
                        ""service_info"":{
                            ""service_id"":""com.quavilor.vd.notification.search""
                        },
                        ""message_id"":""com.quavilor.vd.notification.search_0"",
                        ""layout_type"":""basic"",
                        ""type"":""app"",
                        ""main_image"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""large_image"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""title"":""Test Notification"",
                        ""message"":""Do you want to change channel to 10-1"",
                        ""message_sid"":""MESSAGE_ENG_TUNE_CAHNNEL"",
                        ""hide_timeout"":""100"",
                        ""delete_timeout"":""100"",
                        ""buttons"":[{
                            ""text_sid"":""COM_SID_OK"",
                            ""action"":{
                                ""action_type"":""launch"",
                                ""action_type"":""tune"",
                                ""tune_info"":{
                                    ""tune_type"":""antenna"",
                                    ""tune_major"":10
                                    ,""tune_minor"":1,
                                    ""is_tuneable"":true
                                }
                            }
                        },
                        {
                            ""text_sid"":""COM_SID_CANCEL""
                        }]
                    }
                }
            }";
            return TestTuneNotificationMsg;
        }

        private static string TestLaunchMessage()
        {
            // The OK button launches org.tizen.alert-syspopup with launch_args as key/value pairs:
            // a two-button popup titled Test showing NotificationServiceApp, with Ok and Cancel as
            // its button labels. The layout otherwise matches selector 4.
            string TestLaunchNotificationMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""notification"",
                    ""x.com.quavilor.tv.notification"":{
                        ""service_info"":{
                            ""service_id"":""com.quavilor.vd.notification.search""
                        },
                        ""message_id"":""com.quavilor.vd.notification.search_1"",
                        ""layout_type"":""basic"",
                        ""type"":""app"",
                        ""main_image"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""large_image"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""title"":""Test Notification"",""message"":""Do you want run test popup?"",
                        ""message_sid"":""MESSAGE_ENG_LAUNCH_POPUP"",
                        ""hide_timeout"":""100"",
                        ""delete_timeout"":""100"",
                        ""buttons"":[{
                            ""text_sid"":""COM_SID_OK"",
                            ""action"":{
                                ""action_type"":""launch"",
                                ""launch_info"":{
                                    ""launch_appid"":""org.tizen.alert-syspopup"",
                                    ""launch_params"":{
                                        ""launch_args"":[{
                                            ""key"":""type"",
                                            ""value"":""title_message_2button""
                                        },
                                        {
                                            ""key"":""title"",""value"":""Test""
                                        },
                                        {
                                            ""key"":""text"",
                                            ""value"":""NotificationServiceApp""
                                        },
                                        {
                                            ""key"":""btn1_txt"",""value"":""Ok""
                                        },
                                        {
                                            ""key"":""btn2_txt"",
                                            ""value"":""Cancel""
                                        }]
                                    }
                                }
                            }
                        },
                        {
                            ""text_sid"":""COM_SID_CANCEL""
                        }]
                    }
                }
            }";
            return TestLaunchNotificationMsg;
        }

        private static string TestLaunchURIsMessage()
        {
            // launch_uri sits beside launch_appid in place of launch_params, and this is the only
            // notification here with three buttons: OK, cancel and close, where only OK carries an
            // action.
            string TestLaunchURIsNotificationMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""notification"",
                    ""x.com.quavilor.tv.notification"":{
                        ""service_info"":{
                            ""service_id"":""com.quavilor.vd.notification.search""
                        },
                        ""message_id"":""com.quavilor.vd.notification.search_2"",
                        ""layout_type"":""basic"",
                        ""type"":""app"",
                        ""main_image"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""large_image"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""title"":""Test Notification"",
                        ""message"":""Do you want run Google?"",
                        ""message_sid"":""MESSAGE_ENG_RUN_GOOGLE"",
                        ""hide_timeout"":""100"",
                        ""delete_timeout"":""100"",
                        ""buttons"":[{
                            ""text_sid"":""COM_SID_OK"",
                            ""action"":{
                                ""action_type"":""launch"",
                                ""launch_info"":{
                                    ""launch_appid"":""org.tizen.browser"",
                                    ""launch_uri"":""www.google.com""
                                }
                            }
                        },{
                            ""text_sid"":""COM_SID_CANCEL""
                        },{
                            ""text_sid"":""COM_SID_CLOSE""
                        }]
                    }
                }
            }";
            return TestLaunchURIsNotificationMsg;
        }

        private static string TestDeepLinkMessage()
        {
            // launch_info names a store app id and a content id instead of launch_appid, so the
            // launch goes by those two values alone.
            string TestDeepLinkNotificationMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""notification"",
                    ""x.com.quavilor.tv.notification"":{
                        ""service_info"":{
                            ""service_id"":""com.quavilor.vd.notification.search""
                        },
                        ""message_id"":""com.quavilor.vd.notification.search_3"",
                        ""layout_type"":""basic"",
                        ""type"":""app"",
                        ""main_image"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""large_image"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""title"":""Test Notification"",
                        ""message"":""Do you want watch the movie trailer?"",
                        ""message_sid"":""MESSAGE_ENG_MOVIE_TRAILER"",
                        ""hide_timeout"":""100"",
                        ""delete_timeout"":""100"",
                        ""buttons"":[{
                            ""text_sid"":""COM_SID_OK"",
                            ""action"":{
                                ""action_type"":""launch"",
                                ""launch_info"":{
                                    ""launch_store_appid"":""111299001912"",
                                    ""launch_contentid"":""rBuSpbWRDGw""
                                }
                            }
                        },{
                            ""text_sid"":""COM_SID_CANCEL""
                        }]
                    }
                }
            }";
            return TestDeepLinkNotificationMsg;
        }

        /// <summary>
        /// Action message. The x.com.quavilor.tv.action object carries the action directly, with no
        /// notification, buttons or images, and it tunes antenna channel 10-1.
        /// </summary>
        private static string TestTuneAction()
        {
            // tune_info is identical to the OK button of selector 4, so both paths request antenna
            // channel 10-1.
            string TestTuneActionMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""action"",
                    ""x.com.quavilor.tv.action"":{
                        ""action_type"":""tune"",
                        ""tune_info"":{
                            ""tune_type"":""antenna"",
                            ""tune_major"":10,
                            ""tune_minor"":1,
                            ""is_tuneable"":true
                        }
                    }
                }
            }";
            return TestTuneActionMsg;
        }

        private static string TestLaunchAction()
        {
            // The launch_info here is the same popup launch as the OK button of selector 5, sent
            // without a notification or buttons.
            string TestLaunchActionMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""action"",
                    ""x.com.quavilor.tv.action"":{
                        ""action_type"":""launch"",
                        ""launch_info"":{
                            ""launch_appid"":""org.tizen.alert-syspopup"",
                            ""launch_params"":{
                                ""launch_args"":[{
                                    ""key"":""type"",
                                    ""value"":""title_message_2button""
                                },{
                                    ""key"":""title"",""value"":""Test""
                                },{
                                    ""key"":""text"",""value"":""NotificationServiceApp""
                                },{
                                    ""key"":""btn1_txt"",""value"":""Ok""
                                },{
                                    ""key"":""btn2_txt"",""value"":""Cancel""
                                }]
                            }
                        }
                    }
                }
            }";
            return TestLaunchActionMsg;
        }

        private static string TestDeepLinkAction()
        {
            // Same store app id and content id as the OK button of selector 7.
            string TestDeepLinkActionMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""action"",
                    ""x.com.quavilor.tv.action"":{
                        ""action_type"":""launch"",
                        ""launch_info"":{
                            ""launch_store_appid"":""111299001912"",
                            ""launch_contentid"":""rBuSpbWRDGw""
                        }
                    }
                }
            }";
            return TestDeepLinkActionMsg;
        }

        private static string TestDownloadImage(string service_id, string message_id)
        {
            // Every literal brace is doubled for string.Format: {0} becomes service_id and {1}
            // becomes message_id. Apart from the two remote http image URLs, title, text and the
            // OK button's popup launch match selector 5.
            string TestDownloadImgMsg = @"{{
                ""x.com.quavilor.data"":{{
                    ""x.com.quavilor.tv.message_type"":""notification"",
                    ""x.com.quavilor.tv.notification"":{{
                        ""service_info"":{{
                            ""service_id"":""{0}""
                        }},
                        ""message_id"":""{1}"",
                        ""layout_type"":""basic"",
                        ""type"":""app"",
                        ""main_image"":""http://cdn.vendor.example/images/logo-square-letter.png"",
                        ""large_image"":""http://images.vendor.example/images/tv/Full_HD_PCD_R.2.png"",
                        ""title"":""Test Notification"",
                        ""message"":""Do you want run test popup?"",
                        ""message_sid"":""MESSAGE_ENG_LAUNCH_POPUP"",
                        ""hide_timeout"":""100"",
                        ""delete_timeout"":""100"",
                        ""buttons"":[{{
                            ""text_sid"":""COM_SID_OK"",
                            ""action"":{{
                                ""action_type"":""launch"",
                                ""launch_info"":{{
                                    ""launch_appid"":""org.tizen.alert-syspopup"",
                                    ""launch_params"":{{
                                        ""launch_args"":[{{
                                            ""key"":""type"",
                                            ""value"":""title_message_2button""
                                        }},{{
                                            ""key"":""title"",
                                            ""value"":""Test""
                                        }},{{
                                            ""key"":""text"",
                                            ""value"":""NotificationServiceApp""
                                        }},{{
                                            ""key"":""btn1_txt"",
                                            ""value"":""Ok""
                                        }},{{
                                            ""key"":""btn2_txt"",
                                            ""value"":""Cancel""
                                        }}]
                                    }}
                                }}
                            }}
                        }},{{
                            ""text_sid"":""COM_SID_CANCEL""
                        }}]
                    }}
                }}
            }}";
            // Selector 11 yields service_id com.quavilor.vd.notification.search with message_id
            // com.quavilor.vd.notification.search_1; selector 13 yields service_id
            // com.quavilor.notification.iot with message_id "0".
            return string.Format(TestDownloadImgMsg, service_id, message_id);
        }

        private static string TestDeleteMessage()
        {
            // noti_info gives both message_id and service_id, and the message id is the one sent
            // by selector 4.
            string TestDeleteMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""action"",
                    ""x.com.quavilor.tv.action"":{
                        ""action_type"":""noti_delete"",
                        ""noti_info"":{
                            ""message_id"":""com.quavilor.vd.notification.search_0"",
                            ""service_id"":""com.quavilor.vd.notification.search""
                        }
                    }
                }
            }";
            return TestDeleteMsg;
        }

        private static string TestDeleteMessageAll()
        {
            // Same noti_delete action as TestDeleteMessage, but noti_info carries only the
            // service_id and no message_id.
            string TestDeleteMsg = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""action"",
                    ""x.com.quavilor.tv.action"":{
                        ""action_type"":""noti_delete"",
                        ""noti_info"":{
                            ""service_id"":""com.quavilor.vd.notification.search""
                        }
                    }
                }
            }";
            return TestDeleteMsg;
        }

        private static string TestServiceRegister()
        {
            // Registers a service with display name, id, name string id, an absolute icon path on
            // the device, and popup settings; service_default_option and service_show_popup are
            // both true.
            string TestServiceRegister = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""action"",
                    ""x.com.quavilor.tv.action"":{
                        ""action_type"":""service_register"",
                        ""service_info"":{
                            ""service_name"":""SmartThings"",
                            ""service_id"":""com.quavilor.tv.digitalbutler-app"",
                            ""service_name_sid"":""COM_SID_QUAVILOR_CONNECT"",
                            ""service_icon"":""/opt/usr/apps/com.quavilor.tv.digitalbutler-app/shared/res/st_ic_smartthings_logo.svg"",
                            ""service_default_option"":true,
                            ""service_show_popup"":true,
                            ""service_popup_name"":""Test for SmartThings""
                        }
                    }
                }
            }";
            return TestServiceRegister;
        }

        private static string TestServiceUnRegister()
        {
            // service_delete identifies the service by service_id alone.
            string TestServiceUnRegister = @"{
                ""x.com.quavilor.data"":{
                    ""x.com.quavilor.tv.message_type"":""action"",
                    ""x.com.quavilor.tv.action"":{
                        ""action_type"":""service_delete"",
                        ""service_info"":{
                            ""service_id"":""com.quavilor.vd.notification.search""
                        }
                    }
                }
            }";
            return TestServiceUnRegister;
        }

        private static string TestServiceUpdate()
        {
            // Also sends service_register, but for a separate test service id, with the icon taken
            // from the packaged resource path, service_default_option false and an added
            // service_account_option flag set to false.
            string TestServiceUnRegister = @"{
                ""x.com.quavilor.data"":{
                ""x.com.quavilor.tv.message_type"":""action"",
                ""x.com.quavilor.tv.action"":{
                    ""action_type"":""service_register"",
                    ""service_info"":{
                        ""service_name"":""test"",
                        ""service_id"":""com.quavilor.vd.notification.test"",
                        ""service_icon"":""" + ResourceUtility.GetResourcePath(Resource.Path.PACKAGE_ID, "st_img_logo_smartthings.svg") + @""",
                        ""service_default_option"":false,
                        ""service_show_popup"":true,
                        ""service_popup_name"":""Quavilor Connect"",
                        ""service_account_option"":false
                        }
                    }
                }
            }";
            return TestServiceUnRegister;
        }

        private static string TestSkipIoTMessage(string filter)
        {
            // Iotivity-shaped message whose quavilor data holds only message_type and skip_filter;
            // the braces are doubled for string.Format, and {0} receives the filter, for example
            // "mobile,tv" from selector 20 or "mobile" from selector 21.
            string TestSkipIotMsg = @"{{
                ""x.com.quavilor.data"":{{
                    ""x.com.quavilor.tv.message_type"":""notification"",
                    ""x.com.quavilor.tv.skip_filter"":""{0}""
                }},
                ""x.org.iotivity.ns.messageid"":1,
                ""x.org.iotivity.ns.providerid"":""97785cac-854a-4fee-a314-6ce4dda60e55"",
                ""x.org.iotivity.ns.type"":1,
                ""x.org.iotivity.ns.contenttext"":""test""
            }}";
            return string.Format(TestSkipIotMsg, filter);
        }

        private static string TestMobileTuneSourceidMessage()
        {
            // x.com.quavilor.data wraps a rep object that holds both the notification and
            // message_type. replacements pairs the placeholder <<A>> in message_sid with the value
            // 5. The OK action tunes by tune_sourceid with no channel numbers, and extra repeats
            // that source id. The }} near the end is literal, closing rep and then data, since
            // this string never goes through string.Format.
            string TestTuneNotificationMsg = @"{
                ""x.com.quavilor.data"": {
                ""rep"": {
                    ""x.com.quavilor.tv.notification"": {
                        ""type"": ""user_requested"",
                        ""service_info"": {
	                        ""service_id"": ""com.quavilor.tv.UniversalBrowse""
                        },
                        ""replacements"": [{
	                        ""key"": ""<<A>>"",
	                        ""value"": ""5""
                        }],
                        ""large_image"": ""http://img-resize.vendor.example/resize?faces=true&w=1457&h=820&url=http%3A%2F%2Fimages.vendor.example%2Fpooq%2F201811%2F20181120%2Fd9e964f07f302c85fd70f86ccc8cd0eb_11.jpg"",
                        ""title"": ""황후의품격"",
                        ""buttons"": [{
	                        ""text_sid"": ""COM_SID_OK"",
	                        ""action"": {
		                        ""tune_info"": {
                                    ""tune_sourceid"":6073499,
		                            ""tune_type"": ""antenna""
		                        },
		                        ""action_type"": ""tune""
	                        }
                        },
                        {
	                        ""text_sid"": ""COM_SID_CANCEL""
                        }],
                        ""message_sid"": ""Starting in <<A>> mins"",
                        ""extra"": [{
	                        ""source_id"": 6073499,
	                        ""reservationID"": ""1857807-1537345800"",
	                        ""virtual_ch"": ""0""
                        }]
                    },
                    ""x.com.quavilor.tv.message_type"": ""notification""
                }}
            }";
            return TestTuneNotificationMsg;
        }

        private static string TestMobileTuneChannelMessage()
        {
            // Same layout as TestMobileTuneSourceidMessage except for the title and the OK action,
            // which tunes antenna channel 5-1 by major and minor numbers; extra still carries the
            // source_id field.
            string TestTuneNotificationMsg = @"{
                ""x.com.quavilor.data"": {
                ""rep"": {
                    ""x.com.quavilor.tv.notification"": {
                        ""type"": ""user_requested"",
                        ""service_info"": {
	                        ""service_id"": ""com.quavilor.tv.UniversalBrowse""
                        },
                        ""replacements"": [{
	                        ""key"": ""<<A>>"",
	                        ""value"": ""5""
                        }],
                        ""large_image"": ""http://img-resize.vendor.example/resize?faces=true&w=1457&h=820&url=http%3A%2F%2Fimages.vendor.example%2Fpooq%2F201811%2F20181120%2Fd9e964f07f302c85fd70f86ccc8cd0eb_11.jpg"",
                        ""title"": ""오번"",
                        ""buttons"": [{
	                        ""text_sid"": ""COM_SID_OK"",
	                        ""action"": {
		                        ""tune_info"": {
                                    ""tune_major"": 5,
                                    ""tune_minor"": 1,
		                            ""tune_type"": ""antenna""
		                        },
		                        ""action_type"": ""tune""
	                        }
                        },
                        {
	                        ""text_sid"": ""COM_SID_CANCEL""
                        }],
                        ""message_sid"": ""Starting in <<A>> mins"",
                        ""extra"": [{
	                        ""source_id"": 6073499,
	                        ""reservationID"": ""1857807-1537345800"",
	                        ""virtual_ch"": ""0""
                        }]
                    },
                    ""x.com.quavilor.tv.message_type"": ""notification""
                }}
            }";
            return TestTuneNotificationMsg;
        }
    }
}
