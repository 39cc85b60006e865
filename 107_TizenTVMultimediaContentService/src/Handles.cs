namespace Tizen.TV.Multimedia.ContentService
{
    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct AgentHandle
    {
        private nint _nPtr;

        private AgentHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator AgentHandle(nint value)
        {
            return new AgentHandle(value);
        }

        public static implicit operator nint(AgentHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct ContentAgent
    {
        private nint _nPtr;

        private ContentAgent(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator ContentAgent(nint value)
        {
            return new ContentAgent(value);
        }

        public static implicit operator nint(ContentAgent param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct ShareHandle
    {
        private nint _nPtr;

        private ShareHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator ShareHandle(nint value)
        {
            return new ShareHandle(value);
        }

        public static implicit operator nint(ShareHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct FolderThumbHandle
    {
        private nint _nPtr;

        private FolderThumbHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator FolderThumbHandle(nint value)
        {
            return new FolderThumbHandle(value);
        }

        public static implicit operator nint(FolderThumbHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct StorageHandle
    {
        private nint _nPtr;

        private StorageHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator StorageHandle(nint value)
        {
            return new StorageHandle(value);
        }

        public static implicit operator nint(StorageHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct StorageListHandle
    {
        private nint _nPtr;

        private StorageListHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator StorageListHandle(nint value)
        {
            return new StorageListHandle(value);
        }

        public static implicit operator nint(StorageListHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct GeneralParamHandle
    {
        private nint _nPtr;

        private GeneralParamHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator GeneralParamHandle(nint value)
        {
            return new GeneralParamHandle(value);
        }

        public static implicit operator nint(GeneralParamHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct PageParamHandle
    {
        private nint _nPtr;

        private PageParamHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator PageParamHandle(nint value)
        {
            return new PageParamHandle(value);
        }

        public static implicit operator nint(PageParamHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct ShareParamHandle
    {
        private nint _nPtr;

        private ShareParamHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator ShareParamHandle(nint value)
        {
            return new ShareParamHandle(value);
        }

        public static implicit operator nint(ShareParamHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct ShareUserDataParamHandle
    {
        private nint _nPtr;

        private ShareUserDataParamHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator ShareUserDataParamHandle(nint value)
        {
            return new ShareUserDataParamHandle(value);
        }

        public static implicit operator nint(ShareUserDataParamHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct PlaylistFileParamHandle
    {
        private nint _nPtr;

        private PlaylistFileParamHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator PlaylistFileParamHandle(nint value)
        {
            return new PlaylistFileParamHandle(value);
        }

        public static implicit operator nint(PlaylistFileParamHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct PlaylistItemParamHandle
    {
        private nint _nPtr;

        private PlaylistItemParamHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator PlaylistItemParamHandle(nint value)
        {
            return new PlaylistItemParamHandle(value);
        }

        public static implicit operator nint(PlaylistItemParamHandle param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct PlaylistHandler
    {
        private nint _nPtr;

        private PlaylistHandler(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator PlaylistHandler(nint value)
        {
            return new PlaylistHandler(value);
        }

        public static implicit operator nint(PlaylistHandler param)
        {
            return param._nPtr;
        }
    }

    /// <summary>
    /// Native handle of the content service, passed to and from the native calls as a bare pointer.
    /// </summary>
    public struct DeviceCheckHandle
    {
        private nint _nPtr;

        private DeviceCheckHandle(nint nPtr)
        {
            _nPtr = nPtr;
        }

        public static implicit operator DeviceCheckHandle(nint value)
        {
            return new DeviceCheckHandle(value);
        }

        public static implicit operator nint(DeviceCheckHandle param)
        {
            return param._nPtr;
        }
    }
}
