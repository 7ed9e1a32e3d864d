// Stand-in for the Mad Level Manager package, which can't be had here: the level slider's drag
// behaviour, which the popups enable and disable.
using UnityEngine;

namespace MadLevelManager
{
    public class MadDragStopDraggable : MonoBehaviour { }
}
