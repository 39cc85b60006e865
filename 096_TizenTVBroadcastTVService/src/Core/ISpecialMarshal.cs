/*
 * Lets a type write its own data to a Serializer and read it back from a Deserializer.
 */
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.Core
{
    internal interface ISpecialMarshal
    {
        void Serialize(Serializer serializer, TagAttribute attr);

        void Deserialize(Deserializer deserializer);
    }
}
