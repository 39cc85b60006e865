using System;
using System.Collections.Generic;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// A copy: from the contents the Uri addresses (or the Sources, local paths) to TargetUri, whose
    /// host's provider runs with TargetUserConfigurationInfo.
    /// </summary>
    public class SqlCopyTo : SqlBase
    {
        public SqlCopyTo() : base(SqlType.CopyTo)
        {
        }

        public List<string> Sources { get; set; }

        public SqlUri TargetUri { get; set; }

        public UserConfigurationInfo TargetUserConfigurationInfo { get; set; }

        public override void CheckValidation()
        {
            if (Uri == null && (Sources == null || Sources.Count == 0))
            {
                throw new ArgumentException("[CoSS] CopyTo: no Uri or Sources");
            }
            if (TargetUri == null)
            {
                throw new ArgumentException("[CoSS] CopyTo: no TargetUri");
            }
        }
    }
}
