/*
 * Three targets for baked output: a scene object, mesh assets baked in place, or a prefab.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB2_OutputOptions { bakeIntoSceneObject, bakeMeshAssetsInPlace, bakeIntoPrefab }
}
