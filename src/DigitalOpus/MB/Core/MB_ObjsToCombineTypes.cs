/*
 * Filters the objects to combine to prefabs only, scene objects only, or either.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB_ObjsToCombineTypes { prefabOnly, sceneObjOnly, dontCare }
}
