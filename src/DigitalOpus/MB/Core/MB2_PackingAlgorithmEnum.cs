/*
 * Chooses between Unity's PackTextures and the MeshBakerTexturePacker for packing textures.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB2_PackingAlgorithmEnum {
        UnitysPackTextures,
        MeshBakerTexturePacker }
}
