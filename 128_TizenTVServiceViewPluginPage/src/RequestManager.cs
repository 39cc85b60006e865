using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// A child id of an entity as the model announced it, and how far its item is asked for.
    /// </summary>
    public class Node
    {
        public string Id { get; set; }
        public bool Requested { get; set; }
        public bool Created { get; set; }

        public Node(string id)
        {
            Id = id;
        }
    }

    /// <summary>
    /// Keeps, per entity, the ordered child nodes the model announced and asks the presentation's
    /// request handler to create, destroy or cancel the items behind them.
    /// </summary>
    public class RequestManager
    {
        private static readonly RequestManager instance = new RequestManager();
        public static RequestManager GetInstance()
        {
            return instance;
        }

        private RequestHandler handler = null;
        private readonly Dictionary<Entity, List<Node>> childMap = new Dictionary<Entity, List<Node>>();

        public void SetRequestHandler(RequestHandler handler)
        {
            this.handler = handler;
        }

        public void RequestCreate(string id, object parent, bool sync = false, bool urgent = false)
        {
            FSLogger.DebugC("RequestCreate %s, sync = %s", id, sync ? "T" : "F");
            handler?.Invoke(urgent ? RequestType.CreateUrgent : RequestType.Create, id, parent, sync);
        }

        public List<Node> GetNodes(Entity entity)
        {
            if (entity == null)
                return null;
            return childMap.GetOrDefault(entity, null);
        }

        /// <summary>
        /// The root (no parent) is always taken; another entity only when its parent announced it,
        /// or when forced, in which case it is appended to the parent's nodes.
        /// </summary>
        public bool UpdateNode(Entity parent, Entity entity, bool force)
        {
            if (parent == null)
                return true;

            if (!childMap.ContainsKey(parent))
            {
                if (!force)
                    return false;
                childMap[parent] = new List<Node>();
            }

            Node node = childMap[parent].Find(x => x.Id == entity.ID);
            if (node == null)
            {
                if (!force)
                    return false;
                node = new Node(entity.ID);
                childMap[parent].Add(node);
            }
            node.Requested = false;
            node.Created = true;
            return true;
        }

        /// <summary>
        /// Replaces the entity's nodes by childList, keeping the state of ids that stay, and hands
        /// back the nodes that are gone.
        /// </summary>
        public void UpdateChildMap(Entity entity, List<string> childList, out List<Node> removeList)
        {
            List<Node> old = GetNodes(entity) ?? new List<Node>();
            var nodes = new List<Node>();
            foreach (string id in childList ?? new List<string>())
            {
                nodes.Add(old.Find(x => x.Id == id) ?? new Node(id));
            }
            removeList = old.FindAll(x => !nodes.Contains(x));
            childMap[entity] = nodes;
        }

        public void DeleteMap(Entity entity)
        {
            if (entity != null)
                childMap.Remove(entity);
        }

        public void RequestChild(Entity entity, RequestType type, bool sync = false)
        {
            RequestChild(entity, type, 0, 0, sync);
        }

        /// <summary>
        /// Sends the request for count nodes from start on; a count of 0 means up to the last node.
        /// </summary>
        public void RequestChild(Entity entity, RequestType type, int start, int count, bool sync)
        {
            List<Node> nodes = GetNodes(entity);
            if (nodes == null)
                return;

            int end = count == 0 ? nodes.Count : global::System.Math.Min(nodes.Count, start + count);
            foreach (Node node in nodes.GetRange(global::System.Math.Min(start, end), end - global::System.Math.Min(start, end)))
            {
                RequestNode(entity, type, node, sync);
            }
        }

        /// <summary>
        /// RESPONSE and ADJACENT ask for a node not yet asked for, REQUEST_URGENT also for one that
        /// waits; EXISTING moves a waiting one to the urgent queue; LOCAL_MODIFY cancels a waiting
        /// one so that the next RESPONSE asks again; DELETE cancels a waiting one or destroys a
        /// created one.
        /// </summary>
        public void RequestNode(Entity parent, RequestType type, Node node, bool sync)
        {
            if (node == null)
                return;

            bool waiting = node.Requested && !node.Created;
            switch (type)
            {
                case RequestType.RESPONSE:
                case RequestType.ADJACENT:
                    if (!node.Requested && !node.Created)
                    {
                        node.Requested = true;
                        handler?.Invoke(RequestType.Create, node.Id, parent, sync);
                    }
                    break;
                case RequestType.REQUEST_URGENT:
                case RequestType.EXISTING:
                    if (waiting)
                    {
                        handler?.Invoke(RequestType.Cancel, node.Id, parent, false);
                    }
                    if (!node.Created && (type == RequestType.REQUEST_URGENT || waiting))
                    {
                        node.Requested = true;
                        handler?.Invoke(RequestType.CreateUrgent, node.Id, parent, sync);
                    }
                    break;
                case RequestType.LOCAL_MODIFY:
                    if (waiting)
                    {
                        node.Requested = false;
                        handler?.Invoke(RequestType.Cancel, node.Id, parent, false);
                    }
                    break;
                case RequestType.DELETE:
                    if (node.Created)
                    {
                        handler?.Invoke(RequestType.Destroy, node.Id, parent, sync);
                    }
                    else if (waiting)
                    {
                        handler?.Invoke(RequestType.Cancel, node.Id, parent, false);
                    }
                    node.Requested = false;
                    node.Created = false;
                    break;
            }
        }

        /// <summary>
        /// Gives the index in children (in node order) at which child goes, or -1 when the parent
        /// did not announce it.
        /// </summary>
        public int FindChildPosition(Entity parent, List<Entity> children, Entity child)
        {
            List<Node> nodes = GetNodes(parent);
            int position = nodes?.FindIndex(x => x.Id == child.ID) ?? -1;
            if (position < 0)
                return -1;

            int index = 0;
            foreach (Entity entity in children)
            {
                int other = nodes.FindIndex(x => x.Id == entity.ID);
                if (other >= 0 && other < position)
                    index++;
            }
            return index;
        }

        public void MoveItem(Entity parent, int from, int to)
        {
            List<Node> nodes = GetNodes(parent);
            if (nodes == null || from < 0 || from >= nodes.Count || to < 0 || to >= nodes.Count)
                return;

            Node node = nodes[from];
            nodes.RemoveAt(from);
            nodes.Insert(to, node);
        }

        public void UpdateId(Entity parent, string oldId, string newId)
        {
            Node node = GetNodes(parent)?.Find(x => x.Id == oldId);
            if (node != null)
                node.Id = newId;
        }

        /// <summary>
        /// The replacement takes over the entity's nodes and its node under the parent.
        /// </summary>
        public void UpdateItem(Entity parent, Entity entity, Entity replace)
        {
            if (childMap.TryGetValue(entity, out List<Node> nodes))
            {
                childMap.Remove(entity);
                childMap[replace] = nodes;
            }
            UpdateId(parent, entity.ID, replace.ID);
        }
    }
}
