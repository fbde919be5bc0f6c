/*
 * Empty base type for per-object data that a culling storage attaches.
 */
namespace Skyhook.Graphics.Core.Cullers
{
    class CullerStorageData
    {

    }
}
