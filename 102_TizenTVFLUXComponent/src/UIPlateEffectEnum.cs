/*
 * Internal two-member enum, usable only inside this assembly.
 */
namespace Tizen.TV.FLUX.Component
{
    internal enum UIPlateEffectEnum
    {
        /// <summary>
        /// Value zero, so unassigned fields of this type hold it.
        /// </summary>
        Default,
        LineEffect,
    }
}
