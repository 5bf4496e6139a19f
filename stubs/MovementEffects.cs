// Stand-in for More Effective Coroutines (MovementEffects.Timing), which is not on this machine:
// a coroutine yields the game time at which its next step runs; the engine's frame loop runs it.
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
    public enum Segment
    {
        Update
    }

    public static class Timing
    {
        internal static readonly List<(IEnumerator<float> routine, string tag)> coroutines = new List<(IEnumerator<float>, string)>();

        public static void RunCoroutine(IEnumerator<float> coroutine, Segment segment, string tag = null)
        {
            if (coroutine.MoveNext())
            {
                coroutines.Add((coroutine, tag));
            }
        }

        public static float WaitForSeconds(float waitTime) => (float)Engine.now + waitTime;

        public static void KillCoroutines(string tag) => coroutines.RemoveAll(c => c.tag == tag);

        internal static void Run(double now)
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.routine.Current <= now + 1e-4 && coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }
    }
}
