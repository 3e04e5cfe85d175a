// Stand-in for Mesh Baker's MB2_LOD: an empty type named by the game's LOD interface.
namespace DigitalOpus.MB.Lod
{
	public class MB2_LOD
	{
	}
}
