// Stand-in for Mesh Baker's LODCluster: an empty type named by the game's LOD interface.
namespace DigitalOpus.MB.Lod
{
	public class LODCluster
	{
	}
}
