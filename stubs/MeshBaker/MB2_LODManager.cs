// Stand-in for Mesh Baker's MB2_LODManager: empty, only its BakerPrototype type is named by the game's LOD interface.
namespace DigitalOpus.MB.Lod
{
	public class MB2_LODManager
	{
		public class BakerPrototype
		{
		}
	}
}
