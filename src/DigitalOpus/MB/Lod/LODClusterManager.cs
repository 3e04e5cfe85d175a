/*
 * Contract for managers that find the LODCluster for an MB2_LOD, remove clusters by bounds, supply
 * a baker prototype, and clear, destroy, check and draw their clusters.
 */
using UnityEngine;
using DigitalOpus.MB.Core;

namespace DigitalOpus.MB.Lod
{
    public interface LODClusterManager
    {
        MB2_LogLevel LOG_LEVEL { get; set; }

        MB2_LODManager.BakerPrototype GetBakerPrototype();

        void Clear();

        void RemoveCluster(Bounds b);

        LODCluster GetClusterFor(MB2_LOD lod);

        void UpdateSkinnedMeshApproximateBounds();

        void Destroy();

        void CheckIntegrity();

        void DrawGizmos();
    }
}
