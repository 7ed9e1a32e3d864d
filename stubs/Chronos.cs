// Stand-in for the Chronos time-control package, which can't be had here: the Timekeeper of the scene
// and its clocks, found by key. Only what the game's scripts call.
using UnityEngine;

namespace Chronos
{
    public class Timekeeper : MonoBehaviour
    {
        public static Timekeeper instance;

        void Awake()
        {
            instance = this;
        }

        // The clock of that key among the clocks on the Timekeeper's object.
        public Clock Clock(string key)
        {
            foreach (Clock clock in gameObject.GetComponents<Clock>())
            {
                if (clock.key == key) return clock;
            }
            return null;
        }
    }

    public class Clock : MonoBehaviour
    {
        public string key;
        public float localTimeScale = 1;
    }
}
