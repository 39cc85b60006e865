using Tizen.TV.Broadcast.TVService.Core;

namespace Tizen.TV.Broadcast.TVService.Types
{
    /// <summary>
    /// The class to encapsulate a tvMode data and its functions.
    /// </summary>
    public class TvMode
    {
        // TvMode tags
        /// <summary>
        /// The class which has tag for structure data.
        /// </summary>
        public enum Tag
        {
            /// <summary>
            /// These tag values become the serialized field numbers, so reordering or inserting
            /// members changes the binary layout.
            /// </summary>
            AntennaMode,
            ServiceMode
        }

        /// <summary>
        /// Represents the type of antenna for tv service.
        /// </summary>
        [TagAttribute(Tag.AntennaMode)]
        private AntennaMode _antennaMode;
        public AntennaMode antennaMode
        {
            get
            {
                return _antennaMode;
            }
            set
            {
                _antennaMode = value;
            }
        }

        /// <summary>
        /// Represents the service mode of this tv service.
        /// </summary>
        [TagAttribute(Tag.ServiceMode)]
        private ServiceMode _serviceMode;
        public ServiceMode serviceMode
        {
            get
            {
                return _serviceMode;
            }
            set
            {
                _serviceMode = value;
            }
        }

        /// <summary>
        /// Represents the default constructor of TV Mode.
        /// </summary>
        public TvMode()
        {
            antennaMode = AntennaMode.Undefined;
            serviceMode = ServiceMode.Unknown;
        }

        /// <summary>
        /// Parameterized constructor to initializes data into class members.
        /// </summary>
        /// <param name="AntennaMode">Represents an predefined type of antenna.</param>
        /// <param name="ServiceMode">Represents an predefined service mode.</param>
        public TvMode(AntennaMode AntennaMode, ServiceMode ServiceMode)
        {
            antennaMode = AntennaMode;
            serviceMode = ServiceMode;
        }

        /// <summary>
        /// Copy constructor of TvMode.
        /// </summary>
        /// <param name="that">Represents the reference of TvMode object.</param>
        public TvMode(TvMode that)
        {
            // A null source yields the same defaults as the parameterless constructor instead of
            // throwing.
            if (that != null)
            {
                antennaMode = that.antennaMode;
                serviceMode = that.serviceMode;
            }
            else
            {
                antennaMode = AntennaMode.Undefined;
                serviceMode = ServiceMode.Unknown;
            }
        }

        public ulong GetId()
        {
            // Packs the antenna mode into bits 16 and up and the service mode into the low 16
            // bits; e.g. antenna 2 and service 5 give 0x20005. Only the low byte of antenna mode
            // and the low 16 bits of service mode are kept, so larger values would collide.
            return (ulong)(byte)antennaMode << 16 | (ulong)(ushort)serviceMode;
        }

        /// <summary>
        /// Equalizer operator to compare 2 objects.
        /// </summary>
        /// <param name="lhs">Represents the left hand side TVMode object.</param>
        /// <param name="rhs">Represents the right hand side TVMode object.</param>
        /// <returns> lhs and rhs are equal returns true, unequal for false.</returns>
        public static bool operator ==(TvMode lhs, TvMode rhs)
        {
            // The casts to object are needed so the null checks do not call this operator again
            // and recurse without end.
            if ((object)lhs == null && (object)rhs == null)
            {
                return true;
            }
            else if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }
            else
            {
                // Equality compares the same two fields that GetId packs, so equal objects always
                // hash alike.
                return (lhs.antennaMode == rhs.antennaMode && lhs.serviceMode == rhs.serviceMode);
            }

        }

        /// <summary>
        /// Non-equalizer operator to compare 2 objects.
        /// </summary>
        /// <param name="lhs">Represents the left hand side TVMode object.</param>
        /// <param name="rhs">Represents the right hand side TVMode object.</param>
        /// <returns> lhs and rhs are unequal returns true, equal for false.</returns>
        public static bool operator !=(TvMode lhs, TvMode rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Overriding the Equals method from System.Object class.
        /// </summary>
        /// <param name="obj"> Represents the object to check whether equals.</param>
        /// <returns>returns same if Equal,different for not equal.</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a TvMode, including null, is never equal.
            if (obj is TvMode)
                return this == obj as TvMode;
            else
                return false;
        }

        /// <summary>
        /// Overriding the GetHashCode method from System.Object class.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the packed id rather than each field, keeping the hash in step with the
            // equality rule.
            return GetId().GetHashCode();
        }
    }
}
