/*
 * Builds content pages by name and keeps one instance per name for reuse. GetContentPage looks the
 * name up in a cache. On a miss, CreateContentPage constructs the matching page with the shared
 * logger, system, TTS and navigation services, calls its Create and records the name as current.
 * Later calls with the same name return the same page, which has already been created. Calling
 * CreateContentPage directly always makes a new page and leaves the cache untouched.
 */
using PanelKeyApp.Core.Infrastructures;
using System;
using System.Collections.Generic;

namespace PanelKeyApp.TizenTV.ContentPages
{
    public class ContentPageFactory
    {
        private readonly ILogger _logger;
        private readonly ISystemInfoManager _sysMgr;
        private readonly INavigation _navi;
        private readonly ITtsService _tts;

        private string _currentPageName;
        /// <summary>
        /// Maps page names to pages that have already had Create called. No entry is removed here.
        /// </summary>
        private readonly Dictionary<string, ContentPage> _pageCache = new Dictionary<string, ContentPage>();

        public ContentPageFactory(ILogger logger, ISystemInfoManager sysMgr, INavigation navi, ITtsService tts)
        {
            _logger = logger;
            _sysMgr = sysMgr;
            _navi = navi;
            _tts = tts;

            _currentPageName = null;
        }

        public ContentPage GetContentPage(string pageName)
        {
            _logger.TraceBegin();

            // On a hit, the cached page is returned as is: Create is not called again and the
            // current page name does not change.
            if (!_pageCache.ContainsKey(pageName))
            {
                ContentPage page = CreateContentPage(pageName);

                _pageCache.Add(pageName, page);
            }

            _logger.TraceEnd();

            return _pageCache[pageName];
        }

        /// <summary>
        /// Holds the name last passed to a successful CreateContentPage, or null before any page
        /// has been created.
        /// </summary>
        public string GetCurrentPagename => _currentPageName;

        public ContentPage CreateContentPage(string pageName)
        {
            _logger.TraceBegin();

            ContentPage page;
            // Several names share a class and differ only by a flag. For example,
            // "FiveWayGuidanceInvisibleContentPage" yields a FiveWayGuidanceContentPage with
            // visible false. "OneWayLockContentPage" gives a LockContentPage with false, while
            // "FiveWayLockContentPage" passes true.
            switch (pageName)
            {
                case "OneWayGuidanceContentPage":
                    {
                        page = new OneWayGuidanceContentPage(_logger, _sysMgr, _tts, _navi);
                        break;
                    }
                case "OneWayLockContentPage":
                    {
                        page = new LockContentPage(_logger, _sysMgr, _tts, _navi, false);
                        break;
                    }
                case "OneWayMenuContentPage":
                    {
                        page = new OneWayMenuContentPage(_logger, _sysMgr, _tts, _navi);
                        break;
                    }
                case "FiveWayGuidanceContentPage":
                    {
                        page = new FiveWayGuidanceContentPage(_logger, _sysMgr, _tts, _navi, true);
                        break;
                    }
                case "FiveWayGuidanceInvisibleContentPage":
                    {
                        page = new FiveWayGuidanceContentPage(_logger, _sysMgr, _tts, _navi, false);
                        break;
                    }
                case "FiveWayLockContentPage":
                    {
                        page = new LockContentPage(_logger, _sysMgr, _tts, _navi, true);
                        break;
                    }
                case "FiveWayMenuContentPage":
                    {
                        page = new FiveWayMenuContentPage(_logger, _sysMgr, _tts, _navi);
                        break;
                    }
                case "FiveWayUIGuidanceContentPage":
                    {
                        page = new FiveWayUIGuidanceContentPage(_logger, _sysMgr, _tts, _navi, true);
                        break;
                    }
                case "FiveWayUIGuidanceInvisibleContentPage":
                    {
                        page = new FiveWayUIGuidanceContentPage(_logger, _sysMgr, _tts, _navi, false);
                        break;
                    }
                default:
                    // An unrecognized name throws before any page is built, so neither the cache
                    // nor the current name changes.
                    throw new ArgumentOutOfRangeException("unknown " + pageName);
            }

            page.Create();

            _currentPageName = pageName;

            _logger.TraceEnd();

            return page;
        }
    }
}
