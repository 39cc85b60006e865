/*
 * Reads three values from a package's tizen-manifest.xml with a forward-only XmlReader: the
 * api-version attribute of tv-info, and the text inside infolink and inside description. Any value
 * not found comes back as "-".
 */
using System;
using System.IO;
using System.Xml;

using Tizen;
using Tizen.Applications;

namespace AppInfoViewer
{
    class XmlUtils
    {
        private static readonly string TIZEN_MANIFEST_FILE_NAME = "tizen-manifest.xml";

        public static void ParseXmlApiInfo(Package package, out string apiVersion, out string infolinkVersion, out string description)
        {
            string path = package.RootPath + "/" + TIZEN_MANIFEST_FILE_NAME;

            string tmp_apiVersion = null;
            string tmp_infolinkVersion = null;
            string tmp_description = null;

            // The flags mark whether the reader is inside infolink or description, so the text
            // nodes that follow go to the right value.
            bool isInfolinkFound = false;
            bool isDescriptionFound = false;

            try
            {
                XmlReader reader = XmlReader.Create(path);

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name.Equals("tv-info"))
                        {
                            // A later tv-info element overwrites an earlier one, and a tv-info
                            // without the attribute sets null.
                            tmp_apiVersion = reader.GetAttribute("api-version");
                        }
                        else if (reader.Name.Equals("infolink"))
                        {
                            isInfolinkFound = true;
                        }
                        else if (reader.Name.Equals("description"))
                        {
                            isDescriptionFound = true;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.Text)
                    {
                        // Infolink is checked first, so text inside an infolink nested in a
                        // description goes to the infolink value. Each text node overwrites the
                        // previous one, so the last text inside the element wins.
                        if (isInfolinkFound)
                        {
                            tmp_infolinkVersion = reader.Value;
                        }
                        else if (isDescriptionFound)
                        {
                            tmp_description = reader.Value;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        if (reader.Name.Equals("infolink"))
                        {
                            isInfolinkFound = false;
                        }
                        else if (reader.Name.Equals("description"))
                        {
                            isDescriptionFound = false;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // A missing file or malformed XML is only logged; values read before the error are
                // kept.
                Log.Info(ComDef.LOGTAG, e.Message + " " + e.GetType().ToString());
            }

            // Each null output becomes "-", so a manifest without infolink yields an
            // infolinkVersion of "-".
            apiVersion = (null == tmp_apiVersion) ? "-" : tmp_apiVersion;
            infolinkVersion = (null == tmp_infolinkVersion) ? "-" : tmp_infolinkVersion;
            description = (null == tmp_description) ? "-" : tmp_description;
        }
    }
}
