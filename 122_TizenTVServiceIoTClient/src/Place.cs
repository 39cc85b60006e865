/*
 * Represents a place holding ordered lists of groups and modes, plus an owner. BuildDetailInfo
 * reads the place's own fields from JSON; AddGroup and AddMode insert entries at a position found
 * with a BaseSearch built from each entry's Index. ApplyChanges merges a newer Place with the same
 * Id into this one: existing Group and Mode objects are updated in place and kept, new ones are
 * taken from the other place, and entries missing from the other place are dropped. Modes returns
 * either the live list or a sorted copy.
 */
extern alias TVSystem;
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.TV.Service.IoT.Client.Json;
using TVSystem::Tizen.TV.System;

namespace Tizen.TV.Service.IoT.Client
{
    internal class Place : Base, IPlace
    {
        private ThreadSafeList<Group> _Groups;
        private ThreadSafeList<Mode> _Modes;

        /// <summary>
        /// Compared against the uid given to BuildDetailInfo to decide whether Index is offset.
        /// </summary>
        public string Owner;

        internal Place() : base()
        {
            _Groups = new ThreadSafeList<Group>();
            _Modes = new ThreadSafeList<Mode>();
            Owner = String.Empty;
        }

        ~Place()
        {
            Log.Debug(Constant.tag, "delete Place");
            RemoveAllGroups();
            _Groups = null;

            RemoveAllModes();
            _Modes = null;
        }

        public IEnumerable<IGroup> Groups
        {
            get
            {
                return _Groups;
            }
        }

        private void RemoveAllGroups()
        {
            _Groups.Clear();
        }

        private void RemoveAllModes()
        {
            _Modes.Clear();
        }

        #region Applying Changes in the server during update services

        /// <summary>
        /// Hides the base ApplyChanges. A different Id is logged and nothing changes. Otherwise
        /// base fields, then groups, then modes are merged, and Owner is copied last.
        /// </summary>
        public new void ApplyChanges(Place other)
        {
            if (this.Id != other.Id)
            {
                Log.Error(Constant.tag, "different place:" + this.SecuredId + ", "
                                + other.SecuredId);
                return;
            }

            base.ApplyChanges(other);

            ApplyChanges(other._Groups);
            ApplyChanges(other._Modes);

            this.Owner = other.Owner;

        }

        /// <summary>
        /// The result follows the order of the other list. Each entry is looked up by Id; a found
        /// group that passes IsValidObject takes the new values and is kept as the same object,
        /// otherwise the other place's group is used. Groups not in the other list are dropped by
        /// the Clear.
        /// </summary>
        private void ApplyChanges(ThreadSafeList<Group> other)
        {
            if (other.Count == 0)
            {
                _Groups.Clear();
            }
            else
            {
                Group[] tmpArray = new Group[other.Count];
                int i = 0;
                foreach (Group g in other)
                {
                    Group group = FindGroup(g.Id);
                    if (group.IsValidObject())
                    {
                        group.ApplyChanges(g);
                        tmpArray[i++] = group;
                    }
                    else
                    {
                        tmpArray[i++] = g;
                    }
                }
                _Groups.Clear();
                _Groups.AddRange(tmpArray);
            }
        }

        /// <summary>
        /// Same merge as for groups, applied to modes.
        /// </summary>
        private void ApplyChanges(ThreadSafeList<Mode> other)
        {
            if (other.Count == 0)
            {
                _Modes.Clear();
            }
            else
            {
                Mode[] tmpArray = new Mode[other.Count];
                int i = 0;
                foreach (Mode m in other)
                {
                    Mode mode = FindMode(m.Id);
                    if (mode.IsValidObject())
                    {
                        mode.ApplyChanges(m);
                        tmpArray[i++] = mode;
                    }
                    else
                    {
                        tmpArray[i++] = m;
                    }
                }
                _Modes.Clear();
                _Modes.AddRange(tmpArray);
            }
        }
        #endregion

        #region Modes
        /// <summary>
        /// An empty list is returned as the live instance. Otherwise a copy is returned, and it is
        /// sorted with Mode's default comparer only for AsFrequentlyUsed; the stored order never
        /// changes.
        /// </summary>
        public IEnumerable<IMode> Modes(OrderingOption option)
        {
            if (_Modes.Count == 0)
            {
                return _Modes;
            }

            List<Mode> listModes = new List<Mode>(_Modes);

            if (option == OrderingOption.AsFrequentlyUsed)
                listModes.Sort();

            return listModes;
        }
        #endregion

        #region Helper functions for building detailed information
        /// <summary>
        /// Contains uses the list's equality check, so an entry already present is not added twice.
        /// The insert position is the result of FindIndex with BaseSearch.Find for this group's
        /// Index.
        /// </summary>
        public void AddGroup(Group group)
        {
            if (!_Groups.Contains(group))
            {
                BaseSearch match = new BaseSearch((int)group.Index);
                int index = _Groups.FindIndex(match.Find);
                _Groups.Insert(index, group);
            }
        }

        public void AddMode(Mode mode)
        {
            if (!_Modes.Contains(mode))
            {
                BaseSearch match = new BaseSearch((int)mode.Index);
                int index = _Modes.FindIndex(match.Find);
                _Modes.Insert(index, mode);
            }
        }

        /// <summary>
        /// A group that is not found yields a fresh Group instead of null, which is what the merge
        /// above checks with IsValidObject.
        /// </summary>
        public Group FindGroup(string groupId)
        {
            Group _group = _Groups.Find(x => x.Id == groupId);
            return (_group == null ? new Group() : _group);
        }

        public Mode FindMode(string modeId)
        {
            Mode _mode = _Modes.Find(x => x.Id == modeId);
            return (_mode == null ? new Mode() : _mode);
        }

        /// <summary>
        /// Keys that are absent or null keep their earlier values.
        /// </summary>
        public void BuildDetailInfo(JObject jsonObject, string uid)
        {
            try
            {
                if (!JToken.IsNull(jsonObject["Name"]))
                {
                    this.Name = jsonObject["Name"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Nickname"]))
                {
                    Log.Error(Constant.tag, string.Format("Nickname is Not NULL {0}  {1}",jsonObject["Nickname"].Type,jsonObject["Nickname"].Value));
                    this.Nickname = jsonObject["Nickname"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Id"]))
                {
                    this.Id = jsonObject["Id"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Icon"]))
                {
                    this.Icon = jsonObject["Icon"].ToString();
                    
                }
                if (!JToken.IsNull(jsonObject["Owner"]))
                {
                   
                    this.Owner =  jsonObject["Owner"].ToString();
                }
                if (!JToken.IsNull(jsonObject["Index"]))
                {
                    this.Index = UInt32.Parse(jsonObject["Index"].ToString(), CultureInfo.InvariantCulture);
                    // Owner must be read before Index for this check. For example, Index "3" with
                    // an Owner other than uid becomes 1003; if Owner was never set, it stays
                    // String.Empty and is compared as that.
                    if(this.Owner != uid)
                    {
                        this.Index +=  1000;
                    }
                    Log.Debug(Constant.tag, "Place ["+this.Name + "/" + this.Owner + "/" + this.Index.ToString() + "]");
                }



            }
            catch (JsonException e)
            {
                // Only JSON errors are caught and logged; a FormatException or OverflowException
                // from UInt32.Parse reaches the caller.
                Log.Info(Constant.tag, e.StackTrace);
            }

        }
        #endregion
    }
}
