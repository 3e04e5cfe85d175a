/*
 * Options for lightmapping combined meshes, from keeping the current lightmaps to generating a new
 * UV2 layout.
 */
namespace DigitalOpus.MB.Core
{
    public enum MB2_LightmapOptions
    {
        preserve_current_lightmapping,
        ignore_UV2,
        copy_UV2_unchanged,
        generate_new_UV2_layout,
    }
}
