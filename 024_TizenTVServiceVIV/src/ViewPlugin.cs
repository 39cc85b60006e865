/*
 * The base class for view plugins. The constructor records the parent and IDs, Create attaches the
 * host view and its JSON, and Show, Hide and Destroy act on that view. Subclasses call base.Create
 * first and base.Destroy last. Until Create runs, MyView is null, and Show, Hide or Destroy throw.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tizen.NUI.BaseComponents;
using FSLogger = Tizen.TV.Service.CoBA.Common.FSLogger;

namespace Tizen.TV.Service.VIV
{
    public abstract class ViewPlugin
    {
        public ViewPlugin Parent { get; protected set; }

        public string ClassID { get; protected set; }
        public string InstanceID { get; protected set; }

        public View MyView { get; protected set; }

        public JObject Json { get; protected set; }

        /// <summary>
        /// This list is public, and nothing here adds to it or reads it.
        /// </summary>
        public List<ViewPlugin> Child = new List<ViewPlugin>();

        protected ViewPlugin(ViewPlugin parent, string classId, string instanceId)
        {
            Parent = parent;

            ClassID = classId;
            InstanceID = instanceId;
        }

        public virtual void Create(View myView, JObject json)
        {
            MyView = myView;
            Json = json;
        }

        public virtual void Show()
        {
            MyView.Show();
        }

        public virtual void Update(JObject obj)
        {

        }

        public virtual void Hide()
        {
            MyView.Hide();
        }

        public virtual void Destroy()
        {
            // The view is detached before it is disposed, and the reference is cleared so that a
            // later Show or Hide throws instead of touching a disposed view.
            MyView.Unparent();
            MyView.Dispose();
            MyView = null;
        }

        public virtual string Doxygen()
        {
            return "";
        }
    }
}
