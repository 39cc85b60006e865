/*
 * Identifies a handle by a Profile and a 16-bit sub id, with value equality, a hash built from
 * both fields and an ordering for sorting. Two handles are equal when both fields match, and the
 * hash packs the profile above the sub id, so equal handles hash alike.
 */
using System;

namespace Tizen.TV.Broadcast.TVService.Types
{

    public class TVSHandle : IComparable
    {

        public TVSHandle()
        {
            profileId = Profile.Main;
            subId = 0;
        }
        public TVSHandle(Profile profile, ushort subId)
        {
            profileId = profile;
            this.subId = subId;
        }
        public TVSHandle(TVSHandle that)
        {
            // With a null argument, both fields keep their type defaults.
            if (that != null)
            {
                profileId = that.profileId;
                subId = that.subId;
            }
        }

        Profile _profileId;
        ushort _subId;
        public Profile profileId
        {
            get => _profileId;
            set => _profileId = value;
        }

        public ushort subId
        {
            get => _subId;
            set => _subId = value;
        }

        public override bool Equals(object obj)
        {
            // If parameter is not a TVSHandle return false.
            if (!(obj is TVSHandle))
                return false;

            // If parameter cannot be cast to TVSHandle return false.
            TVSHandle handle = obj as TVSHandle;
            if (handle == null)
                return false;

            // Return true if the fields match:
            return (profileId == handle.profileId)
                && (subId == handle.subId);
        }

        public bool Equals(TVSHandle p)
        {
            //If parameter is null return false:
            if (p == null)
                return false;

            // Return true if the fields match:
            return (profileId == p.profileId) && (subId == p.subId);
        }

        public override int GetHashCode()
        {
            // Shifts the profile into the upper 16 bits and adds the sub id below it, so profile
            // value 2 with subId 5 gives 131077.
            int hashcode = (int)profileId;
            hashcode <<= 16;
            hashcode += subId;
            return hashcode;
        }
        public int CompareTo(object obj)
        {
            // Orders in reverse: a lower profile, or a lower subId within the same profile,
            // returns 1. An ascending sort therefore puts profile 3 before profile 1, and subId 9
            // before subId 2. obj must be a non-null TVSHandle, otherwise this throws.
            if (profileId < ((TVSHandle)obj).profileId)
                return 1;
            else if (profileId == ((TVSHandle)obj).profileId && subId < ((TVSHandle)obj).subId)
                return 1;
            else if (profileId == ((TVSHandle)obj).profileId && subId == ((TVSHandle)obj).subId)
                return 0;
            return -1;
        }
    }
}
