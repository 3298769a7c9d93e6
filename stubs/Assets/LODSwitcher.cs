// Stand-in for the SimpleLOD LODSwitcher component: keeps the LOD level it is given.
using UnityEngine;

public class LODSwitcher : MonoBehaviour
{
    [SerializeField] internal int lodLevel = 0;

    public int GetLODLevel()
    {
        return lodLevel;
    }

    public void SetLODLevel(int level)
    {
        lodLevel = level;
    }
}
