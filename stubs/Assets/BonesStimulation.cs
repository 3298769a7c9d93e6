// Stand-in for the Bones Stimulator asset (namespace FIMSpace.BonesStimulation): a component src
// only enables and disables.
using UnityEngine;

namespace FIMSpace.BonesStimulation
{
    public class BonesStimulator : MonoBehaviour
    {
    }
}
