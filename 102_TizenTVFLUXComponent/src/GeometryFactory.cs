/*
 * Caches one Geometry per GeometryType in a process-wide instance made on first use, so every
 * caller asking for the same type shares a single object.
 */
using System.Collections.Generic;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Hands out one shared geometry per type, made on first request.
    /// </summary>
    internal class GeometryFactory
    {
        internal enum GeometryType
        {
            TEXTURE_256,
        }

        private static GeometryFactory instance;

        private readonly Dictionary<GeometryType, Geometry> geometries = new Dictionary<GeometryType, Geometry>();

        internal static GeometryFactory Instance => instance ??= new GeometryFactory();

        internal Geometry GetGeometry(GeometryType type)
        {
            if (!geometries.TryGetValue(type, out Geometry geometry))
            {
                // The geometry is made empty and stored before it is returned, so later calls
                // reuse it.
                geometry = new Geometry();
                geometries[type] = geometry;
            }
            return geometry;
        }
    }
}
