/*
 * Distinguishes combining for a plain MeshRenderer from combining for a SkinnedMeshRenderer.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB_RenderType { meshRenderer, skinnedMeshRenderer }
}
