/*
 * Keeps an in-memory tree of ImplEntity nodes that mirrors a view's entities and forwards each
 * edit to DBNotifier. AddItem, InsertItem, UpdateItem, RemoveItem and MoveItem change the tree,
 * where each node's Children list is ordered and siblings are matched by entity ID. Each edit then
 * sets the node's status through UpdateEntityStatus and queues an ADD, INSERT, UPDATE, REMOVE or
 * MOVE notification carrying the parent and the node. Callers keep each returned ImplEntity as an
 * opaque object and pass it back later as parent, previous or current. RequestMove and SendWithUID
 * send a node's UID to another process through IPCProxy in a Bundle.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.ViewDB
{
    internal class ImplViewDB : Singleton<ImplViewDB>
    {
        public int mainThreadID { get; private set; }
        /// <summary>
        /// Root of the tree. Each AddRootEntity call replaces it, and it is the one node built with
        /// a null Parent.
        /// </summary>
        private ImplEntity rootImplEntity = null;

        /// <summary>
        /// Initializes SocketServer, DBNotifier and EntityCache in that order, so DBNotifier is set
        /// up before any tree method requests a notification.
        /// </summary>
        public ImplViewDB()
        {
            SocketServer.GetInstance().Initialize();
            DBNotifier.GetInstance().Init();
            EntityCache.GetInstance().Init();
        }

        /// <summary>
        /// Changes the status only when the current one is None or Done. A pending New, Update,
        /// Move or Remove is kept, so a second request on the same node is ignored; for example, an
        /// UpdateItem on a node still marked New leaves it New. Failures are logged and not
        /// rethrown.
        /// </summary>
        private void UpdateEntityStatus(ImplEntity entity, EntityStatus updateStatus)
        {
            try
            {
                FSLogger.Debug("Current Status({1}), Request Status({2})", entity.Status, updateStatus);
                // Fresh nodes start at None, so the first request on a new node always applies.
                if (entity.Status == EntityStatus.None || entity.Status == EntityStatus.Done)
                {
                    FSLogger.Debug("Status Changed ({1}) => ({2})", entity.Status, updateStatus);
                    entity.Status = updateStatus;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error("Entity(ID[{1}]), Status ({2}) => ({3})", entity?.entity?.ID, entity.Status, updateStatus);
                FSLogger.Exception(e);
            }
        }

        /// <summary>
        /// Returns true when the entity may be added under the parent and false when a sibling
        /// already has the same entity ID. The duplicate case throws inside the try so that the
        /// catch logs the parent and child details, then falls through to return false.
        /// </summary>
        private bool CheckDuplicateEntity(ImplEntity parentImplEntity, Entity entity)
        {
            try
            {
                // A null parent is treated as a root add, so no sibling check is done.
                if (parentImplEntity == null) // No Parent Entity: root View
                {
                    FSLogger.Info("ParentEntity is null: New EntityID({1})", entity.ID);
                    return true;
                }

                if (parentImplEntity.Children == null || parentImplEntity.Children.Count == 0)
                {
                    FSLogger.Info("No Child Entity: New EntityID({1}) <=> Parent(UID[{2}], ID[{3}])", entity?.ID, parentImplEntity.UID, parentImplEntity.entity?.ID);
                    return true;
                }

                // The match is on entity ID only. For example, with children of IDs "a" and "b",
                // adding "b" gives index 1, which is thrown, logged, and reported as false.
                int dupIndex = parentImplEntity.Children.FindIndex(o => o.entity?.ID == entity?.ID);
                if (dupIndex >= 0)
                {
                    throw new Exception(string.Format("[CheckDuplicateEntity Exception] Found Same Entity Index({0}) => Same EntityID({1}), EntityUID({2})",
                    dupIndex, parentImplEntity.Children[dupIndex].entity?.ID, parentImplEntity.Children[dupIndex].UID));
                }

                return true;
            }
            catch (Exception e)
            {
                FSLogger.Error("[CheckDuplicateEntity Exception] Parent(UID[{1}], ID[{2}], ChildCount[{3}]), New EntityID({4})",
                    parentImplEntity != null ? parentImplEntity.UID : -1, parentImplEntity?.entity?.ID, parentImplEntity?.Children?.Count ?? -1, entity?.ID);
                FSLogger.Exception(e);
            }
            return false;
        }

        /// <summary>
        /// Adds an entity as the root when parent is null, and otherwise as the last child of
        /// parent. It returns the new ImplEntity, or null for a null entity, a duplicate ID or any
        /// failure.
        /// </summary>
        public object AddItem(object parent, Entity entity)
        {
            try
            {
                if (entity == null)
                {
                    throw new Exception("[AddItem Exception] Failed to AddItem: Entity is null");
                }

                // The duplicate check runs before the branch, so a root add skips it and a
                // repeated child ID returns null without touching the tree.
                if (!CheckDuplicateEntity(parent as ImplEntity, entity))
                {
                    return null;
                }

                // A non-null parent that is not an ImplEntity passes the duplicate check as a root
                // would. AddChildEntity then fails on the null cast, and this method returns null.
                if (parent == null)
                {
                    FSLogger.Info("[AddRootEntity START] No Parent: EntityID({1})", entity?.ID);
                    return AddRootEntity(entity);
                }
                else
                {
                    FSLogger.Info("[AddChildEntity START] Parent(UID[{1}], ChildCount[{2}]) / EntityID({3})",
                        (parent as ImplEntity)?.UID ?? -1, (parent as ImplEntity)?.Children?.Count ?? -1, entity?.ID);
                    return AddChildEntity(parent, entity);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error("[AddItem Exception] EntityID({1}), Parent(UID[{2}], ChildCount[{3}])", entity?.ID,
                    (parent as ImplEntity)?.UID ?? -1, (parent as ImplEntity)?.Children?.Count ?? -1);
                FSLogger.Exception(e);
            }
            return null;
        }

        /// <summary>
        /// Replaces the root node without checking it for duplicates. Exceptions are rethrown to
        /// the caller, which is AddItem's catch when reached through AddItem.
        /// </summary>
        public object AddRootEntity(Entity entity) //AddChild Only for root entity
        {
            try
            {
                rootImplEntity = new ImplEntity
                {
                    Parent = null,
                    Children = new List<ImplEntity>(),
                    entity = entity,
                    UID = -1,
                    Status = EntityStatus.None
                };

                // Update DB
                if (!DBNotifier.GetInstance().UpdateDBRootEntity(rootImplEntity))
                {
                    // If DBNotifier declines the root update, the node is marked Done and no ADD
                    // notification is queued. Otherwise it is marked New and an ADD is queued with
                    // a null parent.
                    UpdateEntityStatus(rootImplEntity, EntityStatus.Done);
                    FSLogger.Debug("DB of Root Entity is not updated");
                }
                else
                {
                    UpdateEntityStatus(rootImplEntity, EntityStatus.New);
                    DBNotifier.GetInstance().RequestDBChangeNotify(DBBPIType.ADD, null, rootImplEntity);
                }

                FSLogger.Info("[AddRootEntity END] New Root Entity is added: Root EntityID({1})", entity.ID);
                return rootImplEntity;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Appends the new node at the end of parent's Children, links it back through Parent and
        /// marks it New. It then queues an ADD carrying the parent. A null or non-ImplEntity parent
        /// throws, and the exception is rethrown.
        /// </summary>
        public object AddChildEntity(object parent, Entity entity)
        {
            try
            {
                ImplEntity parentEntity = parent as ImplEntity;

                ImplEntity addChildEntity = new ImplEntity
                {
                    Parent = parentEntity,
                    Children = new List<ImplEntity>(),
                    entity = entity,
                    UID = -1,
                    Status = EntityStatus.None
                };
                // The node joins the tree before the notification is queued, so the parent's
                // Children count in the log already includes it.
                parentEntity.Children.Add(addChildEntity);

                UpdateEntityStatus(addChildEntity, EntityStatus.New);

                // Update DB
                DBNotifier.GetInstance().RequestDBChangeNotify(DBBPIType.ADD, parentEntity, addChildEntity);
                FSLogger.Info("[AddChildEntity END] New Child Entity is added: EntityID({1}) => Parent(UID[{2}], ID[{3}], ChildCount[{4}])",
                    entity.ID, parentEntity.UID, parentEntity.entity?.ID, parentEntity.Children.Count);

                return addChildEntity;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Creates a child of parent placed directly after previous, or first when previous is not
        /// an ImplEntity. It queues an INSERT and returns the new node. On a null entity or parent,
        /// a duplicate ID or a missing previous, it returns null and leaves the tree unchanged.
        /// </summary>
        public object InsertItem(object parent, object previous, Entity entity)
        {
            try
            {
                if (entity == null)
                {
                    throw new Exception("[InsertItem Exception] Failed to InsertItem: Entity is null");
                }

                ImplEntity parentEntity = parent as ImplEntity;
                if (parentEntity == null)
                {
                    throw new Exception("[InsertItem Exception] Failed to InsertItem: ParentEntity is null");
                }
                FSLogger.Info("[InsertItem START] EntityID({1}) => Parent(UID[{2}], ID[{3}], ChildCount[{4}]) / Previous(UID[{5}], ID[{6}])",
                    entity.ID, parentEntity.UID, parentEntity.entity?.ID, parentEntity.Children?.Count ?? -1, (previous as ImplEntity)?.UID ?? -1, (previous as ImplEntity)?.entity?.ID);

                // Duplicates are rejected before the position is computed, so a rejected insert
                // never touches Children.
                if (!CheckDuplicateEntity(parentEntity, entity))
                {
                    return null;
                }

                int insertPos = 0;
                // A null previous fails this type test, so insertPos stays 0 and the entity goes
                // to the front.
                if (previous is ImplEntity)
                {
                    // Previous is found by entity ID, not by reference. If it is not a child of
                    // this parent, the exception below leaves the tree unchanged.
                    insertPos = parentEntity.Children.FindIndex(o => o.entity?.ID == (previous as ImplEntity).entity?.ID);
                    if (insertPos == -1)
                    {
                        throw new Exception(string.Format("[InsertItem Exception] Not found previous entity index: Previous(UID[{0}], ID[{1}])",
                        (previous as ImplEntity).UID, (previous as ImplEntity).entity?.ID));
                    }

                    // The entity goes after previous. With children A, B, C and previous B,
                    // FindIndex gives 1, insertPos becomes 2, and the result is A, B, X, C.
                    insertPos++;
                }

                ImplEntity insertEntity = new ImplEntity
                {
                    Parent = parentEntity,
                    Children = new List<ImplEntity>(),
                    entity = entity,
                    UID = -1,
                    Status = EntityStatus.None
                };

                parentEntity.Children.Insert(insertPos, insertEntity);

                FSLogger.Debug("InsertPos({1}), ChildCount({2})", insertPos, parentEntity.Children?.Count ?? -1);
                UpdateEntityStatus(insertEntity, EntityStatus.New);

                // Update DB
                DBNotifier.GetInstance().RequestDBChangeNotify(DBBPIType.INSERT, parentEntity, insertEntity);

                // UID is still -1 here, since nothing in this method assigns it.
                FSLogger.Info("[InsertItem END] New Entity(UID[{1}], ID[{2}]) is inserted of Parent(UID[{3}], ID[{4}]), Previous(UID[{5}], ID[{6}])",
                    insertEntity.UID, entity.ID, parentEntity.UID, parentEntity.entity?.ID, (previous as ImplEntity)?.UID ?? -1, (previous as ImplEntity)?.entity?.ID);
                return insertEntity;
            }
            catch (Exception e)
            {
                FSLogger.Error("[InsertItem Exception] New EntityID({1}), Parent(UID[{2}], ID[{3}], ChildCount[{4}]), Previous(UID[{5}], ID[{6}])",
                    entity?.ID, (parent as ImplEntity)?.UID ?? -1, (parent as ImplEntity)?.entity?.ID, (parent as ImplEntity)?.Children?.Count ?? -1,
                     (previous as ImplEntity)?.UID ?? -1, (previous as ImplEntity)?.entity?.ID);
                FSLogger.Exception(e);
            }
            return null;
        }

        /// <summary>
        /// Marks an existing node as updated and queues an UPDATE with its parent. Curr must be an
        /// ImplEntity whose entity has the same ID as the passed entity. It returns false on a null
        /// argument, an ID mismatch or any failure.
        /// </summary>
        public bool UpdateItem(object curr, Entity entity)
        {
            try
            {
                if (entity == null)
                {
                    throw new Exception("[UpdateItem Exception] Failed to UpdateItem: Entity is null");
                }

                ImplEntity updateImplEntity = curr as ImplEntity;
                if (updateImplEntity == null)
                {
                    throw new Exception("[UpdateItem Exception] Failed to UpdateItem: UpdateEntity is null");
                }

                // The ID must match, but differing content is allowed. A content mismatch below is
                // only logged and does not stop the update.
                if (updateImplEntity.entity.ID != entity.ID)
                {
                    throw new Exception("[UpdateItem Exception] EntityID is different: ImplEntity(" + updateImplEntity.entity.ID + ") != ComponentEntity(" + entity.ID + ")");
                }

                ImplEntity parentImplEntity = updateImplEntity.Parent;
                FSLogger.Info("[UpdateItem START] Update EntityID({1}) => Entity(UID[{2}], ID[{3}]), Parent(UID[{4}], ID[{5}], ChildCount[{6}])",
                    entity.ID, updateImplEntity.UID, updateImplEntity.entity?.ID, parentImplEntity != null ? parentImplEntity.UID : -1, parentImplEntity?.entity?.ID, (parentImplEntity?.Children?.Count ?? -1));

                if (!updateImplEntity.entity.Equals(entity))
                {
                    FSLogger.Exception(new Exception(string.Format("Entity is different: {0} != {1}", entity, updateImplEntity.entity)));
                }
                // If the node is still New or in another pending state, its status stays as it is,
                // but the UPDATE notification is still queued.
                UpdateEntityStatus(updateImplEntity, EntityStatus.Update);

                // Update DB
                DBNotifier.GetInstance().RequestDBChangeNotify(DBBPIType.UPDATE, parentImplEntity, updateImplEntity);

                FSLogger.Info("[UpdateItem END] EntityID({1}) is updated: Entity(UID[{2}], ID[{3}]), Parent(UID[{4}], ID[{5}], ChildCount[{6}])",
                    entity.ID, updateImplEntity.UID, updateImplEntity.entity?.ID, parentImplEntity != null ? parentImplEntity.UID : -1, parentImplEntity?.entity?.ID, (parentImplEntity?.Children?.Count ?? -1));
                return true;
            }
            catch (Exception e)
            {
                FSLogger.Error("[UpdateItem Exception] EntityID({1}) => Entity(UID[{2}], ID[{3}]) / Parent(UID[{4}], ID[{5}], ChildCount[{6}])",
                    entity?.ID, (curr as ImplEntity)?.UID ?? -1, (curr as ImplEntity)?.entity?.ID, (curr as ImplEntity)?.Parent?.UID ?? -1, (curr as ImplEntity)?.Parent?.entity?.ID,
                    (curr as ImplEntity)?.Parent?.Children?.Count ?? -1);
                FSLogger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Detaches a node from its parent, clears the Parent link of each of its direct children,
        /// marks it Remove and queues a REMOVE with the former parent. It returns false only when
        /// curr is not an ImplEntity or a step throws.
        /// </summary>
        public bool RemoveItem(object curr)
        {
            try
            {
                ImplEntity removeImplEntity = curr as ImplEntity;
                if (removeImplEntity == null)
                {
                    throw new Exception("[RemoveItem Exception] Failed to RemoveItem: RemoveEntity is null");
                }

                // The parent is captured before detaching, so the REMOVE notification and the logs
                // still name it.
                ImplEntity parentImplEntity = removeImplEntity.Parent;
                FSLogger.Info("[RemoveItem START] Remove Entity(UID[{1}], ID[{2}]), Parent(UID[{3}], ID[{4}], ChildCount[{5}])",
                    removeImplEntity.UID, removeImplEntity.entity?.ID, parentImplEntity != null ? parentImplEntity.UID : -1, parentImplEntity?.entity?.ID, parentImplEntity?.Children?.Count ?? -1);

                // Remove from Parent's Children
                if (parentImplEntity != null)
                {
                    // An empty child list or a missing index is only logged. The method goes on to
                    // mark the node and queue the REMOVE anyway.
                    if (parentImplEntity.Children == null || parentImplEntity.Children.Count == 0)
                    {
                        FSLogger.Exception(new Exception("[RemoveItem Exception] There are no child impl entity"));
                    }
                    else
                    {
                        // The position is found by entity ID, but the removal is done by the node
                        // reference.
                        int removePos = parentImplEntity.Children.FindIndex(o => o.entity?.ID == removeImplEntity.entity?.ID);
                        if (removePos == -1)
                        {
                            FSLogger.Exception(new Exception("[RemoveItem Exception] Not found remove entity index"));
                        }
                        else
                        {
                            parentImplEntity.Children.Remove(removeImplEntity);
                        }
                    }
                }

                // remove this parent
                List<ImplEntity> children = removeImplEntity?.Children;
                foreach (ImplEntity child in children)
                {
                    // The children stay in this node's own Children list. Only their back-link is
                    // cleared, so later operations on them see no parent.
                    child.Parent = null; // will be removed
                }

                UpdateEntityStatus(removeImplEntity, EntityStatus.Remove);

                // Update DB
                DBNotifier.GetInstance().RequestDBChangeNotify(DBBPIType.REMOVE, parentImplEntity, removeImplEntity);

                FSLogger.Info("[RemoveItem END] Entity(UID[{1}], ID[{2}]) is removed: Parent(UID[{3}], ID[{4}], ChildCount[{5}])",
                    removeImplEntity.UID, removeImplEntity.entity?.ID, parentImplEntity != null ? parentImplEntity.UID : -1, parentImplEntity?.entity?.ID, parentImplEntity?.Children?.Count ?? -1);
                // remove handled by DBNotifier
                return true;
            }
            catch (Exception e)
            {
                FSLogger.Error("[RemoveItem Exception] Remove Entity(UID[{1}], ID[{2}]), Parent(UID[{3}], ID[{4}], ChildCount[{5}])",
                    (curr as ImplEntity)?.UID ?? -1, (curr as ImplEntity)?.entity?.ID, (curr as ImplEntity)?.Parent?.UID ?? -1, (curr as ImplEntity)?.Parent?.entity?.ID, (curr as ImplEntity)?.Parent?.Children?.Count ?? -1);
                FSLogger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Moves curr within parent's Children to directly after previous, or to the front when
        /// previous is null. It marks both nodes Move and queues a MOVE. It returns false and
        /// leaves the order unchanged when a node is missing.
        /// </summary>
        public bool MoveItem(object parent, object previous, object curr)
        {
            try
            {
                ImplEntity currentImplEntity = curr as ImplEntity;
                ImplEntity parentImplEntity = parent as ImplEntity;
                ImplEntity previousImplEntity = previous as ImplEntity;
                if (parentImplEntity == null || currentImplEntity == null)
                {
                    throw new Exception("[MoveItem Exception] Failed to MoveItem: Move Entity, Parent Entity are null");
                }

                if (parentImplEntity.Children == null || parentImplEntity.Children.Count == 0)
                {
                    throw new Exception("[MoveItem Exception] Failed to MoveItem: No Child Entities of Current Parent");
                }

                FSLogger.Info("[MoveItem START] Parent(UID[{1}], ID[{2}], ChildCount[{3}]), Previsou(UID[{4}], ID[{5}]), Current(UID[{6}], ID[{7}])",
                    parentImplEntity.UID, parentImplEntity.entity.ID, parentImplEntity.Children.Count, previousImplEntity?.UID ?? -1, previousImplEntity?.entity?.ID,
                    currentImplEntity.UID, currentImplEntity.entity.ID);

                int currentPos = parentImplEntity.Children.FindIndex(o => o.entity.ID == currentImplEntity.entity.ID);
                if (currentPos == -1)
                {
                    throw new Exception("[MoveItem Exception] Not found move entity index");
                }

                // The node is taken out before previous is searched, so prevPos is measured on the
                // shortened list and the shift in indices is already accounted for.
                ImplEntity currentMoveEntity = parentImplEntity.Children[currentPos];
                parentImplEntity.Children.RemoveAt(currentPos);

                int prevPos = 0; //First pos
                if (previousImplEntity != null)
                {
                    // With A, B, C, D, moving D after A: currentPos is 3, the list becomes A, B,
                    // C, FindIndex gives 0, prevPos becomes 1, and the result is A, D, B, C.
                    prevPos = parentImplEntity.Children.FindIndex(o => o.entity.ID == previousImplEntity.entity.ID);
                    if (prevPos == -1)
                    {
                        // Puts the node back at its old index before throwing, so a failed move
                        // keeps the original order. Passing the node itself as previous ends up
                        // here, because it was already taken out.
                        parentImplEntity.Children.Insert(currentPos, currentMoveEntity);
                        throw new Exception(string.Format("[MoveItem Exception] Not found previous entity index: Current(UID[{0}], ID[{1}], Index[{2}]), Previous(UID[{3}], ID[{4}])",
                            currentImplEntity.UID, currentImplEntity.entity.ID, currentPos, previousImplEntity.UID, previousImplEntity.entity.ID));
                    }

                    prevPos++;
                }

                parentImplEntity.Children.Insert(prevPos, currentMoveEntity);
                FSLogger.Info("ChildCount({1}), prev index({2}), curr index({3})", parentImplEntity.Children.Count, prevPos, currentPos);

                if (previousImplEntity != null)
                {
                    // The previous sibling is also marked Move, but only the current node is named
                    // in the MOVE notification.
                    UpdateEntityStatus(previousImplEntity, EntityStatus.Move);
                }
                UpdateEntityStatus(currentImplEntity, EntityStatus.Move);

                // Update DB
                DBNotifier.GetInstance().RequestDBChangeNotify(DBBPIType.MOVE, parentImplEntity, currentImplEntity);

                FSLogger.Info("[MoveItem END] Entity(UID[{1}], ID[{2}]) is moved after Previous(UID[{3}], ID[{4}]): Parent(UID[{5}], ID[{6}], ChildCount[{7}])",
                    currentImplEntity.UID, currentImplEntity.entity.ID, previousImplEntity?.UID ?? -1, previousImplEntity?.entity?.ID, parentImplEntity.UID,
                    parentImplEntity.entity.ID, parentImplEntity.Children.Count);
                return true;
            }
            catch (Exception e)
            {
                FSLogger.Error("[MoveItem Exception] Parent(UID[{1}], ID[{2}], ChildCount[{3}]), Previous(UID[{4}], ID[{5}]), Current(UID[{6}], ID[{7}])",
                    (parent as ImplEntity)?.UID ?? -1, (parent as ImplEntity)?.entity?.ID, (parent as ImplEntity)?.Children?.Count ?? -1, (previous as ImplEntity)?.UID ?? -1,
                    (previous as ImplEntity)?.entity?.ID, (curr as ImplEntity)?.UID ?? -1, (curr as ImplEntity)?.entity?.ID);
                FSLogger.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Sends a RequestMove command with the node's UID and the timeout flag as strings, using
        /// bool.ToString, so the flag is "True" or "False". The result only reflects the argument
        /// check: a send failure is logged and true is still returned.
        /// </summary>
        public bool RequestMove(object obj, bool timeout)
        {
            if (obj == null || (obj as ImplEntity) == null)
            {
                FSLogger.Exception(new Exception("[DGB_RequestMove Exception] Failed to RequestMove: obj is null"));
                return false;
            }

            // The flush comes before the UID is read and sent, so changes queued earlier are
            // handed on before the move request.
            DBNotifier.GetInstance().FlushNotifyEvent(); // flush previous db operations

            int uid = (obj as ImplEntity).UID;
            // The Bundle is disposed when the using block ends, after Send has returned or thrown.
            using (Applications.Bundle bundle = new Applications.Bundle())
            {
                try
                {
                    bundle.AddItem("UID", uid.ToString());
                    bundle.AddItem("TIMEOUT", timeout.ToString());
                    IPCProxy.GetInstance().Send("RequestMove", bundle);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }

            return true;
        }

        /// <summary>
        /// Sends command with the node's UID in a Bundle. For OnSelectedDone it also attaches the
        /// node's update data from DBNotifier as CHILDLIST. It returns false when obj is not an
        /// ImplEntity or when building or sending the bundle throws.
        /// </summary>
        public bool SendWithUID(string command, object obj)
        {
            if (obj == null || (obj as ImplEntity) == null)
            {
                FSLogger.Error("[SendWithUID Exception] Failed {1}: obj is null", command);
                return false;
            }

            ImplEntity item = obj as ImplEntity;
            int uid = item.UID;

            FSLogger.Debug("command : {1}, UID : {2}", command, uid);
            using (Applications.Bundle bundle = new Applications.Bundle())
            {
                try
                {
                    bundle.AddItem("UID", uid.ToString());

                    // A null command throws here inside the try, so it is caught and the method
                    // returns false.
                    if (command.Equals("OnSelectedDone"))
                    {
                        byte[] bData = DBNotifier.GetInstance().GetFunctionUpdateData(item);
                        // When no data is available, the command is still sent with the UID alone
                        // and the failure is only logged.
                        if (bData == null)
                        {
                            FSLogger.Error("[Exception] Failed to get function update data: {1}, {2}, {3}", command, uid, item.entity?.ID);
                        }
                        else
                        {
                            // send child item list
                            bundle.AddItem("CHILDLIST", bData);
                        }
                    }

                    IPCProxy.GetInstance().Send(command, bundle);

                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    return false;
                }
            }

            return true;
        }
    }
}
