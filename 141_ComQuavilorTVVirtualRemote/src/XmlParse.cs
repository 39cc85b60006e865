/*
 * Reads the layouts.xml resource into in-memory layout data for the on-screen remote keypads:
 * background, settings, channel and voice-guide blocks, plus the button elements of the current
 * keypad's Layout node. One shared instance is used through Instance. OnInit loads the file into
 * the static XmlDocument, and OnStart must follow it: it clears earlier results, then reads the
 * sections in a fixed order and stops at the first one that fails. Each element child of the
 * chosen Layout becomes a CXmlElment in getAttrs, which merges attributes from that child with
 * attributes from a separate element whose tag equals the button name, then appends it to NodeList
 * and, unless it is a line separator, to ElmentDictionary. Counters, first/last button names, the
 * highlight name and the TTS text are then exposed through read-only properties.
 */
using System.IO;
using System.Xml;
using System.Globalization;
using System.Diagnostics;

using Tizen.NUI;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// Holds parsed state in instance fields and the loaded document in a static field, so every
    /// parse result depends on the last successful OnInit and on calling OnStart again after the
    /// current keypad changes.
    /// </summary>
    internal class XmlParse
    {
        /// <summary>
        /// Parsed data for one button or separator of the current layout. getAttrs creates one per
        /// accepted Layout child. Fields not named by any attribute keep the zero or null values
        /// below, except the ones setDefaultBtnElm and getBtnInfo preset.
        /// </summary>
        public class CXmlElment
        {
            public string Name = null;
            public string Type = null;

            public int Width = 0;
            public int Height = 0;

            /// <summary>
            /// Read from the PotriateWidth and PotriateHeight attributes in getAttrsCommonXYSize;
            /// setDefaultBtnElm presets both to 6 before any attribute is read.
            /// </summary>
            public int PotriateWidth = 0;
            public int PotriateHeight = 0;

            public int ImageWidth = 0;
            public int ImageHeight = 0;

            public int LeftWidth = 0;
            public int RightWidth = 0;

            /// <summary>
            /// Set from the x and y attributes. On devices where CheckApi.IsTizenLite is false, x1
            /// and y1 override them when present.
            /// </summary>
            public int UnitPosX = 0;
            public int UnitPosY = 0;

            /// <summary>
            /// For rectangle buttons these come from the image and image1 attributes of the
            /// button's own element, replaced by en_image and en_image1 in enlarge mode. For
            /// circle_layout_btn types, Image comes from the image attribute.
            /// </summary>
            public string Image = null;
            public string ImageFocus = null;

            /// <summary>
            /// For action buttons getBtnActionImages fills these from image2 and image3, or from
            /// en_image2 and en_image3 in enlarge mode. For circle_layout_btn types, Image1 comes
            /// from the image1 attribute.
            /// </summary>
            public string Image1 = null;
            public string ImageFocus1 = null;

            public string PlaneType = null;
            public string PlanePreset = null;
            public string IconPreset = null;
            /// <summary>
            /// getBtnInfo resets this to 1.3 for each matching element, then parses focus_scale
            /// with the en-US culture so a dot is always the decimal separator.
            /// </summary>
            public float FocusScale = 0.0f;

            /// <summary>
            /// Filled only by getCircleBtnInfo, from hightlight_img and hightlight_img1 on the
            /// button's own element.
            /// </summary>
            public string HightlightImage = null;
            public string HightlightImage1 = null;

            /// <summary>
            /// Holds localized text, not the raw attribute. The attribute value is used as a
            /// resource key and looked up with the text resources' current culture.
            /// </summary>
            public string Title = null;
            public string Scale = null;
            public string Tips = null;
            public string Text = null;
            public string Text1 = null;
            public string Align = null;
            /// <summary>
            /// Set only from a color attribute equal to "black" or "white"; any other value leaves
            /// it null.
            /// </summary>
            public Color TextColor = null;

            public int TextWidth = 0;
            public int TextHeight = 0;
            public int TextSize = 0;

            /// <summary>
            /// Defaults to "send_exit" whenever the button's own element is processed; an attr
            /// attribute on the Layout child overrides it later in getAttrsOtherCommon.
            /// </summary>
            public string Attr = null;
            public string Equal = null;

            public string Tts = null;
        }

        /// <summary>
        /// Values from the Bg element. Every field is required by getBackGround, except the
        /// inputbox image and its size.
        /// </summary>
        public class BackGround
        {
            public string Image = null;
            public string Image1 = null;
            public string Image2 = null;
            public string ImageInput = null;

            public int InputWidth = 0;
            public int InputHeight = 0;

            public int MainWidth = 0;
            public int MainHeight = 0;
            public int MainBottomPosY = 0;
            public int MainTopPosY = 0;

            public int SubWidth = 0;
            public int SubDoneHeight = 0;
            public int SubNumberHeight = 0;

            public int AniDur = 0;

            public int mvAniDur = 0;
            public int mvAniPix = 0;
            public int mvAniPix1 = 0;

            public int landMvAniPix = 0;
            public int landMvAniPix1 = 0;

            public int mvAniStep = 0;

            public float RotScale = 0;

            public int toggle_height = 0;
        }
        /// <summary>
        /// Values from the SettingLayout element. Each attribute is optional, so an absent one
        /// leaves the field at 0.
        /// </summary>
        public class SettingLayout
        {
            public int SettingHeight = 0;
            public int SwitchHeight = 0;
            public int BaseWidth = 0;
            public int UpHeight = 0;
            public int DownHeight = 0;
            public int ItemWidth = 0;
            public int ItemHeight = 0;
            public int ItemGap = 0;
            public int UpArrowWidth = 0;
            public int ItemTileBasicWidth = 0;
            public int ItemIconWidth = 0;
            public int MaxItemCount = 0;
        }
        /// <summary>
        /// Values from the ChannelLayout element. DisplayDone and DisplayToggle keep the raw
        /// attribute strings, unlike the boolean DisplayDone property of the parser.
        /// </summary>
        public class ChannelLayout
        {
            public int MainBoardHeight = 0;
            public int NumbaerHeight = 0;
            public int ListHeight = 0;
            public int InputBaseHeight = 0;
            public int ItemTileBasicWidth = 0;
            public int ArrowHeight = 0;
            /// <summary>
            /// Raw string of the displayDone attribute. It does not feed the parser's boolean
            /// DisplayDone, which comes from the Layout element.
            /// </summary>
            public string DisplayDone = null;
            public string DisplayToggle = null;
        }
        /// <summary>
        /// One instance is built for SingleGuide and another for MutiGuide. color and color1 are
        /// set only for "white" (White) or "blue" (Cyan); any other value leaves them null.
        /// </summary>
        public class Guide
        {
            public string image = null;
            public int height = 0;
            public string text = null;
            public Color color = null;
            public string font = null;
            public int size = 0;
            public int size1 = 0;
            public string text1 = null;
            public Color color1 = null;
            public int textHeight = 0;
            public int text1Height = 0;
            public int textWidth = 0;
        }

        /// <summary>
        /// Filled only when the selected Layout has type="circle". The direction and centre fields
        /// keep the raw attribute strings, and Width and Height default to 40.
        /// </summary>
        public class CircLayoutMv
        {
            public string Name = null;
            public string Bg = null;
            public string Center = null;
            public string Left = null;
            public string Right = null;
            public string Up = null;
            public string Down = null;

            public int Width = 0;
            public int Height = 0;

            public string Bg1 = null;
            public string Bg2 = null;

            public int ColorPosX = 0;
            public int ColorPosY = 0;

            public int ColorWidth = 0;
            public int ColorHeight = 0;
        }

        /// <summary>
        /// Directory of the layout XML, under the app's local resource path; OnInit appends the
        /// file name.
        /// </summary>
        private static readonly string xmlPath = ResourceDef.LocalResPath + "xml/";
        private static readonly string xmlNormalName = "layouts.xml";
        /// <summary>
        /// en-US culture passed to every Convert call, so numbers in the XML parse the same way
        /// whatever the device locale is.
        /// </summary>
        private CultureInfo cultures = null;
        /// <summary>
        /// Static document shared by all parsing methods. checkXml replaces it on each load, so the
        /// get* methods always read the most recently loaded file.
        /// </summary>
        private static XmlDocument doc = null;
        private static XmlParse instance = null;
        /// <summary>
        /// Lazily creates the single parser on first read. Assigning null makes the next read build
        /// a new instance with fresh empty collections.
        /// </summary>
        public static XmlParse Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new XmlParse();
                }
                return instance;
            }
            set => instance = value;
        }

        public string LocalImgPath
        {
            get { return imageURL; }
        }
        /// <summary>
        /// Whether the Done button should be shown for the current rectangle layout, decided in
        /// getLayoutAttr.
        /// </summary>
        public bool DisplayDone
        {
            get { return displayDone; }
        }
        public BackGround BG
        {
            get { return xmlBackGround; }
        }
        public SettingLayout SetLayout
        {
            get { return settingLayout; }
        }
        public ChannelLayout ChLayout
        {
            get { return channelLayout; }
        }
        public Guide VoiceGuide
        {
            get { return xmlGuide; }
        }
        public Guide VoiceMutiGuide
        {
            get { return xmlMutiGuide; }
        }
        public CircLayoutMv CircLayoutMV
        {
            get { return cLayout; }
        }
        /// <summary>
        /// Every accepted element in document order, including line separators; getFirstLastBtn may
        /// drop one trailing separator.
        /// </summary>
        public System.Collections.ArrayList NodeList
        {
            get { return nodeArrList; }
        }
        /// <summary>
        /// Count of elements whose type is one of the seven button types listed in
        /// getAttrsAddDicAndNum; separators and other types are not counted.
        /// </summary>
        public int TotalBtnNum
        {
            get { return totalButtonNumber; }
        }

        public string FirstBtn
        {
            get { return firstBtn; }
        }
        public string LastBtn
        {
            get { return lastBtn; }
        }
        public string Tts
        {
            get { return tts; }
        }

        /// <summary>
        /// Name of the button to highlight first: the Layout's highlight attribute, or firstBtn
        /// when that button was rejected as a disused key.
        /// </summary>
        public string HighLight
        {
            get { return highLight; }
        }

        /// <summary>
        /// Number of accepted line separators, minus one if getFirstLastBtn removes a trailing
        /// separator.
        /// </summary>
        public int LineNumber
        {
            get { return lineNumber; }
        }
        /// <summary>
        /// Number of elements whose tips attribute is exactly "true".
        /// </summary>
        public int TipCnt
        {
            get { return tipsCnt; }
        }

        /// <summary>
        /// Elements keyed by button name, excluding line separators; it shares the same CXmlElment
        /// objects as NodeList.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, CXmlElment> ElmentDictionary
        {
            get { return xmlBtnNameElmentDictionary; }
        }

        private CircLayoutMv cLayout = null;
        private string imageURL = null;
        /// <summary>
        /// Defaults to true; getLayoutAttr recomputes it for each rectangle layout it matches.
        /// </summary>
        private bool displayDone = true;
        private int totalButtonNumber = 0;
        private int lineNumber = 0;

        /// <summary>
        /// Scratch reference for the element being built. getAttrs assigns a new object for each
        /// node, so elements already stored in the collections are never overwritten through it.
        /// </summary>
        private CXmlElment xmlElment = null;
        private BackGround xmlBackGround = null;
        private SettingLayout settingLayout = null;
        private ChannelLayout channelLayout = null;

        private Guide xmlGuide = null;
        private Guide xmlMutiGuide = null;
        private System.Collections.ArrayList nodeArrList = null;
        private System.Collections.Generic.Dictionary<string, CXmlElment> xmlBtnNameElmentDictionary = null;
        private string firstBtn = null;
        private string lastBtn = null;
        private string highLight = null;
        private string tts = null;
        /// <summary>
        /// Starts as "rectangle" and is set from the matching Layout's type attribute. It decides
        /// whether the circle or the rectangle parsing path is taken.
        /// </summary>
        private string layoutType = "rectangle";
        private int tipsCnt = 0;
        /// <summary>
        /// Set when the Layout's highlight button is dropped as a disused key, so checkHighLight
        /// falls back to firstBtn.
        /// </summary>
        private bool isCheckHighlight = false;

        /// <summary>
        /// On a new instance both collections are still null, so the clear branches are skipped and
        /// fresh empty collections are created. Numbers are parsed with the fixed en-US culture.
        /// </summary>
        private XmlParse()
        {
            if (xmlBtnNameElmentDictionary != null)
            {
                xmlBtnNameElmentDictionary.Clear();
                xmlBtnNameElmentDictionary = null;
                System.GC.Collect();
            }
            xmlBtnNameElmentDictionary = new System.Collections.Generic.Dictionary<string, CXmlElment>();

            if (nodeArrList != null)
            {
                nodeArrList.Clear();
                nodeArrList = null;
                System.GC.Collect();
            }
            nodeArrList = new System.Collections.ArrayList();

            cultures = new System.Globalization.CultureInfo("en-US");
        }

        /// <summary>
        /// Resets both counters and sets both collections to null, so NodeList and ElmentDictionary
        /// return null after this call. tipsCnt and the other parsed fields are left as they are.
        /// </summary>
        public void OnEnd()
        {
            CommLogger.Error("-----<< OnEnd " + Instance + " >>-----");

            totalButtonNumber = 0;
            lineNumber = 0;
            if (nodeArrList != null)
            {
                nodeArrList.Clear();
                nodeArrList = null;
                System.GC.Collect();
            }
            if (xmlBtnNameElmentDictionary != null)
            {
                xmlBtnNameElmentDictionary.Clear();
                xmlBtnNameElmentDictionary = null;
                System.GC.Collect();
            }
            System.GC.Collect();
            System.GC.SuppressFinalize(this);
        }

        ~XmlParse()
        {
        }

        /// <summary>
        /// Empties the collections in place rather than replacing them. Callers holding a NodeList
        /// or ElmentDictionary reference see the same objects refilled by the next parse. tipsCnt
        /// is reset by OnStart instead.
        /// </summary>
        private void Destory()
        {
            totalButtonNumber = 0;
            lineNumber = 0;
            if (nodeArrList != null)
            {
                nodeArrList.Clear();
            }
            if (xmlBtnNameElmentDictionary != null)
            {
                xmlBtnNameElmentDictionary.Clear();
            }

            System.GC.Collect();
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Logs the path and returns false when no file exists there.
        /// </summary>
        private static bool checkFileExist(string path)
        {
            if (!File.Exists(path))
            {
                
                CommLogger.Error("File not Exist, Please check " + path);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only reports whether the attribute is present; printFlg controls logging alone. Each
        /// caller decides whether a missing attribute is fatal (returning false) or optional
        /// (keeping a default).
        /// </summary>
        private bool checkAttrExist(XmlNode node, string attr, bool printFlg = false)
        {
            if (node.Attributes[attr] == null)
            {
                if (printFlg)
                {
                    CommLogger.Error("Attributes " + attr + " is not Exist.");
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty list means no element with that tag exists in the document; only the printFlag
        /// callers log it.
        /// </summary>
        private bool checkXmlNodeListExist(XmlNodeList list, bool printFlag = false)
        {
            if (list.Count == 0)
            {
                if (printFlag)
                {
                    CommLogger.Error("List is not Exist.");
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Assigns a new document before loading, so on any load exception doc is left as an empty
        /// document and false is returned. The exception itself is not logged.
        /// </summary>
        private static bool checkXml(string Path)
        {
            try
            {
                doc = new XmlDocument();
                doc.Load(Path);
                return true;
            }
            catch
            {
                CommLogger.Error("Xml file read error, Please check " + Path);
                return false;
            }
        }

        /// <summary>
        /// Checks existence first, so a missing file and a malformed file produce different log
        /// lines.
        /// </summary>
        private static bool loadXml(string path)
        {
            CommLogger.Error("loadXml");
            if (!checkFileExist(path)) return false;
            if (!checkXml(path)) return false;
            return true;
        }

        /// <summary>
        /// Always succeeds; the image directory is fixed under the local resource path.
        /// </summary>
        private bool getImageUrl()
        {
            imageURL = ResourceDef.LocalResPath + "images/CONTROL_UI/";

            return true;
        }

        /// <summary>
        /// Reads tooltip data from the Layout child. Only the exact string "true" counts the tip
        /// and reads text, text1 and align. Because it runs after getBtnInfo, text found here
        /// replaces text from the button's own element, and Align falls back to "center".
        /// </summary>
        private bool getTips(ref CXmlElment xmlElment, XmlNode node)
        {
            if (checkAttrExist(node, "tips"))
            {
                xmlElment.Tips = node.Attributes["tips"].Value;
                if (xmlElment.Tips == "true")
                {
                    tipsCnt = tipsCnt + 1;
                    if (checkAttrExist(node, "text"))
                    {
                        xmlElment.Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["text"].Value,
                                         VirtualRemoteTextResources.Resources.Culture);
                    }
                    if (checkAttrExist(node, "text1"))
                    {
                        xmlElment.Text1 = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["text1"].Value,
                                         VirtualRemoteTextResources.Resources.Culture);
                    }
                    xmlElment.Align = "center";
                    if (checkAttrExist(node, "align"))
                    {
                        xmlElment.Align = node.Attributes["align"].Value;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Resets the left and right widths to 0 before reading them, then counts the element as a
        /// separator when its type is the line type. Runs only for rectangle layouts.
        /// </summary>
        private bool getAttrsBlank(ref CXmlElment xmlElment, XmlNode node)
        {
            // leftWidth right
            xmlElment.LeftWidth = 0;
            if (checkAttrExist(node, "leftWidth"))
            {
                xmlElment.LeftWidth = System.Convert.ToInt32(node.Attributes["leftWidth"].Value, cultures);
            }

            xmlElment.RightWidth = 0;
            if (checkAttrExist(node, "rightWidth"))
            {
                xmlElment.RightWidth = System.Convert.ToInt32(node.Attributes["rightWidth"].Value, cultures);
            }

            if (xmlElment.Type == ResourceDef.BtnTypeLine)
            {
                lineNumber = lineNumber + 1;
            }
            return true;
        }

        /// <summary>
        /// For image-title, Done and channel image-title types, a title on the Layout child
        /// replaces any title already taken from the button's own element.
        /// </summary>
        private bool getAttrsImageTitleBtn(ref CXmlElment xmlElment, XmlNode node)
        {
            // title
            if (xmlElment.Type == ResourceDef.BtnTypeImgTitle
                || xmlElment.Type == ResourceDef.BtnTypeDone
                || xmlElment.Type == ResourceDef.BtnTypeImgCHTitle
                )
            {

                if (checkAttrExist(node, "title"))
                {
                    xmlElment.Title = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["title"].Value,
                                      VirtualRemoteTextResources.Resources.Culture);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads position and size from the given node. On non-Lite devices x1/y1 win over x/y:
        /// with x="3" x1="5", Lite gives 3 and others give 5. Line separators get width 6 unless a
        /// width attribute is present. For circle layouts this runs twice, first on the button's
        /// element and then on the Layout child, so the child's values win.
        /// </summary>
        private void getAttrsCommonXYSize(ref CXmlElment xmlElment, XmlNode node)
        {
            // x, y
            if (checkAttrExist(node, "x"))
            {
                xmlElment.UnitPosX = System.Convert.ToInt32(node.Attributes["x"].Value, cultures);
            }
            if (checkAttrExist(node, "y"))
            {
                xmlElment.UnitPosY = System.Convert.ToInt32(node.Attributes["y"].Value, cultures);
            }

            if (!CheckApi.IsTizenLite())
            {
                if (checkAttrExist(node, "x1"))
                {
                    xmlElment.UnitPosX = System.Convert.ToInt32(node.Attributes["x1"].Value, cultures);
                }
                if (checkAttrExist(node, "y1"))
                {
                    xmlElment.UnitPosY = System.Convert.ToInt32(node.Attributes["y1"].Value, cultures);
                }
            }
            // width, height
            if (xmlElment.Type == ResourceDef.BtnTypeLine)
                xmlElment.Width = 6;
            if (checkAttrExist(node, "width"))
            {
                xmlElment.Width = System.Convert.ToInt32(node.Attributes["width"].Value, cultures);
            }
            if (checkAttrExist(node, "height"))
            {
                xmlElment.Height = System.Convert.ToInt32(node.Attributes["height"].Value, cultures);
            }
            // PotriateWidth, PotriateHeight
            if (checkAttrExist(node, "PotriateWidth"))
            {
                xmlElment.PotriateWidth = System.Convert.ToInt32(node.Attributes["PotriateWidth"].Value, cultures);
            }
            if (checkAttrExist(node, "PotriateHeight"))
            {
                xmlElment.PotriateHeight = System.Convert.ToInt32(node.Attributes["PotriateHeight"].Value, cultures);
            }
        }

        /// <summary>
        /// Applies only to the literal type "circle_layout_btn"; other types are left untouched.
        /// Always returns true.
        /// </summary>
        private bool getAttrCircleLayoutCommon(ref CXmlElment xmlElment, XmlNode node)
        {
            // image image1
            if (xmlElment.Type == "circle_layout_btn")
            {
                if (checkAttrExist(node, "image"))
                {
                    xmlElment.Image = node.Attributes["image"].Value;
                }
                if (checkAttrExist(node, "image1"))
                {
                    xmlElment.Image1 = node.Attributes["image1"].Value;
                }
                if (checkAttrExist(node, "text"))
                {
                    xmlElment.Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["text"].Value,
                                      VirtualRemoteTextResources.Resources.Culture);
                }
                if (checkAttrExist(node, "color"))
                {
                    if (node.Attributes["color"].Value == "black")
                        xmlElment.TextColor = Color.Black;
                    else if (node.Attributes["color"].Value == "white")
                        xmlElment.TextColor = Color.White;
                }
            }

            return true;
        }

        /// <summary>
        /// Presets sizes, scale "1.0" and the portrait sizes before any attribute is read, so every
        /// later attribute overrides these values. Type falls back to "image_change_btn" only if
        /// getTypes left it null.
        /// </summary>
        private void setDefaultBtnElm(ref CXmlElment xmlElment)
        {
            xmlElment.ImageWidth = 7;
            xmlElment.ImageHeight = 7;
            xmlElment.Scale = "1.0";
            xmlElment.Width = 7;
            xmlElment.Height = 7;
            if (xmlElment.Type == null)
            {
                xmlElment.Type = "image_change_btn";
            }

            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                xmlElment.ImageWidth = 7;
                xmlElment.ImageHeight = 7;
                xmlElment.Width = 7;
                xmlElment.Height = 7;
                xmlElment.Scale = "1.0";
            }
            xmlElment.PotriateWidth = 6;
            xmlElment.PotriateHeight = 6;
            CommLogger.Error("Type is: " + xmlElment.Name + " " + xmlElment.Type);
        }

        /// <summary>
        /// Reads optional sizes, attr, equal and scale from the Layout child. It runs last in
        /// getAttrs, so these values override those taken from the button's own element.
        /// </summary>
        private void getAttrsOtherCommon(ref CXmlElment xmlElment, XmlNode node)
        {
            if (!getAttrCircleLayoutCommon(ref xmlElment, node)) return;

            // image_width
            if (checkAttrExist(node, "image_width"))
            {
                xmlElment.ImageWidth = System.Convert.ToInt32(node.Attributes["image_width"].Value, cultures);
            }

            // image_height
            if (checkAttrExist(node, "image_height"))
            {
                xmlElment.ImageHeight = System.Convert.ToInt32(node.Attributes["image_height"].Value, cultures);
            }

            // text_height
            if (checkAttrExist(node, "text_height"))
            {
                xmlElment.TextHeight = System.Convert.ToInt32(node.Attributes["text_height"].Value, cultures);
            }

            // text_width
            if (checkAttrExist(node, "text_width"))
            {
                xmlElment.TextWidth = System.Convert.ToInt32(node.Attributes["text_width"].Value, cultures);
            }

            // text_size
            if (checkAttrExist(node, "text_size"))
            {
                xmlElment.TextSize = System.Convert.ToInt32(node.Attributes["text_size"].Value, cultures);
            }

            // attr
            if (checkAttrExist(node, "attr"))
            {
                xmlElment.Attr = node.Attributes["attr"].Value;
            }

            // equal
            if (checkAttrExist(node, "equal"))
            {
                xmlElment.Equal = node.Attributes["equal"].Value;
            }

            if (checkAttrExist(node, "scale"))
            {
                xmlElment.Scale = node.Attributes["scale"].Value;
            }
        }

        /// <summary>
        /// For non-circle layouts the type starts as the image-change type, becomes the line type
        /// for the line name, and an explicit type attribute wins over both. For circle layouts
        /// every element gets the circle-layout type. getBtnInfo may still replace the type from
        /// the button's own element.
        /// </summary>
        private void getTypes(ref CXmlElment xmlElment, XmlNode node, string layoutType)
        {
            if (layoutType != "circle")
            {
                xmlElment.Type = ResourceDef.BtnTypeImgChg;
                if (xmlElment.Name == ResourceDef.BtnLine)
                    xmlElment.Type = ResourceDef.BtnTypeLine;

                if (checkAttrExist(node, "type"))
                {
                    xmlElment.Type = node.Attributes["type"].Value;
                }
            }
            else
            {
                xmlElment.Type = ResourceDef.BtnTypeCircleLayout;
            }
        }

        /// <summary>
        /// Appends to NodeList first, then adds non-separators to the dictionary. A second
        /// non-separator with the same name makes Dictionary.Add throw ArgumentException, which is
        /// not caught here, after the element has already been appended to NodeList.
        /// </summary>
        private void getAttrsAddDicAndNum(ref CXmlElment xmlElment, XmlNode node)
        {
            nodeArrList.Add(xmlElment);

            if (xmlElment.Type != ResourceDef.BtnTypeLine)
                xmlBtnNameElmentDictionary.Add(xmlElment.Name, xmlElment);

            if (xmlElment.Type == ResourceDef.BtnTypeTitle
                || xmlElment.Type == ResourceDef.BtnTypeImg
                || xmlElment.Type == ResourceDef.BtnTypeImgChg
                || xmlElment.Type == ResourceDef.BtnTypeImgAction
                || xmlElment.Type == ResourceDef.BtnTypeImgTitle
                || xmlElment.Type == ResourceDef.BtnTypeDone
                || xmlElment.Type == ResourceDef.BtnTypeImgCHTitle
                )
            {
                totalButtonNumber = totalButtonNumber + 1;
            }
        }

        /// <summary>
        /// Returns true for a separator that would start the list or follow another separator.
        /// Example: children line, a, line, line, b yield a, line, b.
        /// </summary>
        private bool checkDuplicateLines(string name)
        {
            if (name == ResourceDef.BtnLine)
            {
                int no = NodeList.Count;
                if (no == 0) return true;

                CXmlElment elmnet = (CXmlElment)NodeList[no - 1];
                CommLogger.Error(NodeList.Count + " " + elmnet.Name);
                if (elmnet.Name == ResourceDef.BtnLine)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Circle layouts only. Searches the whole document for elements whose tag equals the
        /// button name and applies each match in turn, so a later match overwrites an earlier one.
        /// Attr is reset to "send_exit" for each match.
        /// </summary>
        private void getCircleBtnInfo(ref CXmlElment xmlElment)
        {
            if (layoutType == "circle")
            {
                XmlNodeList list = doc.GetElementsByTagName(xmlElment.Name);
				if (!checkXmlNodeListExist(list, true)) return;
				foreach (XmlNode  btnNode in list)
				{
					xmlElment.Attr = "send_exit";
					if (checkAttrExist(btnNode, "attr"))
					{
						xmlElment.Attr = btnNode.Attributes["attr"].Value;
					}
					if (checkAttrExist(btnNode, "equal"))
					{
						xmlElment.Equal = btnNode.Attributes["equal"].Value;
					}
					if (checkAttrExist(btnNode, "title"))
					{
						xmlElment.Title = VirtualRemoteTextResources.Resources.ResourceManager.GetString(btnNode.Attributes["title"].Value,
		                                  VirtualRemoteTextResources.Resources.Culture);
					}

					if (checkAttrExist(btnNode, "tts"))
					{
						xmlElment.Tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString(btnNode.Attributes["tts"].Value,
		                                  VirtualRemoteTextResources.Resources.Culture);
					}

					//text_width
					if (checkAttrExist(btnNode, "text_width"))
					{
						xmlElment.TextWidth = System.Convert.ToInt32(btnNode.Attributes["text_width"].Value, cultures);
					}

					//text_height
					if (checkAttrExist(btnNode, "text_height"))
					{
						xmlElment.TextHeight = System.Convert.ToInt32(btnNode.Attributes["text_height"].Value, cultures);
					}

					//image_width
					if (checkAttrExist(btnNode, "image_width"))
					{
						xmlElment.ImageWidth = System.Convert.ToInt32(btnNode.Attributes["image_width"].Value, cultures);
					}

					CommLogger.Error("---------------------" + btnNode.Name + "----------------");
					if (checkAttrExist(btnNode, "hightlight_img"))
					{
						CommLogger.Error("---------------------" + btnNode.Name + "----------------");
						xmlElment.HightlightImage = btnNode.Attributes["hightlight_img"].Value;
					}
					if (checkAttrExist(btnNode, "hightlight_img1"))
					{
						xmlElment.HightlightImage1 = btnNode.Attributes["hightlight_img1"].Value;
					}

					//image_height
					if (checkAttrExist(btnNode, "image_height"))
					{
						xmlElment.ImageHeight = System.Convert.ToInt32(btnNode.Attributes["image_height"].Value, cultures);
					}

					// x, y, width, height
					getAttrsCommonXYSize(ref xmlElment, btnNode);

					getAttrCircleLayoutCommon(ref xmlElment, btnNode);
				}
			}
        }

        /// <summary>
        /// Builds one element from a Layout child and returns false when it is skipped: missing
        /// name, repeated separator, disused key, or missing required data in the button's own
        /// element. Skipped nodes are never added to the collections, because adding happens only
        /// at the final step.
        /// </summary>
        private bool getAttrs(XmlNode node, string layoutType)
        {
            if (!checkAttrExist(node, "name", true)) return false;

            // Do not add duplicate lines
            if (checkDuplicateLines(node.Attributes["name"].Value))
            {
                CommLogger.Error("Duplicate Lines, Check Xml Just to make sure Not duplicate is OK!");
                return false;
            }
            else if (node.Attributes["name"].Value != ResourceDef.BtnLine && KeyPadCheck.CheckDisusedKeys(node.Attributes["name"].Value))
            {
                CommLogger.Error("Disused Key: " + node.Attributes["name"].Value);
                if (highLight == node.Attributes["name"].Value)
                {
                    isCheckHighlight = true;
                }
                return false;
            }

            xmlElment = new CXmlElment();
            xmlElment.Name = node.Attributes["name"].Value;
            getTypes(ref xmlElment, node, layoutType);

            CommLogger.Error(xmlElment.Name + " : " + xmlElment.Type);
            // Defaults are applied after the type is known and before attribute parsing, so each
            // attribute overrides them.
            setDefaultBtnElm(ref xmlElment);

            // Rectangle elements merge data from the button's own element first, then blank
            // widths, tips and titles from the Layout child. Circle elements skip this block and
            // are filled by getCircleBtnInfo.
            if (layoutType != "circle")
            {
                // type
                if (!getBtnInfo(ref xmlElment)) return false;
                if (!getAttrsBlank(ref xmlElment, node)) return false;
                if (!getTips(ref xmlElment, node)) return false;
                if (!getAttrsImageTitleBtn(ref xmlElment, node)) return false;
            }

            // if xyz from layouts.xml
            getCircleBtnInfo(ref xmlElment);
            // x, y, width, height
            getAttrsCommonXYSize(ref xmlElment, node);
            // image_width...
            getAttrsOtherCommon(ref xmlElment, node);

            getAttrsAddDicAndNum(ref xmlElment, node);
            return true;
        }
        /// <summary>
        /// Rectangle layouts only. Overrides first/last from the Layout attributes with the first
        /// and last entries of NodeList, skipping a Done button at either end. A trailing separator
        /// is removed from NodeList and lineNumber is decremented. Example: done, a, b, line gives
        /// first a, last b, and the list done, a, b.
        /// </summary>
        private void getFirstLastBtn()
        {
            if (layoutType == "rectangle")
            {
                int no = NodeList.Count;
                CXmlElment FirstElmnet = (CXmlElment)NodeList[0];
                if (FirstElmnet.Name == ResourceDef.BtnDone)
                {
                    FirstElmnet = (CXmlElment)NodeList[1];
                }

                CXmlElment LastElmnet = (CXmlElment)NodeList[no - 1];
                if (LastElmnet.Name == ResourceDef.BtnDone)
                {
                    LastElmnet = (CXmlElment)NodeList[no - 2];
                }
                else if (LastElmnet.Name == ResourceDef.BtnLine)
                {
                    LastElmnet = (CXmlElment)NodeList[no - 2];
                    NodeList.RemoveAt(no - 1);
                    lineNumber = lineNumber - 1;
                }

                firstBtn = FirstElmnet.Name;
                lastBtn = LastElmnet.Name;
                CommLogger.Debug("Get First and Last Btn: " + firstBtn + ", " + lastBtn);
            }
        }
        /// <summary>
        /// Picks the default spoken layout text from the current view type; the color view depends
        /// on whether the previous view was the number pad. Other view types leave tts unchanged,
        /// and a tts attribute on the Layout replaces this value later.
        /// </summary>
        private void setLayoutDefaultTTs()
        {
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_COLOR)
            {
                CommLogger.Error(string.Format("Prev view type: {0}", KeyPadCheck.prevViewType));
                if (KeyPadCheck.prevViewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
                {
                    tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_VIRTUALKEY_COLORPAD_RED_YELLOW_GREEN_BLUE_MSG",
                                      VirtualRemoteTextResources.Resources.Culture);
                }
                else
                {
                    tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ONSCREEN_REMOTE_COLOR_DIRECTION_BUTTON_MSG",
                                      VirtualRemoteTextResources.Resources.Culture);
                }
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_VG_ON_SCRREN_NUMBER_PAD",
                                  VirtualRemoteTextResources.Resources.Culture);
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_CHANNEL)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_ON_SCREEN_CHANNEL_PAD",
                                  VirtualRemoteTextResources.Resources.Culture);
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_ON_SCREEN_OPTION_PAD",
                                  VirtualRemoteTextResources.Resources.Culture);
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ONSCREENREMOTE_PLAY_BACK_SELECT_MSG",
                                  VirtualRemoteTextResources.Resources.Culture);
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_SECRET)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ONSCREEN_SECURE_INPUT_EXAMPLE_MSG",
                                  VirtualRemoteTextResources.Resources.Culture);
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_VOLUME)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("BDP_SID_ONSCREEN_REMOTE_VOLUME_CONTROL_METHOD_MSG",
                                  VirtualRemoteTextResources.Resources.Culture);
            }
            else
            {
                CommLogger.Error(string.Format("Default tts Layout type: {0}", KeyPadCheck.viewType));
            }
        }
        /// <summary>
        /// Scans every Layout element; any Layout without a name aborts with false, even if the
        /// wanted layout was already seen. A matching rectangle layout sets first/last, highlight
        /// and displayDone. A matching circle layout builds cLayout. Returns false if no Layout has
        /// the requested name.
        /// </summary>
        private bool getLayoutAttr(string loadLayoutName)
        {
            XmlNodeList list = doc.GetElementsByTagName("Layout");

            if (!checkXmlNodeListExist(list)) return false;

            bool FlagFindLayout = false;
            setLayoutDefaultTTs();
            foreach (XmlNode node in list)
            {
                if (!checkAttrExist(node, "name", true)) return false;

                string tmpNodeName = node.Attributes["name"].Value;

                if (tmpNodeName == loadLayoutName)
                {
                    // Reset for each match, so a matching Layout without a type attribute is
                    // treated as rectangle.
                    layoutType = "rectangle";
                    if (checkAttrExist(node, "type"))
                    {
                        layoutType = node.Attributes["type"].Value;
                    }

                    if (checkAttrExist(node, "highlight"))
                    {
                        highLight = node.Attributes["highlight"].Value;
                    }

                    if (layoutType != "circle")
                    {
                        if (checkAttrExist(node, "first"))
                        {
                            firstBtn = node.Attributes["first"].Value;
                        }
                        if (checkAttrExist(node, "last"))
                        {
                            lastBtn = node.Attributes["last"].Value;
                        }
                        // Done is shown by default but hidden in the option view; an explicit
                        // displayDone attribute wins, and any value other than "true" hides it.
                        displayDone = true;
                        if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
                        {
                            displayDone = false;
                        }

                        if (checkAttrExist(node, "displayDone"))
                        {
                            if (node.Attributes["displayDone"].Value == "true")
                                displayDone = true;
                            else
                                displayDone = false;
                        }

                        FlagFindLayout = true;
                    }
                    else
                    {
                        // A fresh CircLayoutMv is made for each matching circle Layout, so data
                        // from a previous layout does not carry over.
                        cLayout = new CircLayoutMv();
                        cLayout.Name = tmpNodeName;
                        if (!getCircleLayoutAttr(node)) return false;

                        FlagFindLayout = true;
                    }

                    // Localized through the resources, replacing the default chosen by
                    // setLayoutDefaultTTs.
                    if (checkAttrExist(node, "tts"))
                    {
                        tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["tts"].Value,
		                                  VirtualRemoteTextResources.Resources.Culture);
                    }
                }
            }

            if (!FlagFindLayout)
            {
                CommLogger.Error("No this Layout <" + loadLayoutName + "> in Xml file. Please check your xml file!");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Action buttons must supply image2 and image3, or the element is rejected. The en_
        /// variants are checked only in enlarge mode, and a missing en_ attribute is logged but not
        /// fatal.
        /// </summary>
        private bool getBtnActionImages(ref CXmlElment xmlElment, XmlNode curNode)
        {
            if (xmlElment.Type == ResourceDef.BtnTypeImgAction)
            {
                if (!checkAttrExist(curNode, "image2", true)) return false;
                xmlElment.Image1 = curNode.Attributes["image2"].Value;
                if (KeyPadCheck.GetEnlargeModeFlag() && checkAttrExist(curNode, "en_image2", true))
                {
                    xmlElment.Image1 = curNode.Attributes["en_image2"].Value;
                }

                if (!checkAttrExist(curNode, "image3", true)) return false;
                xmlElment.ImageFocus1 = curNode.Attributes["image3"].Value;
                if (KeyPadCheck.GetEnlargeModeFlag() && checkAttrExist(curNode, "en_image3", true))
                {
                    xmlElment.ImageFocus1 = curNode.Attributes["en_image3"].Value;
                }
            }
            return true;
        }

        // if cirle layout
        private bool getCircleLayoutAttr(XmlNode curNode)
        {
            if (curNode.Attributes["type"].Value == "circle")
            {
                //bg
                if (!checkAttrExist(curNode, "bg", true)) return false;
                cLayout.Bg = curNode.Attributes["bg"].Value;
                if (checkAttrExist(curNode, "bg1"))
                {
                    cLayout.Bg1 = curNode.Attributes["bg1"].Value;
                }
                if (checkAttrExist(curNode, "bg2"))
                {
                    cLayout.Bg2 = curNode.Attributes["bg2"].Value;
                }

                //Center
                if (!checkAttrExist(curNode, "Center", true)) return false;
                cLayout.Center = curNode.Attributes["Center"].Value;

                //Left
                if (!checkAttrExist(curNode, "Left", true)) return false;
                cLayout.Left = curNode.Attributes["Left"].Value;

                //Right
                if (!checkAttrExist(curNode, "Right", true)) return false;
                cLayout.Right = curNode.Attributes["Right"].Value;

                //Up
                if (!checkAttrExist(curNode, "Up", true)) return false;
                cLayout.Up = curNode.Attributes["Up"].Value;

                //Down
                if (!checkAttrExist(curNode, "Down", true)) return false;
                cLayout.Down = curNode.Attributes["Down"].Value;

                cLayout.Width = 40;
                if (checkAttrExist(curNode, "width"))
                {
                    cLayout.Width = System.Convert.ToInt32(curNode.Attributes["width"].Value, cultures);
                }

                cLayout.Height = 40;
                if (checkAttrExist(curNode, "height"))
                {
                    cLayout.Height = System.Convert.ToInt32(curNode.Attributes["height"].Value, cultures);
                }

                if (checkAttrExist(curNode, "color_x"))
                {
                    cLayout.ColorPosX = System.Convert.ToInt32(curNode.Attributes["color_x"].Value, cultures);
                }

                if (checkAttrExist(curNode, "color_y"))
                {
                    cLayout.ColorPosY = System.Convert.ToInt32(curNode.Attributes["color_y"].Value, cultures);
                }

                if (checkAttrExist(curNode, "color_width"))
                {
                    cLayout.ColorWidth = System.Convert.ToInt32(curNode.Attributes["color_width"].Value, cultures);
                }

                if (checkAttrExist(curNode, "color_height"))
                {
                    cLayout.ColorHeight = System.Convert.ToInt32(curNode.Attributes["color_height"].Value, cultures);
                }
            }

            return true;
        }
        // type
        private bool getBtnInfo(ref CXmlElment xmlElment)
        {
            CommLogger.Error(xmlElment.Name ?? "");
            if (xmlElment.Name == ResourceDef.BtnLine) return true;

            XmlNodeList list = doc.GetElementsByTagName(xmlElment.Name);

            if (!checkXmlNodeListExist(list, true)) return false;

            foreach (XmlNode btnNode in list)
            {
                if (checkAttrExist(btnNode, "type"))
                {
                    xmlElment.Type = btnNode.Attributes["type"].Value;
                }
                // Image-title buttons other than Done get their image size reset to the default 7
                // before width and height are read.
                if ((xmlElment.Type == ResourceDef.BtnTypeImgTitle || xmlElment.Type == ResourceDef.BtnTypeImgCHTitle) &&
                    xmlElment.Name != ResourceDef.BtnDone)
                {
                    xmlElment.ImageWidth = 7;
                    xmlElment.ImageHeight = 7;
                }

                // width, height
                if (checkAttrExist(btnNode, "width"))
                {
                    xmlElment.Width = System.Convert.ToInt32(btnNode.Attributes["width"].Value, cultures);

                }
                if (checkAttrExist(btnNode, "height"))
                {
                    xmlElment.Height = System.Convert.ToInt32(btnNode.Attributes["height"].Value, cultures);
                }

                // attr
                xmlElment.Attr = "send_exit";
                if (checkAttrExist(btnNode, "attr"))
                {
                    xmlElment.Attr = btnNode.Attributes["attr"].Value;
                }

                if (checkAttrExist(btnNode, "equal"))
                {
                    xmlElment.Equal = btnNode.Attributes["equal"].Value;
                }

                // image
                if (!checkAttrExist(btnNode, "image", true)) return false;
                xmlElment.Image = btnNode.Attributes["image"].Value;
                // The en_ variant is looked up only in enlarge mode and only replaces the image
                // when present.
                if (KeyPadCheck.GetEnlargeModeFlag() && checkAttrExist(btnNode, "en_image", true))
                {
                    xmlElment.Image = btnNode.Attributes["en_image"].Value;
                }
                CommLogger.Error("-------------------------------------");

                // Defaults to "Round". The lookup logs when plane_type is absent, but its absence
                // is not fatal.
                xmlElment.PlaneType = "Round";
                if (checkAttrExist(btnNode, "plane_type", true))
                {
                    CommLogger.Error("-------------------------------------");
                    xmlElment.PlaneType = btnNode.Attributes["plane_type"].Value;
                }

                if (checkAttrExist(btnNode, "icon_preset"))
                {
                    xmlElment.IconPreset = btnNode.Attributes["icon_preset"].Value;
                }

                if (checkAttrExist(btnNode, "plane_preset"))
                {
                    xmlElment.PlanePreset = btnNode.Attributes["plane_preset"].Value;
                }

                xmlElment.FocusScale = 1.3f;
                if (checkAttrExist(btnNode, "focus_scale"))
                {
                    xmlElment.FocusScale = System.Convert.ToSingle(btnNode.Attributes["focus_scale"].Value, cultures);
                }

                // title
                if (checkAttrExist(btnNode, "title"))
                {
                    xmlElment.Title = VirtualRemoteTextResources.Resources.ResourceManager.GetString(btnNode.Attributes["title"].Value,
		                                  VirtualRemoteTextResources.Resources.Culture);
                }

                // mixtitle
                if (checkAttrExist(btnNode, "mixtitle"))
                {
                    xmlElment.Title = xmlElment.Title + " " + VirtualRemoteTextResources.Resources.ResourceManager.GetString(btnNode.Attributes["mixtitle"].Value,
		                                  VirtualRemoteTextResources.Resources.Culture);
                }

                // text
                if (checkAttrExist(btnNode, "text"))
                {
                    xmlElment.Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(btnNode.Attributes["text"].Value,
		                                  VirtualRemoteTextResources.Resources.Culture);
                }

                if (checkAttrExist(btnNode, "text1"))
                {
                    xmlElment.Text1 = VirtualRemoteTextResources.Resources.ResourceManager.GetString(btnNode.Attributes["text1"].Value,
		                                  VirtualRemoteTextResources.Resources.Culture);
                }

                if (checkAttrExist(btnNode, "tts"))
                {
                    xmlElment.Tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString(btnNode.Attributes["tts"].Value,
		                                  VirtualRemoteTextResources.Resources.Culture);
                }

                // image1
                if ((xmlElment.Type != ResourceDef.BtnTypeImgTitle) && (xmlElment.Type != ResourceDef.BtnTypeCircleLayout))
                {
                    if (!checkAttrExist(btnNode, "image1", true)) return false;
                    xmlElment.ImageFocus = btnNode.Attributes["image1"].Value;
                    if (KeyPadCheck.GetEnlargeModeFlag() && checkAttrExist(btnNode, "en_image1", true))
                    {
                        xmlElment.ImageFocus = btnNode.Attributes["en_image1"].Value;
                    }
                }

                if (!getBtnActionImages(ref xmlElment, btnNode)) return false;

                //text_height
                xmlElment.TextHeight = 5;
                if (checkAttrExist(btnNode, "text_height"))
                {
                    xmlElment.TextHeight = System.Convert.ToInt32(btnNode.Attributes["text_height"].Value, cultures);
                }

                //text_width
                xmlElment.TextWidth = 40;
                if (checkAttrExist(btnNode, "text_width"))
                {
                    xmlElment.TextWidth = System.Convert.ToInt32(btnNode.Attributes["text_width"].Value, cultures);
                }

                //text_size
                xmlElment.TextSize = 20;
                if (checkAttrExist(btnNode, "text_size"))
                {
                    xmlElment.TextSize = System.Convert.ToInt32(btnNode.Attributes["text_size"].Value, cultures);
                }
            }
            return true;
        }

        /// <summary>
        /// Processes the element children of the matching Layout in order. Comments and text nodes
        /// are skipped. A child that getAttrs rejects is ignored so the rest still load. Returns
        /// true whenever at least one Layout exists and each Layout has a name, even if nothing is
        /// accepted.
        /// </summary>
        private bool getLayoutNodeAttr(string loadLayoutName)
        {
            XmlNodeList list = doc.GetElementsByTagName("Layout");

            if (!checkXmlNodeListExist(list)) return false;

            foreach (XmlNode layoutNode in list)
            {
                if (!checkAttrExist(layoutNode, "name", true)) return false;

                string tmpNodeName = layoutNode.Attributes["name"].Value;

                if (tmpNodeName == loadLayoutName)
                {
                    // Only overwrites layoutType when the attribute exists; otherwise the value
                    // set by getLayoutAttr stands.
                    if (checkAttrExist(layoutNode, "type"))
                    {
                        layoutType = layoutNode.Attributes["type"].Value;
                    }
                    XmlNodeList nodeList = layoutNode.ChildNodes;
                    foreach (XmlNode node in nodeList)
                    {
                        if (node.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }
                        if (!getAttrs(node, layoutType))
                        {
                            continue;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// image, image1 and image2 are required, and the first missing one stops the Bg parse with
        /// false. inputbox and its size are optional.
        /// </summary>
        private bool getBGImageAttr(XmlNode resNode)
        {
            if (!checkAttrExist(resNode, "image", true)) return false;
            xmlBackGround.Image = resNode.Attributes["image"].Value;

            if (!checkAttrExist(resNode, "image1", true)) return false;
            xmlBackGround.Image1 = resNode.Attributes["image1"].Value;

            if (!checkAttrExist(resNode, "image2", true)) return false;
            xmlBackGround.Image2 = resNode.Attributes["image2"].Value;

            if (checkAttrExist(resNode, "inputbox"))
            {
                xmlBackGround.ImageInput = resNode.Attributes["inputbox"].Value;
            }

            if (checkAttrExist(resNode, "input_width"))
            {
                xmlBackGround.InputWidth = System.Convert.ToInt32(resNode.Attributes["input_width"].Value, cultures);
            }
            if (checkAttrExist(resNode, "input_height"))
            {
                xmlBackGround.InputHeight = System.Convert.ToInt32(resNode.Attributes["input_height"].Value, cultures);
            }
            return true;
        }
        /// <summary>
        /// Every attribute here is required. Values go through Convert with the en-US culture, so a
        /// non-numeric value throws rather than returning false.
        /// </summary>
        private bool getBGMainLayoutInfo(XmlNode resNode)
        {
            if (!checkAttrExist(resNode, "MainBottomPosY", true)) return false;
            xmlBackGround.MainBottomPosY = System.Convert.ToInt32(resNode.Attributes["MainBottomPosY"].Value, cultures);

            if (!checkAttrExist(resNode, "MainTopPosY", true)) return false;
            xmlBackGround.MainTopPosY = System.Convert.ToInt32(resNode.Attributes["MainTopPosY"].Value, cultures);

            if (!checkAttrExist(resNode, "MainWidth", true)) return false;
            xmlBackGround.MainWidth = System.Convert.ToInt32(resNode.Attributes["MainWidth"].Value, cultures);

            if (!checkAttrExist(resNode, "MainHeight", true)) return false;
            xmlBackGround.MainHeight = System.Convert.ToInt32(resNode.Attributes["MainHeight"].Value, cultures);

            if (!checkAttrExist(resNode, "RotScale", true)) return false;
            xmlBackGround.RotScale = System.Convert.ToSingle(resNode.Attributes["RotScale"].Value, cultures);

            if (!checkAttrExist(resNode, "toggle_height", true)) return false;
            xmlBackGround.toggle_height = System.Convert.ToInt32(resNode.Attributes["toggle_height"].Value, cultures);
            return true;
        }
        /// <summary>
        /// All three sub-panel sizes are required; a missing one fails the whole Bg parse.
        /// </summary>
        private bool getBGSubLayoutInfo(XmlNode resNode)
        {
            if (!checkAttrExist(resNode, "SubDoneHeight", true)) return false;
            xmlBackGround.SubDoneHeight = System.Convert.ToInt32(resNode.Attributes["SubDoneHeight"].Value, cultures);

            if (!checkAttrExist(resNode, "SubNumberHeight", true)) return false;
            xmlBackGround.SubNumberHeight = System.Convert.ToInt32(resNode.Attributes["SubNumberHeight"].Value,
                                            cultures);

            if (!checkAttrExist(resNode, "SubWidth", true)) return false;
            xmlBackGround.SubWidth = System.Convert.ToInt32(resNode.Attributes["SubWidth"].Value, cultures);
            return true;
        }
        /// <summary>
        /// All animation values are required, including the LandMvAniPix pair, which is read in
        /// capitalized form but stored in the lower-case fields.
        /// </summary>
        private bool getBGAnimationInfo(XmlNode resNode)
        {
            if (!checkAttrExist(resNode, "AniDur", true)) return false;
            xmlBackGround.AniDur = System.Convert.ToInt32(resNode.Attributes["AniDur"].Value, cultures);

            if (!checkAttrExist(resNode, "mvAniDur", true)) return false;
            xmlBackGround.mvAniDur = System.Convert.ToInt32(resNode.Attributes["mvAniDur"].Value, cultures);

            if (!checkAttrExist(resNode, "mvAniPix", true)) return false;
            xmlBackGround.mvAniPix = System.Convert.ToInt32(resNode.Attributes["mvAniPix"].Value, cultures);

            if (!checkAttrExist(resNode, "LandMvAniPix", true))
            {
                return false;
            }
            xmlBackGround.landMvAniPix = System.Convert.ToInt32(resNode.Attributes["LandMvAniPix"].Value, cultures);

            if (!checkAttrExist(resNode, "mvAniPix1", true))
            {
                return false;
            }
            xmlBackGround.mvAniPix1 = System.Convert.ToInt32(resNode.Attributes["mvAniPix1"].Value, cultures);

            if (!checkAttrExist(resNode, "LandMvAniPix1", true))
            {
                return false;
            }
            xmlBackGround.landMvAniPix1 = System.Convert.ToInt32(resNode.Attributes["LandMvAniPix1"].Value, cultures);

            if (!checkAttrExist(resNode, "mvAniStep", true)) return false;
            xmlBackGround.mvAniStep = System.Convert.ToInt32(resNode.Attributes["mvAniStep"].Value, cultures);
            return true;
        }
        /// <summary>
        /// Creates a new Guide, then applies each MutiGuide element in turn, so later elements
        /// overwrite earlier values. image, height, text, color, font, size and size1 are required;
        /// text1 and color1 are optional. A missing MutiGuide element makes OnStart fail.
        /// </summary>
        private bool getVoiceMutiGuide()
        {
            XmlNodeList list = doc.GetElementsByTagName("MutiGuide");

            if (!checkXmlNodeListExist(list)) return false;

            xmlMutiGuide = new Guide();
            foreach (XmlNode resNode in list)
            {
                if (!checkAttrExist(resNode, "image", true)) return false;
                xmlMutiGuide.image = resNode.Attributes["image"].Value;

                if (!checkAttrExist(resNode, "height", true)) return false;
                xmlMutiGuide.height = System.Convert.ToInt32(resNode.Attributes["height"].Value, cultures);

                if (!checkAttrExist(resNode, "text", true)) return false;
                xmlMutiGuide.text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(resNode.Attributes["text"].Value,
                                     VirtualRemoteTextResources.Resources.Culture);

                if (!checkAttrExist(resNode, "color", true)) return false;
                if (resNode.Attributes["color"].Value == "white")
                    xmlMutiGuide.color = Color.White;
                else if (resNode.Attributes["color"].Value == "blue")
                    xmlMutiGuide.color = Color.Cyan;

                if (checkAttrExist(resNode, "text1"))
                {
                    xmlMutiGuide.text1 = VirtualRemoteTextResources.Resources.ResourceManager.GetString(resNode.Attributes["text1"].Value,
                                     VirtualRemoteTextResources.Resources.Culture);
                }
                if (checkAttrExist(resNode, "color1"))
                {
                    if (resNode.Attributes["color1"].Value == "white")
                        xmlMutiGuide.color1 = Color.White;
                    else if (resNode.Attributes["color1"].Value == "blue")
                        xmlMutiGuide.color1 = Color.Cyan;
                }

                if (!checkAttrExist(resNode, "font", true)) return false;
                xmlMutiGuide.font = resNode.Attributes["font"].Value;

                if (!checkAttrExist(resNode, "size", true)) return false;
                xmlMutiGuide.size = System.Convert.ToInt32(resNode.Attributes["size"].Value, cultures);

                if (!checkAttrExist(resNode, "size1", true)) return false;
                xmlMutiGuide.size1 = System.Convert.ToInt32(resNode.Attributes["size1"].Value, cultures);
            }
            return true;
        }
        /// <summary>
        /// Same pattern as getVoiceMutiGuide for SingleGuide elements, without the optional second
        /// text and colour.
        /// </summary>
        private bool getVoiceGuide()
        {
            XmlNodeList list = doc.GetElementsByTagName("SingleGuide");

            if (!checkXmlNodeListExist(list)) return false;

            xmlGuide = new Guide();
            foreach (XmlNode resNode in list)
            {
                if (!checkAttrExist(resNode, "image", true)) return false;
                xmlGuide.image = resNode.Attributes["image"].Value;

                if (!checkAttrExist(resNode, "height", true)) return false;
                xmlGuide.height = System.Convert.ToInt32(resNode.Attributes["height"].Value, cultures);

                if (!checkAttrExist(resNode, "text", true)) return false;
                xmlGuide.text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(resNode.Attributes["text"].Value,
                                     VirtualRemoteTextResources.Resources.Culture);

                if (!checkAttrExist(resNode, "color", true)) return false;
                if (resNode.Attributes["color"].Value == "white")
                    xmlGuide.color = Color.White;
                else if (resNode.Attributes["color"].Value == "blue")
                    xmlGuide.color = Color.Cyan;

                if (!checkAttrExist(resNode, "font", true)) return false;
                xmlGuide.font = resNode.Attributes["font"].Value;

                if (!checkAttrExist(resNode, "size", true)) return false;
                xmlGuide.size = System.Convert.ToInt32(resNode.Attributes["size"].Value, cultures);

                if (!checkAttrExist(resNode, "size1", true)) return false;
                xmlGuide.size1 = System.Convert.ToInt32(resNode.Attributes["size1"].Value, cultures);
            }
            return true;
        }

        /// <summary>
        /// Every setting attribute is optional, so this always returns true and absent values stay
        /// 0.
        /// </summary>
        private bool getSettingLayoutAttr(XmlNode resNode)
        {
            if (checkAttrExist(resNode, "switch_height"))
            {
                settingLayout.SwitchHeight = System.Convert.ToInt32(resNode.Attributes["switch_height"].Value, cultures);
            }

            if (checkAttrExist(resNode, "setting_height"))
            {
                settingLayout.SettingHeight = System.Convert.ToInt32(resNode.Attributes["setting_height"].Value, cultures);
            }

            if (checkAttrExist(resNode, "baseWidth"))
            {
                settingLayout.BaseWidth = System.Convert.ToInt32(resNode.Attributes["baseWidth"].Value, cultures);
            }

            if (checkAttrExist(resNode, "item_width"))
            {
                settingLayout.ItemWidth = System.Convert.ToInt32(resNode.Attributes["item_width"].Value, cultures);
            }

            if (checkAttrExist(resNode, "item_height"))
            {
                settingLayout.ItemHeight = System.Convert.ToInt32(resNode.Attributes["item_height"].Value, cultures);
            }

            if (checkAttrExist(resNode, "item_gap"))
            {
                settingLayout.ItemGap = System.Convert.ToInt32(resNode.Attributes["item_gap"].Value, cultures);
            }

            if (checkAttrExist(resNode, "upArrowWidth"))
            {
                settingLayout.UpArrowWidth = System.Convert.ToInt32(resNode.Attributes["upArrowWidth"].Value, cultures);
            }

            if (checkAttrExist(resNode, "ItemTileBasicWidth"))
            {
                settingLayout.ItemTileBasicWidth = System.Convert.ToInt32(resNode.Attributes["ItemTileBasicWidth"].Value,
                                                   cultures);
            }

            if (checkAttrExist(resNode, "ItemIconWidth"))
            {
                settingLayout.ItemIconWidth = System.Convert.ToInt32(resNode.Attributes["ItemIconWidth"].Value, cultures);
            }
            return true;
        }
        /// <summary>
        /// Fails only when no SettingLayout element exists; attributes are read from each such
        /// element in turn.
        /// </summary>
        private bool getSettingLayout()
        {
            XmlNodeList list = doc.GetElementsByTagName("SettingLayout");

            if (!checkXmlNodeListExist(list)) return false;

            settingLayout = new SettingLayout();
            foreach (XmlNode resNode in list)
            {
                if (!getSettingLayoutAttr(resNode)) return false;
            }
            return true;
        }

        /// <summary>
        /// Every attribute is optional. The XML names NumberHeight and ItemTileBsicWidth map to the
        /// fields NumbaerHeight and ItemTileBasicWidth.
        /// </summary>
        private bool getChannelLayoutAttr(XmlNode resNode)
        {
            if (checkAttrExist(resNode, "MainBoardHeight"))
            {
                channelLayout.MainBoardHeight = System.Convert.ToInt32(resNode.Attributes["MainBoardHeight"].Value, cultures);
            }

            if (checkAttrExist(resNode, "NumberHeight"))
            {
                channelLayout.NumbaerHeight = System.Convert.ToInt32(resNode.Attributes["NumberHeight"].Value, cultures);
            }

            if (checkAttrExist(resNode, "ListHeight"))
            {
                channelLayout.ListHeight = System.Convert.ToInt32(resNode.Attributes["ListHeight"].Value, cultures);
            }

            if (checkAttrExist(resNode, "ArrowHeight"))
            {
                channelLayout.ArrowHeight = System.Convert.ToInt32(resNode.Attributes["ArrowHeight"].Value, cultures);
            }

            if (checkAttrExist(resNode, "ItemTileBsicWidth"))
            {
                channelLayout.ItemTileBasicWidth = System.Convert.ToInt32(resNode.Attributes["ItemTileBsicWidth"].Value,
                                                   cultures);
            }

            if (checkAttrExist(resNode, "displayDone"))
            {
                channelLayout.DisplayDone = resNode.Attributes["displayDone"].Value;
            }

            if (checkAttrExist(resNode, "displayToggle"))
            {
                channelLayout.DisplayToggle = resNode.Attributes["displayToggle"].Value;
            }
            return true;
        }
        /// <summary>
        /// A missing ChannelLayout element makes OnStart fail, although each attribute inside it is
        /// optional.
        /// </summary>
        private bool getChannelLayout()
        {
            XmlNodeList list = doc.GetElementsByTagName("ChannelLayout");

            if (!checkXmlNodeListExist(list)) return false;

            channelLayout = new ChannelLayout();
            foreach (XmlNode resNode in list)
            {
                if (!getChannelLayoutAttr(resNode)) return false;
            }
            return true;
        }

        /// <summary>
        /// Each Bg element must pass the four groups in order: images, main layout, sub layout,
        /// animation. The first missing required attribute returns false, leaving xmlBackGround
        /// partly filled.
        /// </summary>
        private bool getBackGround()
        {
            XmlNodeList list = doc.GetElementsByTagName("Bg");

            if (!checkXmlNodeListExist(list)) return false;

            xmlBackGround = new BackGround();
            foreach (XmlNode resNode in list)
            {
                if (!getBGImageAttr(resNode)) return false;

                if (!getBGMainLayoutInfo(resNode)) return false;

                if (!getBGSubLayoutInfo(resNode)) return false;

                if (!getBGAnimationInfo(resNode)) return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the path from the XML directory and file name and loads it into the shared
        /// document. Returns false if the file is missing or cannot be parsed.
        /// </summary>
        public bool OnInit()
        {
            CommLogger.Error("OnInit");
            string path = xmlPath;
            if (CheckApi.IsSupportWallProduct())
            {
                path += xmlNormalName;
            }
            else
            {
                path += xmlNormalName;
            }
            CommLogger.Error("Loading Xml file: " + path + "!");

            if (!loadXml(path))
            {
                CommLogger.Error("Loading " + path + " file!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs after getFirstLastBtn, so the fallback uses the final first-button name.
        /// </summary>
        private void checkHighLight()
        {
            if (isCheckHighlight)
            {
                highLight = firstBtn;
            }
        }

        /// <summary>
        /// Must be called after a successful OnInit. Counters are reset before parsing because the
        /// parsers only add to them. getLayoutAttr must come before getLayoutNodeAttr because it
        /// sets layoutType, highlight, tts and the Done flag that node parsing and its callers rely
        /// on.
        /// </summary>
        public bool OnStart()
        {
            Destory();

            lineNumber = 0;
            totalButtonNumber = 0;
            tipsCnt = 0;
            isCheckHighlight = false;
            if (!getImageUrl()) return false;

            if (!getBackGround()) return false;

            if (!getSettingLayout()) return false;

            if (!getChannelLayout()) return false;

            if (!getVoiceGuide()) return false;

            if (!getVoiceMutiGuide()) return false;

            if (!getLayoutAttr(KeyPadMgr.Instance.CurKeyPadName)) return false;

            if (!getLayoutNodeAttr(KeyPadMgr.Instance.CurKeyPadName)) return false;

            // Runs after all nodes are collected, because it inspects both ends of NodeList.
            getFirstLastBtn();
            checkHighLight();

            CommLogger.Error("Loading Layout: " + KeyPadMgr.Instance.CurKeyPadName +
                             " [" + highLight + ", " + firstBtn + ", " + lastBtn + "]!");

            return true;
        }
    }
}
