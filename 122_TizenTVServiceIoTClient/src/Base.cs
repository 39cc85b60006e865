/*
 * Holds an item's profile strings (name, nickname, icon, id) plus a score and index, with one
 * private lock guarding the strings and the event. Subclasses can use that same lock through Sync.
 * Setting Id also builds a masked form used in log lines. Equality and hashing depend only on Id,
 * while sorting orders items by Score from highest to lowest. Listeners subscribe through the
 * explicit IBase.OnBasicInformationUpdate event, and ProfileNotify raises it.
 */
using System;

namespace Tizen.TV.Service.IoT.Client
{
    class Base: IEquatable<Base>, IComparable<Base>, IBase
    {
        public uint Score {get; set;}
        public uint Index {get; set;}

        /// <summary>
        /// The fields are assigned directly here, so _Secured_Id stays null until the Id setter
        /// first runs.
        /// </summary>
        internal Base()
        {
            _Name = string.Empty;
            _Nickname = string.Empty;
            _Icon = string.Empty;
            _Id = string.Empty;
            Score = 0;
            Index = 0;
        }

        private string _Name;
        private string _Nickname;
        private string _Icon;
        private string _Id;
        private string _Secured_Id;

        public string Name {
            get {
                lock (_Sync) {
                    return _Name;
                }
            }
            set {
                lock (_Sync) {
                    _Name = value;
                }
            }
        }
        public string Nickname {
            get {
                lock (_Sync) {
                    return _Nickname;
                }
            }
            set {
                lock (_Sync) {
                    _Nickname = value;
                }
            }
        }
        public string Icon {
            get {
                lock (_Sync) {
                    return _Icon;
                }
            }
            set {
                lock (_Sync) {
                    _Icon = value;
                }
            }
        }

        public string Id {
            get {
                lock (_Sync) {
                    return _Id;
                }
            }
            set {
                lock (_Sync) {
                    _Id = value;
                    // Masking keeps every dash-separated segment except the last and replaces the
                    // last one's characters with stars. For example, "ab-cd-1234" becomes
                    // "ab-cd-****", and "abc" with no dash becomes "***".
                    String[] tmp =  value.Split('-');
                    _Secured_Id = string.Empty;
                    for(int i = 0; i < tmp.Length - 1; i++){
                        _Secured_Id = _Secured_Id + tmp[i] + "-";
                    }
                    _Secured_Id += new string('*', tmp[tmp.Length - 1].Length);
                }
            }
        }

        public string SecuredId {
            get {
                lock (_Sync) {
                    return _Secured_Id;
                }
            }
        }

        /// <summary>
        /// Only Id feeds the hash, so it stays consistent with Equals. Changing Id while the object
        /// sits in a hashed collection moves it to a different bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if(obj == null){
                return false;
            }
            Base baseObj = obj as Base;
            if(baseObj == null){
                return false;
            } else {
                return Equals(baseObj);
            }
        }

        public bool Equals(Base other)
        {
            if(other==null){
                return false;
            }
            return (this.Id.Equals(other.Id));
        }

        /// <summary>
        /// Copies fields only when both ids match. Index is left unchanged, and each property takes
        /// the lock on its own, so the copy as a whole is not atomic.
        /// </summary>
        protected void ApplyChanges(Base other)
        {
            if(this.Id == other.Id){
                this.Name = other.Name;
                this.Nickname = other.Nickname;
                this.Icon = other.Icon;
                this.Score = other.Score;
            }
        }

        public bool IsValidObject()
        {
            return this.Id != string.Empty;
        }

        /// <summary>
        /// Sorts by descending score. For example, with this.Score 5 and the other 3,
        /// uint.CompareTo gives 1, which is negated to -1, so this item sorts first. A null
        /// argument compares as smaller.
        /// </summary>
        public int CompareTo(Base compareBase)
        {
            if(compareBase == null){
                return 1;
            } else {
                int result = this.Score.CompareTo(compareBase.Score);
                return (result * -1);
            }
        }

        public bool ProfileNotify(string type, string changedProperty)
        {
            // The handler is copied under the lock and invoked outside it, so listener code runs
            // without holding the lock and a concurrent unsubscribe cannot null it between the
            // check and the call.
            EventHandler<BasicInformationEventArgs> handler = null;
            lock (_Sync) {
                handler = BasicInformationEvent;
            }
            if(handler != null){
                handler(this, new BasicInformationEventArgs(type, changedProperty));
                return true;
            } else {
                Log.Info(Constant.tag, "No handler to notify");
            }

            return false;
        }

        public void RemoveAllBasicInformationEventtHandler()
        {
            // With no subscribers the event field is null, so GetInvocationList throws
            // NullReferenceException, which is caught and logged.
            try {
                lock (_Sync) {
                    Delegate[] delegates = BasicInformationEvent.GetInvocationList();
                    foreach (EventHandler<BasicInformationEventArgs> deleg in delegates)
                    {
                        BasicInformationEvent -= deleg;
                    }
                }
            } catch (NullReferenceException e){
                Log.Info(Constant.tag, "No handler in BasicInformationEvent " + e.Message);
            }
        }

        private event EventHandler<BasicInformationEventArgs> BasicInformationEvent;
        event EventHandler<BasicInformationEventArgs> IBase.OnBasicInformationUpdate
        {
            add {
                lock(_Sync) {
                    // SecuredId takes the same lock again, which Monitor allows on the same
                    // thread.
                    Log.Info(Constant.tag, "+IBase.OnBasicInformationUpdate: " + this.SecuredId);
                    BasicInformationEvent += value;
                }

            }
            remove {
                lock (_Sync) {
                    Log.Info(Constant.tag, "-IBase.OnBasicInformationUpdat: " + this.SecuredId);
                    BasicInformationEvent -= value;
                }
            }
        }

        /// <summary>
        /// Lets derived classes synchronize on the same monitor as these properties and the event.
        /// </summary>
        protected object Sync
        {
            get {
                return _Sync;
            }
        }

        private readonly object _Sync = new object();
    }
}
