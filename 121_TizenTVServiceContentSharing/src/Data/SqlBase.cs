using System;

namespace Tizen.TV.Service.ContentSharing
{
    /// <summary>
    /// A request's statement: its type and the contents it addresses.
    /// </summary>
    public abstract class SqlBase
    {
        protected SqlBase(SqlType type)
        {
            Type = type;
        }

        public SqlType Type { get; }

        public Uri Uri { get; set; }

        /// <summary>
        /// Throws ArgumentException when the statement can't be sent.
        /// </summary>
        public virtual void CheckValidation()
        {
            if (Uri == null)
            {
                throw new ArgumentException("[CoSS] " + Type + ": no Uri");
            }
        }
    }
}
