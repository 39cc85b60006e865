// Stand-in for NUI's image view (Tizen.NUI.BaseComponents.ImageView): keeps its image URL, its
// nine-patch border and its other settings (read back); draws nothing. ResourceReady is raised
// when a URL is set.
using System;

namespace Tizen.NUI.BaseComponents
{
    public class ImageView : View
    {
        public class ResourceReadyEventArgs : EventArgs
        {
            public View View { get; set; }
        }

        private string _resourceUrl = "";

        public ImageView()
        {
        }

        public ImageView(string url)
        {
            _resourceUrl = url ?? "";
        }

        public event EventHandler<ResourceReadyEventArgs> ResourceReady;

        public string ResourceUrl
        {
            get => _resourceUrl;
            set
            {
                _resourceUrl = value ?? "";
                ResourceReady?.Invoke(this, new ResourceReadyEventArgs { View = this });
            }
        }

        public Rectangle Border { get; set; }

        /// <summary>
        /// The image as a property map (a visual description); kept and read back.
        /// </summary>
        public PropertyMap Image { get; set; }

        public bool BorderOnly { get; set; }

        public bool PreMultipliedAlpha { get; set; }

        public bool FittingMode { get; set; }

        public void SetImage(string url) => ResourceUrl = url;

        public bool IsResourceReady() => !string.IsNullOrEmpty(_resourceUrl);
    }
}
