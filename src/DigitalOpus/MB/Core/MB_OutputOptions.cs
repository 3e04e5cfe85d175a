/*
 * Four bake output targets: a prefab, meshes in place, texture atlases only, or a scene object.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB_OutputOptions { bakeIntoPrefab, bakeMeshsInPlace, bakeTextureAtlasesOnly, bakeIntoSceneObject }
}
