/*
 * Loads one XML layout file into a shared XmlDocument and turns its elements into plain data
 * objects that describe an on-screen keypad: background sizes and animation values, setting and
 * channel pad sizes, and an ordered list of buttons with their images, texts, positions and
 * actions. A single object, reached through Instance, is driven in order: OnInit loads the file,
 * OnStart clears earlier results and rebuilds them for the layout named by ViewTypes.KeyPadName,
 * and OnEnd drops the collections. OnStart reads the Bg, SettingLayout and ChannelLayout elements
 * first, then visits the matching Layout element twice, once for its own attributes and once to
 * walk its child nodes. Each child becomes a CXmlElment filled in layers: defaults first, then the
 * element whose tag equals the button name, then the child's own attributes, so each later layer
 * overrides the earlier ones. Callers read the results through read-only properties after OnStart
 * returns true.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Globalization;
using Tizen.Uix.Tts;
using Tizen.Applications;
using Tizen.NUI.Components;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;


namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Keeps parse results in instance fields, while the parsed XmlDocument lives in a static
    /// field, so every instance reads the document loaded by the most recent OnInit call.
    /// </summary>
    internal class XmlParse
    {
        /// <summary>
        /// Folder of the layout file under the app's local resource path; OnInit appends
        /// xmlNormalName to build the full file path.
        /// </summary>
        private static readonly string xmlPath = ResourceDef.LocalResPath + "xml/";
        private static readonly string xmlNormalName = "layouts.xml";
        /// <summary>
        /// Shared by all instances and by the static loader. It stays null until checkXml runs, and
        /// every reader goes through doc?., so a missing document gives a null node list and a
        /// logged false instead of an exception.
        /// </summary>
        private static XmlDocument doc = null;
        private static XmlParse instance = null;
        /// <summary>
        /// Private so that objects come only from Instance. Creates the name-to-element dictionary
        /// and the node list that getAttrsAddDicAndNum fills during OnStart.
        /// </summary>
        private XmlParse()
        {
            if (xmlBtnNameElmentDictionary != null)
            {
                xmlBtnNameElmentDictionary.Clear();
                xmlBtnNameElmentDictionary = null;
            }
            xmlBtnNameElmentDictionary = new Dictionary<string, CXmlElment>();
            if (nodeArrList != null)
            {
                nodeArrList.Clear();
                nodeArrList = null;
            }
            nodeArrList = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Builds the object on first read. Setting it to null makes the next read construct a new
        /// object with fresh collections, while the static document loaded by OnInit is kept.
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
            set
            {
                instance = value;
            }
        }
        /// <summary>
        /// Created only by getLayoutAttr for a layout whose type is circle; for other layouts it
        /// keeps whatever an earlier OnStart left in it, or null.
        /// </summary>
        private CircLayoutMv cLayout = null;
        /// <summary>
        /// Image folder path, set by getImageUrl at the start of every OnStart; it is null before
        /// the first OnStart.
        /// </summary>
        private string imageURL = null;
        /// <summary>
        /// Local image path
        /// </summary>
        public string LocalImgPath
        {
            get { return imageURL; }
        }
        /// <summary>
        /// Starts true and is recomputed by getLayoutAttr for each non-circle layout; circle
        /// layouts leave the previous value.
        /// </summary>
        private bool displayDone = true;
        /// <summary>
        /// If to Display done button
        /// </summary>
        public bool DisplayDone
        {
            get { return displayDone; }
        }

        /// <summary>
        /// Counted in getAttrsAddDicAndNum for eight listed button types only; lines and any other
        /// type are not counted.
        /// </summary>
        private int totalButtonNumber = 0;
        /// <summary>
        /// Raised once per line element in getAttrsBlank and lowered by one when getFirstLastBtn
        /// drops a trailing line.
        /// </summary>
        private int lineNumber = 0;
        #region "Data"
        /// <summary>
        /// The element being built by getAttrs. The helpers receive it by ref, so they all write
        /// into this one field, and a new object is assigned for every accepted child node.
        /// </summary>
        private CXmlElment xmlElment = null;
        private BackGround xmlBackGround = null;
        /// <summary>
        /// Main Background
        /// </summary>
        public BackGround BG
        {
            get { return xmlBackGround; }
        }
        private SettingLayout settingLayout = null;
        /// <summary>
        /// Setting pad layout
        /// </summary>
        public SettingLayout SetLayout
        {
            get { return settingLayout; }
        }
        private ChannelLayout channelLayout = null;
        /// <summary>
        /// Channel pad layout
        /// </summary>
        public ChannelLayout ChLayout
        {
            get { return channelLayout; }
        }
        /// <summary>
        /// Main pad Guide
        /// </summary>
        private Guide xmlGuide = null;
        /// <summary>
        /// Filled by getVoiceGuide from the SingleGuide element; null until that method has run.
        /// </summary>
        public Guide VoiceGuide
        {
            get { return xmlGuide; }
        }
        private Guide xmlMutiGuide = null;
        /// <summary>
        /// Filled by getVoiceMutiGuide from the MutiGuide element; null until that method has run.
        /// </summary>
        public Guide VoiceMutiGuide
        {
            get { return xmlMutiGuide; }
        }
        /// <summary>
        /// Every accepted child of the chosen layout in document order, lines included, stored as
        /// CXmlElment objects in an untyped ArrayList, so readers must cast each item.
        /// </summary>
        private System.Collections.ArrayList nodeArrList = null;
        public System.Collections.ArrayList NodeList
        {
            get { return nodeArrList; }
        }
        /// <summary>
        /// The same elements keyed by name, without lines. When two children share a name, only the
        /// first is kept here while both stay in nodeArrList.
        /// </summary>
        private Dictionary<string, CXmlElment> xmlBtnNameElmentDictionary = null;
        /// <summary>
        /// Cycle Layout Material
        /// </summary>
        public CircLayoutMv CircLayoutMV
        {
            get { return cLayout; }
        }
        public int TotalBtnNum
        {
            get { return totalButtonNumber; }
        }
        /// <summary>
        /// Set first from the layout's first attribute and then overwritten by getFirstLastBtn for
        /// rectangle layouts, so the attribute only survives for layouts whose type is neither
        /// rectangle nor circle.
        /// </summary>
        private string firstBtn = null;
        public string FirstBtn
        {
            get { return firstBtn; }
        }
        private string lastBtn = null;
        public string LastBtn
        {
            get { return lastBtn; }
        }
        /// <summary>
        /// Spoken layout summary: a per-view default plus a comma from setLayoutDefaultTTs,
        /// replaced outright by the layout's own tts attribute when it has one.
        /// </summary>
        private string tts = null;
        public string Tts
        {
            get { return tts; }
        }
        /// <summary>
        /// Name of the button to focus first, from the layout's highlight attribute. OnStart does
        /// not clear it, so a layout without the attribute keeps the previous value; checkHighLight
        /// swaps it for firstBtn when it names a disused key.
        /// </summary>
        private string highLight = null;
        public string HighLight
        {
            get { return highLight; }
        }

        public int LineNumber
        {
            get { return lineNumber; }
        }

        /// <summary>
        /// Any value other than "circle" is parsed like a rectangle layout, but getFirstLastBtn
        /// only acts on the exact value "rectangle".
        /// </summary>
        private string layoutType = "rectangle";

        /// <summary>
        /// Number of children whose tips attribute is exactly "true", counted in getTips and reset
        /// to zero by OnStart.
        /// </summary>
        private int tipsCnt = 0;
        public int TipCnt
        {
            get { return tipsCnt; }
        }

        /// <summary>
        /// Set by getAttrs when the highlight button is skipped as a disused key, and read by
        /// checkHighLight at the end of OnStart.
        /// </summary>
        private bool isCheckHighlight = false;

        public Dictionary<string, CXmlElment> ElmentDictionary
        {
            get { return xmlBtnNameElmentDictionary; }
        }

        /// <summary>
        /// One button or separator of the layout. Fields are public and written in place by the get
        /// methods; sizes start at the values from setDefaultBtnElm and are overridden by
        /// attributes read later.
        /// </summary>
        public class CXmlElment
        {
            public string Name;
            public string Type;

            public int Width;
            public int Height;

            public int PotriateWidth;
            public int PotriateHeight;

            public int ImageWidth;
            public int ImageHeight;

            public int LeftWidth;
            public int RightWidth;

            public int UnitPosX;
            public int UnitPosY;

            public string Image;
            public string ImageFocus;

            public string Image1;       //icon image
            public string ImageFocus1;  //icon focus image

            public string PlaneType;
            public string PlanePreset;
            public string IconPreset;
            public float FocusScale;

            public string HightlightImage;
            public string HightlightImage1;

            public string Title;
            public string Scale;
            public string Tips;

            public string Text;
            public string Text1;
            public string Align;
            public Color TextColor;
            public int TextWidth;
            public int TextHeight;
            public int TextSize;
            public string Attr;
            public string Equal;
            public string Tts;
        }
        /// <summary>
        /// Filled from Bg elements by getBackGround. Every field except ImageInput, InputWidth and
        /// InputHeight is required there, so when getBackGround returns true all of them have been
        /// read.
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
            public int AniDur;
            public int mvAniDur;
            public int mvAniPix;
            public int mvAniPix1;
            public int landMvAniPix = 0;
            public int landMvAniPix1;
            public int mvAniStep;
            public float RotScale = 0;
            public int toggle_height = 0;
        }
        /// <summary>
        /// Filled by getSettingLayoutAttr, where every attribute is optional; a field with no
        /// matching attribute stays zero.
        /// </summary>
        public class SettingLayout
        {
            public int SettingHeight;
            public int SwitchHeight;
            public int BaseWidth;
            public int UpHeight;
            public int DownHeight;
            public int ItemWidth;
            public int ItemHeight;
            public int ItemGap;
            public int UpArrowWidth;
            public int ItemTileBasicWidth;
            public int ItemIconWidth;
            public int MaxItemCount;
        }
        /// <summary>
        /// Filled by getChannelLayoutAttr with only optional attributes. DisplayDone and
        /// DisplayToggle keep the raw attribute strings rather than parsed flags.
        /// </summary>
        public class ChannelLayout
        {
            public int MainBoardHeight;
            public int NumbaerHeight;
            public int ListHeight;
            public int InputBaseHeight;
            public int ItemTileBasicWidth;          //ch
            public int ArrowHeight;         //ch
            public string DisplayDone;
            public string DisplayToggle;    //channel
        }
        /// <summary>
        /// Guide text and image settings. The color fields are only assigned for the values white
        /// and blue, so any other value leaves them at their default.
        /// </summary>
        public class Guide
        {
            public string image;
            public int height;

            public string text;
            public Color color;
            public string font;
            public int size;
            public int size1;

            public string text1;
            public Color color1;

            public int textHeight;
            public int text1Height;

            public int textWidth;
        }
        /// <summary>
        /// Background and the five direction images of a circle layout. Width and Height default to
        /// 40 in getCircleLayoutAttr; the color fields stay zero without attributes.
        /// </summary>
        public class CircLayoutMv
        {
            public string Name;
            public string Bg;
            public string Center;
            public string Left;
            public string Right;
            public string Up;
            public string Down;
            public int Width;
            public int Height;
            public string Bg1;
            public string Bg2;
            public int ColorPosX;
            public int ColorPosY;
            public int ColorWidth;
            public int ColorHeight;
        }
        #endregion

        ~XmlParse()
        {
        }

        /// <summary>
        /// Resets the counters and sets both collections to null. After this call NodeList and
        /// ElmentDictionary return null until a new object is constructed, for example by setting
        /// Instance to null and reading it again.
        /// </summary>
        public void OnEnd()
        {
            CommLogger.Error(string.Format("-----<< OnEnd {0} >>-----", Instance));
            totalButtonNumber = 0;
            lineNumber = 0;
            if (nodeArrList != null)
            {
                nodeArrList.Clear();
                nodeArrList = null;
            }
            if (xmlBtnNameElmentDictionary != null)
            {
                xmlBtnNameElmentDictionary.Clear();
                xmlBtnNameElmentDictionary = null;
            }
        }
        /// <summary>
        /// Empties the collections in place instead of replacing them, so references handed out
        /// earlier through NodeList or ElmentDictionary see the cleared contents. Null collections
        /// are skipped and stay null.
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
        }

        private static bool checkFileExist(string path)
        {
            if (File.Exists(path) == false)
            {
                CommLogger.Error("File not Exist, Please check " + path);
                return false;
            }
            return true;
        }
        /// <summary>
        /// node.Attributes is null for nodes such as comments, and the ?. turns that into a missing
        /// attribute rather than an exception, so getAttrs rejects such child nodes with a logged
        /// error.
        /// </summary>
        private bool checkAttrExist(XmlNode node, string attr, bool printFlg = false)
        {
            if (node.Attributes?[attr] == null)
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
        /// An empty list counts as missing. The callers check doc for null separately, because
        /// GetElementsByTagName itself returns a list, possibly empty.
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
        /// Replaces doc before loading, so a failed load also discards the document from any
        /// earlier call. Any exception from Load, such as malformed XML, is caught and turned into
        /// false.
        /// </summary>
        private static bool checkXml(string Path)
        {
            try
            {
                doc = new XmlDocument();
                // With no resolver, Load does not fetch external resources such as a referenced
                // DTD or external entities.
                doc.XmlResolver = null;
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
        /// The existence check runs first so a missing file gets its own log message before any
        /// parse attempt.
        /// </summary>
        private static bool loadXml(string path)
        {
            CommLogger.Error("loadXml");
            if (false == checkFileExist(path))
                return false;
            if (false == checkXml(path))
                return false;
            return true;
        }

        #region "get"

        /// <summary>
        /// Only builds the image folder path and always succeeds; it exists so OnStart can treat it
        /// like the other steps.
        /// </summary>
        private bool getImageUrl()
        {
            imageURL = ResourceDef.LocalResPath + "images/CONTROL_UI/";
            return true;
        }
        /// <summary>
        /// Only the exact value "true" counts as a tip; any other value is stored in Tips but adds
        /// nothing. Text and Text1 are localized strings looked up with the attribute value as
        /// resource key, and GetString gives null for an unknown key. Because this runs after
        /// getBtnInfo, these texts replace the ones read there. Always returns true.
        /// </summary>
        private bool getTips(ref CXmlElment xmlElment, XmlNode node)
        {
            if (checkAttrExist(node, "tips", false) == true)
            {
                xmlElment.Tips = node.Attributes["tips"].Value;
                if (xmlElment.Tips == "true")
                {
                    tipsCnt++;
                    if (checkAttrExist(node, "text", false) == true)
                    {
                        xmlElment.Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["text"].Value, VirtualRemoteTextResources.Resources.Culture);
                    }
                    if (checkAttrExist(node, "text1", false) == true)
                    {
                        xmlElment.Text1 = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["text1"].Value, VirtualRemoteTextResources.Resources.Culture);
                    }
                    // Center is the default alignment for tip texts; an align attribute replaces
                    // it.
                    xmlElment.Align = "center";
                    if (checkAttrExist(node, "align", false) == true)
                    {
                        xmlElment.Align = node.Attributes["align"].Value;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Both side widths default to zero for every element, so a value from an earlier element
        /// can never carry over. Always returns true.
        /// </summary>
        private bool getAttrsBlank(ref CXmlElment xmlElment, XmlNode node)
        {
            xmlElment.LeftWidth = 0;
            if (checkAttrExist(node, "leftWidth", false) == true)
            {
                xmlElment.LeftWidth = System.Convert.ToInt32(node.Attributes["leftWidth"].Value, CultureInfo.InvariantCulture);
            }
            xmlElment.RightWidth = 0;
            if (checkAttrExist(node, "rightWidth", false) == true)
            {
                xmlElment.RightWidth = System.Convert.ToInt32(node.Attributes["rightWidth"].Value, CultureInfo.InvariantCulture);
            }
            // Lines are counted here, so only non-circle layouts add to lineNumber, because
            // getAttrs calls this method only for them.
            if (xmlElment.Type == ResourceDef.BtnTypeLine)
            {
                lineNumber++;
            }
            return true;
        }
        /// <summary>
        /// For the three title-bearing types, a title on the layout child replaces the whole Title
        /// from getBtnInfo, including any mixtitle suffix added there. Other types keep the earlier
        /// title. Always returns true.
        /// </summary>
        private bool getAttrsImageTitleBtn(ref CXmlElment xmlElment, XmlNode node)
        {
            if (xmlElment.Type == ResourceDef.BtnTypeImgTitle || xmlElment.Type == ResourceDef.BtnTypeDone || xmlElment.Type == ResourceDef.BtnTypeImgCHTitle)
            {
                if (checkAttrExist(node, "title", false) == true)
                {
                    xmlElment.Title = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["title"].Value, VirtualRemoteTextResources.Resources.Culture);
                }
            }
            return true;

        }
        /// <summary>
        /// Called with the layout child node from getAttrs, and for circle layouts also with each
        /// matching definition node from getCircleBtnInfo; any attribute missing from the node
        /// leaves the earlier value in place.
        /// </summary>
        private void getAttrsCommonXYSize(ref CXmlElment xmlElment, XmlNode node)
        {
            if (checkAttrExist(node, "x", false) == true)
            {
                xmlElment.UnitPosX = System.Convert.ToInt32(node.Attributes["x"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(node, "y", false) == true)
            {
                xmlElment.UnitPosY = System.Convert.ToInt32(node.Attributes["y"].Value, CultureInfo.InvariantCulture);
            }
            // The x1 and y1 attributes override x and y only when HasSeparatedColorKey is false.
            // Example: a node with x="3" and x1="5" ends with UnitPosX 5 when that check returns
            // false, and 3 when it returns true.
            if (!TVProductCheck.HasSeparatedColorKey())
            {
                if (checkAttrExist(node, "x1", false) == true)
                {
                    xmlElment.UnitPosX = System.Convert.ToInt32(node.Attributes["x1"].Value, CultureInfo.InvariantCulture);
                }
                if (checkAttrExist(node, "y1", false) == true)
                {
                    xmlElment.UnitPosY = System.Convert.ToInt32(node.Attributes["y1"].Value, CultureInfo.InvariantCulture);
                }
            }
            // A line gets width 6 before the width attribute is read, so an explicit width still
            // wins; other types keep the 9 or 8 from setDefaultBtnElm or a width from getBtnInfo.
            if (xmlElment.Type == ResourceDef.BtnTypeLine)
                xmlElment.Width = 6;
            if (checkAttrExist(node, "width", false) == true)
            {
                xmlElment.Width = System.Convert.ToInt32(node.Attributes["width"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(node, "height", false) == true)
            {
                xmlElment.Height = System.Convert.ToInt32(node.Attributes["height"].Value, CultureInfo.InvariantCulture);
            }

            // Portrait sizes override the default of 6 set in setDefaultBtnElm only when present.
            if (checkAttrExist(node, "PotriateWidth", false) == true)
            {
                xmlElment.PotriateWidth = System.Convert.ToInt32(node.Attributes["PotriateWidth"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(node, "PotriateHeight", false) == true)
            {
                xmlElment.PotriateHeight = System.Convert.ToInt32(node.Attributes["PotriateHeight"].Value, CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Acts only when Type is the literal "circle_layout_btn". The color attribute maps only
        /// black and white; any other value leaves TextColor unchanged. Returns true on every path.
        /// </summary>
        private bool getAttrCircleLayoutCommon(ref CXmlElment xmlElment, XmlNode node)
        {
            if (xmlElment.Type == "circle_layout_btn")
            {
                if (checkAttrExist(node, "image", false) == true)
                {
                    xmlElment.Image = node.Attributes["image"].Value;
                }
                if (checkAttrExist(node, "image1", false) == true)
                {
                    xmlElment.Image1 = node.Attributes["image1"].Value;
                }
                if (checkAttrExist(node, "text", false) == true)
                {
                    xmlElment.Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(node.Attributes["text"].Value, VirtualRemoteTextResources.Resources.Culture);
                }
                if (checkAttrExist(node, "color", false) == true)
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
        /// Runs right after getTypes and before any attribute is read, so every value set here is a
        /// fallback that later readers may override. Square image and button sizes are 9 units, or
        /// 8 in the option view, and portrait sizes are 6.
        /// </summary>
        private void setDefaultBtnElm(ref CXmlElment xmlElment)
        {
            xmlElment.ImageWidth = 9;
            xmlElment.ImageHeight = 9;
            xmlElment.Scale = "1.0";
            xmlElment.Width = 9;
            xmlElment.Height = 9;
            if (xmlElment.Type == null)
            {
                xmlElment.Type = "image_change_btn";
            }
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                xmlElment.ImageWidth = 8;
                xmlElment.ImageHeight = 8;
                xmlElment.Width = 8;
                xmlElment.Height = 8;
                xmlElment.Scale = "1.0";
            }
            xmlElment.PotriateWidth = 6;
            xmlElment.PotriateHeight = 6;
            CommLogger.Error("Type is: " + xmlElment.Name + " " + xmlElment.Type);
        }

        /// <summary>
        /// Runs last among the readers in getAttrs, so values here override those from getBtnInfo
        /// and getCircleBtnInfo. Example: text_size="24" on the layout child replaces the 20
        /// default that getBtnInfo sets when its own node has no text_size.
        /// </summary>
        private void getAttrsOtherCommon(ref CXmlElment xmlElment, XmlNode node)
        {
            // getAttrCircleLayoutCommon returns true on every path, so the reads below always run
            // after it.
            if (getAttrCircleLayoutCommon(ref xmlElment, node) == false)
                return;

            if (checkAttrExist(node, "image_width", false) == true)
            {
                xmlElment.ImageWidth = System.Convert.ToInt32(node.Attributes["image_width"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(node, "image_height", false) == true)
            {
                xmlElment.ImageHeight = System.Convert.ToInt32(node.Attributes["image_height"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(node, "text_height", false) == true)
            {
                xmlElment.TextHeight = System.Convert.ToInt32(node.Attributes["text_height"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(node, "text_width", false) == true)
            {
                xmlElment.TextWidth = System.Convert.ToInt32(node.Attributes["text_width"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(node, "text_size", false) == true)
            {
                xmlElment.TextSize = System.Convert.ToInt32(node.Attributes["text_size"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(node, "attr", false) == true)
            {
                xmlElment.Attr = node.Attributes["attr"].Value;
            }
            if (checkAttrExist(node, "equal", false) == true)
            {
                xmlElment.Equal = node.Attributes["equal"].Value;
            }
            if (checkAttrExist(node, "scale", false) == true)
            {
                xmlElment.Scale = node.Attributes["scale"].Value;
            }
        }
        /// <summary>
        /// For non-circle layouts the type starts as BtnTypeImgChg, becomes BtnTypeLine for a child
        /// named BtnLine, and a type attribute on the child overrides both; getBtnInfo may override
        /// it again from the definition element. In circle layouts every child becomes
        /// BtnTypeCircleLayout and any type attribute is ignored.
        /// </summary>
        private void getTypes(ref CXmlElment xmlElment, XmlNode node, string layoutType)
        {
            if (layoutType != "circle")
            {
                xmlElment.Type = ResourceDef.BtnTypeImgChg;
                if (xmlElment.Name == ResourceDef.BtnLine)
                    xmlElment.Type = ResourceDef.BtnTypeLine;
                if (checkAttrExist(node, "type", false) == true)
                {
                    xmlElment.Type = node.Attributes["type"].Value;
                    CommLogger.Error("---------------------------------" + xmlElment.Type);
                }
            }
            else
            {
                xmlElment.Type = ResourceDef.BtnTypeCircleLayout; //Circle Layout button
            }
        }
        /// <summary>
        /// Every element is appended to the list, lines included; only non-line names go into the
        /// dictionary, and a name already present keeps its first element. The button count covers
        /// just the eight listed types.
        /// </summary>
        private void getAttrsAddDicAndNum(ref CXmlElment xmlElment, XmlNode node)
        {
            nodeArrList.Add(xmlElment);
            if (xmlElment.Type != ResourceDef.BtnTypeLine)
            {
                if (!xmlBtnNameElmentDictionary.ContainsKey(xmlElment.Name))
                {
                    xmlBtnNameElmentDictionary.Add(xmlElment.Name, xmlElment);
                }
            }
            if (xmlElment.Type == ResourceDef.BtnTypeTitle ||
                        xmlElment.Type == ResourceDef.BtnTypeImg ||
                        xmlElment.Type == ResourceDef.BtnTypeImgChg ||
                        xmlElment.Type == ResourceDef.BtnTypeCheckDone ||
                        xmlElment.Type == ResourceDef.BtnTypeImgAction ||
                        xmlElment.Type == ResourceDef.BtnTypeImgTitle ||
                        xmlElment.Type == ResourceDef.BtnTypeDone ||
                        xmlElment.Type == ResourceDef.BtnTypeImgCHTitle)
            {
                totalButtonNumber++;
            }
        }

        /// <summary>
        /// Returns true, meaning reject, only for a line whose previous accepted element is also a
        /// line, or for a line arriving while the list is empty. Example: children A, line, line, B
        /// give the list A, line, B; a layout that starts with a line drops that leading line.
        /// </summary>
        private bool checkDuplicateLines(string name)
        {
            if (name == ResourceDef.BtnLine)
            {
                int linenodelen = NodeList.Count;
                if (linenodelen == 0)
                    return true;
                CXmlElment lastElm = (CXmlElment)(NodeList[linenodelen - 1]);
                CommLogger.Error(string.Format("{0} {1}", NodeList.Count, lastElm.Name));
                if (lastElm.Name == ResourceDef.BtnLine)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the layoutType field rather than a parameter; getLayoutNodeAttr sets that field
        /// before passing the same value to getAttrs, so both agree during parsing.
        /// </summary>
        private void getCircleBtnInfo(ref CXmlElment xmlElment)
        {
            if (layoutType == "circle")
            {
                // Searches the whole document for elements whose tag equals the button name, the
                // same lookup getBtnInfo uses for rectangle layouts.
                XmlNodeList nodeList = doc?.GetElementsByTagName(xmlElment.Name);
                if (nodeList == null)
                {
                    CommLogger.Error("Please check xml " + xmlElment.Name + " tag!");
                    return;
                }
                if (checkXmlNodeListExist(nodeList, true) == false)
                    return;
                // Each matching element writes into the same object, so for any attribute found in
                // several elements the last one in document order wins. Attr is reset to
                // "send_exit" for each element before its own attr is read.
                foreach (XmlNode curNode in nodeList)
                {
                    xmlElment.Attr = "send_exit";
                    if (checkAttrExist(curNode, "attr", false) == true)
                    {
                        xmlElment.Attr = curNode.Attributes["attr"].Value;
                    }
                    if (checkAttrExist(curNode, "equal", false) == true)
                    {
                        xmlElment.Equal = curNode.Attributes["equal"].Value;
                    }
                    if (checkAttrExist(curNode, "title", false) == true)
                    {
                        xmlElment.Title = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["title"].Value, VirtualRemoteTextResources.Resources.Culture);
                    }
                    if (checkAttrExist(curNode, "tts", false) == true)
                    {
                        xmlElment.Tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["tts"].Value, VirtualRemoteTextResources.Resources.Culture);
                    }
                    if (checkAttrExist(curNode, "text_width", false) == true)
                    {
                        xmlElment.TextWidth = System.Convert.ToInt32(curNode.Attributes["text_width"].Value, CultureInfo.InvariantCulture);
                    }
                    if (checkAttrExist(curNode, "text_height", false) == true)
                    {
                        xmlElment.TextHeight = System.Convert.ToInt32(curNode.Attributes["text_height"].Value, CultureInfo.InvariantCulture);
                    }
                    if (checkAttrExist(curNode, "image_width", false) == true)
                    {
                        xmlElment.ImageWidth = System.Convert.ToInt32(curNode.Attributes["image_width"].Value, CultureInfo.InvariantCulture);
                    }
                    CommLogger.Error("---------------------" + curNode.Name + "----------------");
                    if (checkAttrExist(curNode, "hightlight_img", false) == true)
                    {
                        CommLogger.Error("---------------------" + curNode.Name + "----------------");
                        xmlElment.HightlightImage = curNode.Attributes["hightlight_img"].Value;
                    }
                    if (checkAttrExist(curNode, "hightlight_img1", false) == true)
                    {
                        xmlElment.HightlightImage1 = curNode.Attributes["hightlight_img1"].Value;
                    }
                    if (checkAttrExist(curNode, "image_height", false) == true)
                    {
                        xmlElment.ImageHeight = System.Convert.ToInt32(curNode.Attributes["image_height"].Value, CultureInfo.InvariantCulture);
                    }
                    getAttrsCommonXYSize(ref xmlElment, curNode);
                    getAttrCircleLayoutCommon(ref xmlElment, curNode);
                }
            }
        }
        /// <summary>
        /// Builds one element from a layout child in a fixed order: reject nameless nodes, repeated
        /// lines and disused keys, set type and defaults, read the definition element, then the
        /// child's own attributes, and finally store it. Returning false only skips this child;
        /// getLayoutNodeAttr continues with the next one.
        /// </summary>
        private bool getAttrs(XmlNode node, string layoutType)
        {
            if (checkAttrExist(node, "name", true) == false)
                return false;
            if (checkDuplicateLines(node.Attributes["name"].Value) == true)
            {
                CommLogger.Error("Duplicate Lines, Check Xml Just to make sure Not duplicate is OK!");
                return false;
            }

            // Lines are never checked against the disused-key list. If the skipped key is the
            // highlight, the flag makes checkHighLight move the highlight to the first button,
            // which is why highLight must already be read by getLayoutAttr.
            if ((node.Attributes["name"].Value != ResourceDef.BtnLine) && (KeyPadCheck.CheckDisusedKeys(node.Attributes["name"].Value, false) == true))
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
            setDefaultBtnElm(ref xmlElment);
            // Rectangle-style layouts take their details from the definition element and side
            // widths, tips and titles from the child; a definition without an image, or without
            // image1 for most types, rejects the child.
            if (layoutType != "circle")
            {
                if (getBtnInfo(ref xmlElment) == false)
                    return false;
                if (getAttrsBlank(ref xmlElment, node) == false)
                    return false;
                if (getTips(ref xmlElment, node) == false)
                    return false;
                if (getAttrsImageTitleBtn(ref xmlElment, node) == false)
                    return false;
            }
            // Does nothing unless the layout is circle, where it replaces the getBtnInfo step.
            getCircleBtnInfo(ref xmlElment);
            // Read after the definition element so positions and sizes written on the layout child
            // override those from the definition.
            getAttrsCommonXYSize(ref xmlElment, node);
            getAttrsOtherCommon(ref xmlElment, node);
            //Add all node to nodeArrList
            getAttrsAddDicAndNum(ref xmlElment, node);
            return true;
        }

        /// <summary>
        /// Only for rectangle layouts. A leading Done button is skipped for the first button and a
        /// trailing Done for the last; a trailing line is removed from the list and from
        /// lineNumber. Example: Done, A, line, B, line gives first A, last B, a four-item list and
        /// lineNumber 1. An empty list, or a list holding only Done, makes the index reads throw.
        /// </summary>
        private void getFirstLastBtn()
        {
            if (layoutType == "rectangle")
            {
                int linenodelen = NodeList.Count;
                CXmlElment xmlElment = (CXmlElment)(NodeList[0]);
                if (xmlElment.Name == ResourceDef.BtnDone)
                {
                    xmlElment = (CXmlElment)(NodeList[1]);
                }
                CXmlElment lastXmlElment = (CXmlElment)(NodeList[linenodelen - 1]);
                if (lastXmlElment.Name == ResourceDef.BtnDone)
                {
                    lastXmlElment = (CXmlElment)(NodeList[linenodelen - 2]);
                }
                //Remove the last line
                else if (lastXmlElment.Name == ResourceDef.BtnLine)
                {
                    lastXmlElment = (CXmlElment)(NodeList[linenodelen - 2]);
                    NodeList.RemoveAt(linenodelen - 1);
                    lineNumber--;
                }

                firstBtn = xmlElment.Name;
                lastBtn = lastXmlElment.Name;
                
                CommLogger.Debug("Get First and Last Btn: " + firstBtn + ", " + lastBtn);
            }

        }

        /// <summary>
        /// Picks a localized default announcement for the current view and adds a trailing comma.
        /// For any view type not listed, tts keeps its earlier value and only a log line is
        /// written.
        /// </summary>
        private void setLayoutDefaultTTs()
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_ON_SCREEN_COLOR_PAD_GUIDE_NUM", VirtualRemoteTextResources.Resources.Culture) + ",";
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_VG_ON_SCRREN_NUMBER_PAD", VirtualRemoteTextResources.Resources.Culture) + ",";
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_ON_SCREEN_CHANNEL_PAD", VirtualRemoteTextResources.Resources.Culture) + ",";
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_ON_SCREEN_OPTION_PAD", VirtualRemoteTextResources.Resources.Culture) + ",";
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ONSCREENREMOTE_PLAY_BACK_SELECT_MSG", VirtualRemoteTextResources.Resources.Culture) + ",";
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_ONSCREEN_SECURE_INPUT_EXAMPLE_MSG", VirtualRemoteTextResources.Resources.Culture) + ",";
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_VOLUME)
            {
                tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString("BDP_SID_ONSCREEN_REMOTE_VOLUME_CONTROL_METHOD_MSG", VirtualRemoteTextResources.Resources.Culture) + ",";
            }
            else
            {
                CommLogger.Error(string.Format("Default tts Layout type: {0}", ViewTypes.viewType));
            }

        }

        /// <summary>
        /// Reads the attributes of the Layout element whose name matches, setting layout type,
        /// highlight, first and last buttons, displayDone, circle data and tts. Every Layout
        /// element visited must have a name, even one that does not match, or the method returns
        /// false. If several share the name, each is processed and the last wins.
        /// </summary>
        private bool getLayoutAttr(string loadLayoutName)
        {
            XmlNodeList nodeList = doc?.GetElementsByTagName("Layout");
            if (nodeList == null)
            {
                CommLogger.Error("Please check xml Layout tag!");
                return false;
            }
            if (checkXmlNodeListExist(nodeList, false) == false)
                return false;
            bool hitFlag = false;
            // Called before the loop so a layout-level tts attribute, read later, replaces this
            // default.
            setLayoutDefaultTTs();
            foreach (XmlNode curNode in nodeList)
            {
                if (checkAttrExist(curNode, "name", true) == false)
                    return false;
                string layoutName = curNode.Attributes["name"].Value;
                if (layoutName == loadLayoutName)
                {
                    // Reset for each match so a type from an earlier layout cannot carry over.
                    layoutType = "rectangle";
                    if (checkAttrExist(curNode, "type", false) == true)
                    {
                        layoutType = curNode.Attributes["type"].Value;
                    }
                    if (checkAttrExist(curNode, "highlight", false) == true)
                    {
                        highLight = curNode.Attributes["highlight"].Value;
                    }
                    if (layoutType != "circle")
                    {
                        if (checkAttrExist(curNode, "first", false) == true)
                        {
                            firstBtn = curNode.Attributes["first"].Value;
                        }
                        if (checkAttrExist(curNode, "last", false) == true)
                        {
                            lastBtn = curNode.Attributes["last"].Value;
                        }
                        // Done is shown by default except in the option view; a displayDone
                        // attribute decides outright, with only "true" meaning shown. Example:
                        // displayDone="yes" hides it.
                        displayDone = true;
                        if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
                        {
                            displayDone = false;
                        }
                        if (checkAttrExist(curNode, "displayDone", false) == true)
                        {
                            if (curNode.Attributes["displayDone"].Value == "true")
                                displayDone = true;
                            else
                                displayDone = false;
                        }
                        hitFlag = true;
                    }
                    else
                    {
                        // A fresh object is created for each circle match, so data from an earlier
                        // layout is not mixed in.
                        cLayout = new CircLayoutMv();
                        cLayout.Name = layoutName;
                        if (getCircleLayoutAttr(curNode) == false)
                            return false;
                        hitFlag = true;
                    }
                    //Layout's tts
                    if (checkAttrExist(curNode, "tts", false) == true)
                    {
                        tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["tts"].Value, VirtualRemoteTextResources.Resources.Culture);
                    }
                }
            }
            // A run that finds no matching name fails here, and OnStart stops before walking any
            // child nodes.
            if (hitFlag == false)
            {
                CommLogger.Error("No this Layout <" + loadLayoutName + "> in Xml file. Please check your xml file!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Action buttons need two more images, stored in Image1 and ImageFocus1; missing either
        /// rejects the button with a logged error. Other types pass unchanged.
        /// </summary>
        private bool getBtnActionImages(ref CXmlElment xmlElment, XmlNode curNode)
        {
            if (xmlElment.Type == ResourceDef.BtnTypeImgAction)
            {
                if (checkAttrExist(curNode, "image2", true) == false)
                    return false;
                xmlElment.Image1 = curNode.Attributes["image2"].Value;
                if (checkAttrExist(curNode, "image3", true) == false)
                    return false;
                xmlElment.ImageFocus1 = curNode.Attributes["image3"].Value;
            }
            return true;
        }
        /// <summary>
        /// Reads the type attribute without checking it, which holds here because getLayoutAttr
        /// calls this only after reading "circle" from that same attribute. The background and the
        /// four direction images plus Center are required; the others are optional.
        /// </summary>
        private bool getCircleLayoutAttr(XmlNode curNode)
        {
            if (curNode.Attributes["type"].Value == "circle")
            {
                if (checkAttrExist(curNode, "bg", true) == false)
                    return false;
                cLayout.Bg = curNode.Attributes["bg"].Value;
                if (checkAttrExist(curNode, "bg1", false) == true)
                {
                    cLayout.Bg1 = curNode.Attributes["bg1"].Value;
                }
                if (checkAttrExist(curNode, "bg2", false) == true)
                {
                    cLayout.Bg2 = curNode.Attributes["bg2"].Value;
                }
                if (checkAttrExist(curNode, "Center", true) == false)
                    return false;
                cLayout.Center = curNode.Attributes["Center"].Value;
                if (checkAttrExist(curNode, "Left", true) == false)
                    return false;
                cLayout.Left = curNode.Attributes["Left"].Value;
                if (checkAttrExist(curNode, "Right", true) == false)
                    return false;
                cLayout.Right = curNode.Attributes["Right"].Value;
                if (checkAttrExist(curNode, "Up", true) == false)
                    return false;
                cLayout.Up = curNode.Attributes["Up"].Value;
                if (checkAttrExist(curNode, "Down", true) == false)
                    return false;
                cLayout.Down = curNode.Attributes["Down"].Value;

                // Width and height default to 40 when the attributes are absent.
                cLayout.Width = 40;
                if (checkAttrExist(curNode, "width", false) == true)
                {
                    cLayout.Width = System.Convert.ToInt32(curNode.Attributes["width"].Value, CultureInfo.InvariantCulture);
                }
                cLayout.Height = 40;
                if (checkAttrExist(curNode, "height", false) == true)
                {
                    cLayout.Height = System.Convert.ToInt32(curNode.Attributes["height"].Value, CultureInfo.InvariantCulture);
                }

                if (checkAttrExist(curNode, "color_x", false) == true)
                {
                    cLayout.ColorPosX = System.Convert.ToInt32(curNode.Attributes["color_x"].Value, CultureInfo.InvariantCulture);
                }
                if (checkAttrExist(curNode, "color_y", false) == true)
                {
                    cLayout.ColorPosY = System.Convert.ToInt32(curNode.Attributes["color_y"].Value, CultureInfo.InvariantCulture);
                }
                if (checkAttrExist(curNode, "color_width", false) == true)
                {
                    cLayout.ColorWidth = System.Convert.ToInt32(curNode.Attributes["color_width"].Value, CultureInfo.InvariantCulture);
                }
                if (checkAttrExist(curNode, "color_height", false) == true)
                {
                    cLayout.ColorHeight = System.Convert.ToInt32(curNode.Attributes["color_height"].Value, CultureInfo.InvariantCulture);
                }

            }
            return true;
        }

        /// <summary>
        /// Fills a non-line button from every element whose tag equals its name; lines return true
        /// without a lookup. A name with no such element fails, and getAttrs then drops the button.
        /// With several matching elements, each writes in turn and the last wins.
        /// </summary>
        private bool getBtnInfo(ref CXmlElment xmlElment)
        {
            if (xmlElment.Name == ResourceDef.BtnLine)
                return true;
            XmlNodeList nodeList = doc?.GetElementsByTagName(xmlElment.Name);
            if (nodeList == null)
            {
                CommLogger.Error("Please check xml " + xmlElment.Name + " tag!");
                return false;
            }
            if (checkXmlNodeListExist(nodeList, true) == false)
                return false;
            foreach (XmlNode curNode in nodeList)
            {
                // The type can change here after setDefaultBtnElm already ran with the earlier
                // type, so defaults chosen by type use the type from getTypes.
                if (checkAttrExist(curNode, "type", false) == true)
                {
                    xmlElment.Type = curNode.Attributes["type"].Value;
                }
                // Title buttons other than Done get 8-unit image sizes, overriding the 9 from
                // setDefaultBtnElm.
                if ((xmlElment.Type == ResourceDef.BtnTypeImgTitle || xmlElment.Type == ResourceDef.BtnTypeImgCHTitle) && (xmlElment.Name != ResourceDef.BtnDone))
                {
                    xmlElment.ImageWidth = 8;
                    xmlElment.ImageHeight = 8;
                }
                if (checkAttrExist(curNode, "width", false) == true)
                {
                    xmlElment.Width = System.Convert.ToInt32(curNode.Attributes["width"].Value, CultureInfo.InvariantCulture);
                }
                if (checkAttrExist(curNode, "height", false) == true)
                {
                    xmlElment.Height = System.Convert.ToInt32(curNode.Attributes["height"].Value, CultureInfo.InvariantCulture);
                }
                // Attr falls back to "send_exit" for every definition element that has no attr
                // attribute.
                xmlElment.Attr = "send_exit";
                if (checkAttrExist(curNode, "attr", false) == true)
                {
                    xmlElment.Attr = curNode.Attributes["attr"].Value;
                }
                if (checkAttrExist(curNode, "equal", false) == true)
                {
                    xmlElment.Equal = curNode.Attributes["equal"].Value;
                }
                if (checkAttrExist(curNode, "image", true) == false)
                    return false;
                xmlElment.Image = curNode.Attributes["image"].Value;
                xmlElment.PlaneType = "Round";
                // A missing plane_type is logged as an error but does not fail; PlaneType then
                // stays "Round".
                if (checkAttrExist(curNode, "plane_type", true) == true)
                {
                    xmlElment.PlaneType = curNode.Attributes["plane_type"].Value;
                }

                if (checkAttrExist(curNode, "icon_preset", false) == true)
                {
                    xmlElment.IconPreset = curNode.Attributes["icon_preset"].Value;
                }

                if (checkAttrExist(curNode, "plane_preset", false) == true)
                {
                    xmlElment.PlanePreset = curNode.Attributes["plane_preset"].Value;
                }

                // FocusScale defaults to 1.26; the attribute is parsed with the invariant culture,
                // so "1.3" reads the same on every device locale.
                xmlElment.FocusScale = 1.26f;
                if (checkAttrExist(curNode, "focus_scale", false) == true)
                {
                    xmlElment.FocusScale = System.Convert.ToSingle(curNode.Attributes["focus_scale"].Value, CultureInfo.InvariantCulture);
                }

                if (checkAttrExist(curNode, "title", false) == true)
                {
                    xmlElment.Title = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["title"].Value, VirtualRemoteTextResources.Resources.Culture);
                }
                // The mixtitle string is appended after a space. Example: title resolving to A and
                // mixtitle resolving to B give "A B"; without a title the result starts with the
                // space.
                if (checkAttrExist(curNode, "mixtitle", false) == true)
                {
                    xmlElment.Title = xmlElment.Title + " " + VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["mixtitle"].Value, VirtualRemoteTextResources.Resources.Culture);
                }
                if (checkAttrExist(curNode, "text", false) == true)
                {
                    xmlElment.Text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["text"].Value, VirtualRemoteTextResources.Resources.Culture);
                }
                if (checkAttrExist(curNode, "text1", false) == true)
                {
                    xmlElment.Text1 = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["text1"].Value, VirtualRemoteTextResources.Resources.Culture);
                }
                if (checkAttrExist(curNode, "tts", false) == true)
                {
                    xmlElment.Tts = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["tts"].Value, VirtualRemoteTextResources.Resources.Culture);
                }
                // Every type except image title and circle layout must supply image1 as the focus
                // image; without it the button is rejected.
                if (xmlElment.Type != ResourceDef.BtnTypeImgTitle && xmlElment.Type != ResourceDef.BtnTypeCircleLayout)
                {
                    if (checkAttrExist(curNode, "image1", true) == false)
                        return false;
                    xmlElment.ImageFocus = curNode.Attributes["image1"].Value;
                }

                if (getBtnActionImages(ref xmlElment, curNode) == false)
                    return false;
                // Text height, width and size default to 5, 40 and 20 for each definition element;
                // getAttrsOtherCommon may still override them from the layout child.
                xmlElment.TextHeight = 5;
                if (checkAttrExist(curNode, "text_height", false) == true)
                {
                    xmlElment.TextHeight = System.Convert.ToInt32(curNode.Attributes["text_height"].Value, CultureInfo.InvariantCulture);
                }
                xmlElment.TextWidth = 40;
                if (checkAttrExist(curNode, "text_width", false) == true)
                {
                    xmlElment.TextWidth = System.Convert.ToInt32(curNode.Attributes["text_width"].Value, CultureInfo.InvariantCulture);
                }
                xmlElment.TextSize = 20;
                if (checkAttrExist(curNode, "text_size", false) == true)
                {
                    xmlElment.TextSize = System.Convert.ToInt32(curNode.Attributes["text_size"].Value, CultureInfo.InvariantCulture);
                }
            }
            return true;
        }
        /// <summary>
        /// Walks the children of the matching Layout element and hands each to getAttrs. It sets
        /// layoutType only when the type attribute exists, relying on getLayoutAttr having already
        /// reset it to rectangle for this name. It returns true even when every child was rejected.
        /// </summary>
        private bool getLayoutNodeAttr(string loadLayoutName)
        {
            XmlNodeList nodeList = doc?.GetElementsByTagName("Layout");
            if (nodeList == null)
            {
                CommLogger.Error("Please check xml Layout tag!");
                return false;
            }
            if (checkXmlNodeListExist(nodeList, false) == false)
                return false;
            foreach (XmlNode curNode in nodeList)
            {
                if (checkAttrExist(curNode, "name", true) == false)
                    return false;
                string layoutName = curNode.Attributes["name"].Value;
                if (layoutName == loadLayoutName)
                {
                    if (checkAttrExist(curNode, "type", false) == true)
                    {
                        layoutType = curNode.Attributes["type"].Value;
                    }
                    // Comment nodes also appear here; they have no attributes, so getAttrs logs
                    // them and skips them like any other rejected child.
                    XmlNodeList childNodeList = curNode.ChildNodes;
                    foreach (XmlNode curChildNode in childNodeList)
                    {
                        if (getAttrs(curChildNode, layoutType) == false)
                            continue;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// The three background images are required; the input box image and its size are optional
        /// and stay null or zero.
        /// </summary>
        private bool getBGImageAttr(XmlNode resNode)
        {
            if (checkAttrExist(resNode, "image", true) == false)
                return false;
            xmlBackGround.Image = resNode.Attributes["image"].Value;
            if (checkAttrExist(resNode, "image1", true) == false)
                return false;
            xmlBackGround.Image1 = resNode.Attributes["image1"].Value;
            if (checkAttrExist(resNode, "image2", true) == false)
                return false;
            xmlBackGround.Image2 = resNode.Attributes["image2"].Value;
            if (checkAttrExist(resNode, "inputbox", false) == true)
            {
                xmlBackGround.ImageInput = resNode.Attributes["inputbox"].Value;
            }
            if (checkAttrExist(resNode, "input_width", false) == true)
            {
                xmlBackGround.InputWidth = System.Convert.ToInt32(resNode.Attributes["input_width"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "input_height", false) == true)
            {
                xmlBackGround.InputHeight = System.Convert.ToInt32(resNode.Attributes["input_height"].Value, CultureInfo.InvariantCulture);
            }
            return true;
        }
        /// <summary>
        /// All six main-layout values are required, and the first missing one stops the read.
        /// RotScale is parsed as a float with the invariant culture.
        /// </summary>
        private bool getBGMainLayoutInfo(XmlNode resNode)
        {
            if (checkAttrExist(resNode, "MainBottomPosY", true) == false)
                return false;
            xmlBackGround.MainBottomPosY = System.Convert.ToInt32(resNode.Attributes["MainBottomPosY"].Value, CultureInfo.InvariantCulture);
            if (checkAttrExist(resNode, "MainTopPosY", true) == false)
                return false;
            xmlBackGround.MainTopPosY = System.Convert.ToInt32(resNode.Attributes["MainTopPosY"].Value, CultureInfo.InvariantCulture);
            if (checkAttrExist(resNode, "MainWidth", true) == false)
                return false;
            xmlBackGround.MainWidth = System.Convert.ToInt32(resNode.Attributes["MainWidth"].Value, CultureInfo.InvariantCulture);
            if (checkAttrExist(resNode, "MainHeight", true) == false)
                return false;
            xmlBackGround.MainHeight = System.Convert.ToInt32(resNode.Attributes["MainHeight"].Value, CultureInfo.InvariantCulture);
            if (checkAttrExist(resNode, "RotScale", true) == false)
                return false;
            xmlBackGround.RotScale = System.Convert.ToSingle(resNode.Attributes["RotScale"].Value, CultureInfo.InvariantCulture);

            if (checkAttrExist(resNode, "toggle_height", true) == false)
                return false;
            xmlBackGround.toggle_height = System.Convert.ToInt32(resNode.Attributes["toggle_height"].Value, CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// All three sub-layout sizes are required, checked in this order.
        /// </summary>
        private bool getBGSubLayoutInfo(XmlNode resNode)
        {
            if (checkAttrExist(resNode, "SubDoneHeight", true) == false)
                return false;
            xmlBackGround.SubDoneHeight = System.Convert.ToInt32(resNode.Attributes["SubDoneHeight"].Value, CultureInfo.InvariantCulture);
            if (checkAttrExist(resNode, "SubNumberHeight", true) == false)
                return false;
            xmlBackGround.SubNumberHeight = System.Convert.ToInt32(resNode.Attributes["SubNumberHeight"].Value, CultureInfo.InvariantCulture);
            if (checkAttrExist(resNode, "SubWidth", true) == false)
                return false;
            xmlBackGround.SubWidth = System.Convert.ToInt32(resNode.Attributes["SubWidth"].Value, CultureInfo.InvariantCulture);
            return true;
        }
        /// <summary>
        /// Every animation value is required. Note the attribute names LandMvAniPix and
        /// LandMvAniPix1 start with a capital letter while the fields they fill do not.
        /// </summary>
        private bool getBGAnimationInfo(XmlNode resNode)
        {
            if (false == checkAttrExist(resNode, "AniDur", true))
                return false;
            xmlBackGround.AniDur = System.Convert.ToInt32(resNode.Attributes["AniDur"].Value, CultureInfo.InvariantCulture);
            if (false == checkAttrExist(resNode, "mvAniDur", true))
                return false;
            xmlBackGround.mvAniDur = System.Convert.ToInt32(resNode.Attributes["mvAniDur"].Value, CultureInfo.InvariantCulture);
            if (false == checkAttrExist(resNode, "mvAniPix", true))
                return false;
            xmlBackGround.mvAniPix = System.Convert.ToInt32(resNode.Attributes["mvAniPix"].Value, CultureInfo.InvariantCulture);
            if (false == checkAttrExist(resNode, "LandMvAniPix", true))
                return false;
            xmlBackGround.landMvAniPix = System.Convert.ToInt32(resNode.Attributes["LandMvAniPix"].Value, CultureInfo.InvariantCulture);
            if (false == checkAttrExist(resNode, "mvAniPix1", true))
                return false;
            xmlBackGround.mvAniPix1 = System.Convert.ToInt32(resNode.Attributes["mvAniPix1"].Value, CultureInfo.InvariantCulture);
            if (false == checkAttrExist(resNode, "LandMvAniPix1", true))
                return false;
            xmlBackGround.landMvAniPix1 = System.Convert.ToInt32(resNode.Attributes["LandMvAniPix1"].Value, CultureInfo.InvariantCulture);
            if (false == checkAttrExist(resNode, "mvAniStep", true))
                return false;
            xmlBackGround.mvAniStep = System.Convert.ToInt32(resNode.Attributes["mvAniStep"].Value, CultureInfo.InvariantCulture);
            return true;
        }
        /// <summary>
        /// Creates the guide before the loop, so a missing required attribute returns false and
        /// leaves a partly filled guide in xmlMutiGuide. With several MutiGuide elements the last
        /// complete one wins for each value. Unlike getVoiceGuide it also reads the optional second
        /// text and color.
        /// </summary>
        private bool getVoiceMutiGuide()
        {
            XmlNodeList nodeList = doc?.GetElementsByTagName("MutiGuide");
            if (nodeList == null)
            {
                CommLogger.Error("Please check xml MutiGuide tag!");
                return false;
            }
            if (checkXmlNodeListExist(nodeList, false) == false)
                return false;
            xmlMutiGuide = new Guide();
            foreach (XmlNode curNode in nodeList)
            {
                if (checkAttrExist(curNode, "image", true) == false)
                    return false;
                xmlMutiGuide.image = curNode.Attributes["image"].Value;
                if (checkAttrExist(curNode, "height", true) == false)
                    return false;
                xmlMutiGuide.height = System.Convert.ToInt32(curNode.Attributes["height"].Value, CultureInfo.InvariantCulture);
                if (checkAttrExist(curNode, "text", true) == false)
                    return false;
                xmlMutiGuide.text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["text"].Value, VirtualRemoteTextResources.Resources.Culture);
                if (checkAttrExist(curNode, "color", true) == false)
                    return false;
                // Only white and blue are mapped, with blue becoming Color.Cyan; any other value
                // leaves the color unset.
                if (curNode.Attributes["color"].Value == "white")
                    xmlMutiGuide.color = Color.White;
                else if (curNode.Attributes["color"].Value == "blue")
                    xmlMutiGuide.color = Color.Cyan;
                if (checkAttrExist(curNode, "text1", false) == true)
                {
                    xmlMutiGuide.text1 = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["text1"].Value, VirtualRemoteTextResources.Resources.Culture);
                }
                if (checkAttrExist(curNode, "color1", false) == true)
                {
                    if (curNode.Attributes["color1"].Value == "white")
                        xmlMutiGuide.color1 = Color.White;
                    else if (curNode.Attributes["color1"].Value == "blue")
                        xmlMutiGuide.color1 = Color.Cyan;
                }
                if (checkAttrExist(curNode, "font", true) == false)
                    return false;
                xmlMutiGuide.font = curNode.Attributes["font"].Value;
                if (checkAttrExist(curNode, "size", true) == false)
                    return false;
                xmlMutiGuide.size = System.Convert.ToInt32(curNode.Attributes["size"].Value, CultureInfo.InvariantCulture);
                if (checkAttrExist(curNode, "size1", true) == false)
                    return false;
                xmlMutiGuide.size1 = System.Convert.ToInt32(curNode.Attributes["size1"].Value, CultureInfo.InvariantCulture);
            }
            return true;
        }
        /// <summary>
        /// Same shape as getVoiceMutiGuide for the SingleGuide element, without the second text and
        /// color; a failure also leaves a partly filled guide in xmlGuide.
        /// </summary>
        private bool getVoiceGuide()
        {
            XmlNodeList nodeList = doc?.GetElementsByTagName("SingleGuide");
            if (nodeList == null)
            {
                CommLogger.Error("Please check xml SingleGuide tag!");
                return false;
            }
            if (checkXmlNodeListExist(nodeList, false) == false)
                return false;
            xmlGuide = new Guide();
            foreach (XmlNode curNode in nodeList)
            {
                if (checkAttrExist(curNode, "image", true) == false)
                    return false;
                xmlGuide.image = curNode.Attributes["image"].Value;
                if (checkAttrExist(curNode, "height", true) == false)
                    return false;
                xmlGuide.height = System.Convert.ToInt32(curNode.Attributes["height"].Value, CultureInfo.InvariantCulture);
                if (checkAttrExist(curNode, "text", true) == false)
                    return false;
                xmlGuide.text = VirtualRemoteTextResources.Resources.ResourceManager.GetString(curNode.Attributes["text"].Value, VirtualRemoteTextResources.Resources.Culture);
                if (checkAttrExist(curNode, "color", true) == false)
                    return false;
                if (curNode.Attributes["color"].Value == "white")
                    xmlGuide.color = Color.White;
                else if (curNode.Attributes["color"].Value == "blue")
                    xmlGuide.color = Color.Cyan;
                if (checkAttrExist(curNode, "font", true) == false)
                    return false;
                xmlGuide.font = curNode.Attributes["font"].Value;
                if (checkAttrExist(curNode, "size", true) == false)
                    return false;
                xmlGuide.size = System.Convert.ToInt32(curNode.Attributes["size"].Value, CultureInfo.InvariantCulture);
                if (checkAttrExist(curNode, "size1", true) == false)
                    return false;
                xmlGuide.size1 = System.Convert.ToInt32(curNode.Attributes["size1"].Value, CultureInfo.InvariantCulture);
            }
            return true;
        }
        /// <summary>
        /// Every attribute is optional, so this always returns true; absent ones keep the value
        /// already in the object.
        /// </summary>
        private bool getSettingLayoutAttr(XmlNode resNode)
        {
            if (checkAttrExist(resNode, "switch_height", false) == true)
            {
                settingLayout.SwitchHeight = System.Convert.ToInt32(resNode.Attributes["switch_height"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "setting_height", false) == true)
            {
                settingLayout.SettingHeight = System.Convert.ToInt32(resNode.Attributes["setting_height"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "baseWidth", false) == true)
            {
                settingLayout.BaseWidth = System.Convert.ToInt32(resNode.Attributes["baseWidth"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "item_width", false) == true)
            {
                settingLayout.ItemWidth = System.Convert.ToInt32(resNode.Attributes["item_width"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "item_height", false) == true)
            {
                settingLayout.ItemHeight = System.Convert.ToInt32(resNode.Attributes["item_height"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "item_gap", false) == true)
            {
                settingLayout.ItemGap = System.Convert.ToInt32(resNode.Attributes["item_gap"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "upArrowWidth", false) == true)
            {
                settingLayout.UpArrowWidth = System.Convert.ToInt32(resNode.Attributes["upArrowWidth"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "ItemTileBasicWidth", false) == true)
            {
                settingLayout.ItemTileBasicWidth = System.Convert.ToInt32(resNode.Attributes["ItemTileBasicWidth"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "ItemIconWidth", false) == true)
            {
                settingLayout.ItemIconWidth = System.Convert.ToInt32(resNode.Attributes["ItemIconWidth"].Value, CultureInfo.InvariantCulture);
            }
            return true;
        }
        /// <summary>
        /// Creates a new object on each call so values from the previous OnStart do not remain;
        /// fails only when the document is missing or has no SettingLayout element.
        /// </summary>
        private bool getSettingLayout()
        {
            XmlNodeList nodeList = doc?.GetElementsByTagName("SettingLayout");
            if (nodeList == null)
            {
                CommLogger.Error("Please check xml SettingLayout tag!");
                return false;
            }
            if (checkXmlNodeListExist(nodeList, false) == false)
                return false;
            settingLayout = new SettingLayout();
            foreach (XmlNode curNode in nodeList)
            {
                if (getSettingLayoutAttr(curNode) == false)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// All attributes are optional. The XML names NumberHeight and ItemTileBsicWidth fill the
        /// fields NumbaerHeight and ItemTileBasicWidth, so the attribute names must be written
        /// exactly as checked here.
        /// </summary>
        private bool getChannelLayoutAttr(XmlNode resNode)
        {
            if (checkAttrExist(resNode, "MainBoardHeight", false) == true)
            {
                channelLayout.MainBoardHeight = System.Convert.ToInt32(resNode.Attributes["MainBoardHeight"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "NumberHeight", false) == true)
            {
                channelLayout.NumbaerHeight = System.Convert.ToInt32(resNode.Attributes["NumberHeight"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "ListHeight", false) == true)
            {
                channelLayout.ListHeight = System.Convert.ToInt32(resNode.Attributes["ListHeight"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "ArrowHeight", false) == true)
            {
                channelLayout.ArrowHeight = System.Convert.ToInt32(resNode.Attributes["ArrowHeight"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "ItemTileBsicWidth", false) == true)
            {
                channelLayout.ItemTileBasicWidth = System.Convert.ToInt32(resNode.Attributes["ItemTileBsicWidth"].Value, CultureInfo.InvariantCulture);
            }
            if (checkAttrExist(resNode, "displayDone", false) == true)
            {
                channelLayout.DisplayDone = resNode.Attributes["displayDone"].Value; // "channel"
            }
            if (checkAttrExist(resNode, "displayToggle", false) == true)
            {

                channelLayout.DisplayToggle = resNode.Attributes["displayToggle"].Value; //channel
            }
            return true;
        }
        /// <summary>
        /// Like getSettingLayout: a new object per call, false only for a missing document or no
        /// ChannelLayout element.
        /// </summary>
        private bool getChannelLayout()
        {
            XmlNodeList nodeList = doc?.GetElementsByTagName("ChannelLayout");
            if (nodeList == null)
            {
                CommLogger.Error("Please check xml ChannelLayout tag!");
                return false;
            }
            if (checkXmlNodeListExist(nodeList, false) == false)
                return false;
            channelLayout = new ChannelLayout();
            foreach (XmlNode curNode in nodeList)
            {
                if (getChannelLayoutAttr(curNode) == false)
                    return false;
            }
            return true;

        }

        /// <summary>
        /// Creates a new background object, then reads each Bg element in four groups: images, main
        /// layout, sub layout and animation. The first missing required attribute ends the read
        /// with false.
        /// </summary>
        private bool getBackGround()
        {
            XmlNodeList nodeList = doc?.GetElementsByTagName("Bg");
            if (nodeList == null)
            {
                CommLogger.Error("Please check xml ChannelLayout tag!");
                return false;
            }
            if (checkXmlNodeListExist(nodeList, false) == false)
                return false;
            xmlBackGround = new BackGround();
            foreach (XmlNode curNode in nodeList)
            {
                if (getBGImageAttr(curNode) == false)
                    return false;
                if (getBGMainLayoutInfo(curNode) == false)
                    return false;

                if (getBGSubLayoutInfo(curNode) == false)
                    return false;
                if (getBGAnimationInfo(curNode) == false)
                    return false;

            }
            return true;
        }
        #endregion

        /// <summary>
        /// Must run before OnStart, because every reader there looks up elements in the document
        /// loaded here. Returns false when the file is missing or cannot be parsed.
        /// </summary>
        public bool OnInit()
        {
            CommLogger.Error("OnInit");
            string path = xmlPath;
            path += xmlNormalName;
            CommLogger.Error("Loading Xml file: " + path + "!");
            if (loadXml(path) == false)
            {
                CommLogger.Error("Loading " + path + " file!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// If the Highlight Key is a disused key,
        /// Then set Highlight is first btn
        /// </summary>
        private void checkHighLight()
        {
            // Runs after getFirstLastBtn, so the replacement is the computed first button rather
            // than the first attribute.
            if (isCheckHighlight)
            {
                highLight = firstBtn;
            }
        }

        /// <summary>
        /// Rebuilds all results for the current view. Background and setting data are always read;
        /// setting and switch pads stop there. Other pads also read channel data and the named
        /// layout, in the order getLayoutAttr, getLayoutNodeAttr, getFirstLastBtn, checkHighLight,
        /// because each step uses fields set by the one before. Numeric attributes are parsed with
        /// Convert, which throws on non-numeric or out-of-range text, and nothing here catches it.
        /// </summary>
        public bool OnStart()
        {
            // Clears the collections and counters before any parsing, so results from the previous
            // layout are never mixed into the new one.
            Destory();
            lineNumber = 0;
            totalButtonNumber = 0;
            tipsCnt = 0;
            isCheckHighlight = false;

            if (getImageUrl() == false)
                return false;

            if (getBackGround() == false)
                return false;

            if (getSettingLayout() == false)
                return false;

            // Setting and switch pads need only the background and setting data, so the channel
            // and layout parsing below is skipped and the button results keep their cleared state.
            if (ViewTypes.realPadType != ResourceDef.LayoutSetting && ViewTypes.realPadType != ResourceDef.LayoutSwitch)
            {
                if (getChannelLayout() == false)
                    return false;

                // The layout attributes must come first: they set layoutType, highLight and
                // displayDone, which the child walk and the disused-key check depend on.
                if (getLayoutAttr(ViewTypes.KeyPadName) == false)
                    return false;
                if (getLayoutNodeAttr(ViewTypes.KeyPadName) == false)
                    return false;
                getFirstLastBtn();
                checkHighLight();

                CommLogger.Error("Loading Layout: " + ViewTypes.KeyPadName + " [" + highLight + ", " + firstBtn + ", " + lastBtn + "]!");
            }
            return true;
        }
    }
}
