using System;
using Tizen;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Quavilor.Tizen.SmartThings.Client
{
	/// <summary>
	///  This class represents the group instance.
	///</summary>
	public class Group : CommonGroup
	{
		private List<Subgroup> _subgroups;

#region constructor / destructor
		/// <summary>
		///  Default constructor for the Group class.
		///</summary>
		/// {isInternal=true}
		internal Group():base()
		{
			Log.Debug("SC_CSAPI", "Group Constructor ");

			_subgroups = new List<Subgroup>();
		}

		/// <summary>
		///  Default destructor for the Group class.
		///</summary>
		/// {isInternal=true}
		~Group()
		{
			// After finalization Subgroups would throw, but nothing can reach a finalized object
			// through normal references.
			_subgroups = null;
		}
#endregion

#region public interface

		/// <summary>
		/// <para> Attribute - List of subgroup created by application - It provides the scheme attribute of device </para>
		///</summary>
		public ReadOnlyCollection<Subgroup> Subgroups
		{
			get
			{
				return _subgroups.AsReadOnly();
			}
		}
#endregion

#region internal local function
		internal void AddSubgroup(Subgroup subgroup, string groupId)
		{
			// One subgroup is kept per id, provided the groupId argument matches subgroup.Id;
			// otherwise the entry removed and the entry added can differ.
			_subgroups.RemoveAll(x => x.Id == groupId);

			_subgroups.Add(subgroup);
		}
#endregion
	}
}
