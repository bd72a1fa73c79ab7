// Stand-in for the DOTween plug-in (DG.Tweening): the two rotation tweens that the scripts call,
// with RotateMode.LocalAxisAdd, spread over their duration as frames run.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode { LocalAxisAdd }

    public static class ShortcutExtensions
    {
        /// <summary>Turns by the given angles on the local axes over the duration.</summary>
        public static void DOLocalRotate(this Transform target, Vector3 by, float duration, RotateMode mode) =>
            Host.StartRoutine(Turn(target, by, duration));

        public static void DORotate(this Rigidbody target, Vector3 by, float duration, RotateMode mode) =>
            Host.StartRoutine(Turn(target.transform, by, duration));

        static IEnumerator Turn(Transform target, Vector3 by, float duration)
        {
            for (float done = 0; done < duration; done += Time.deltaTime)
            {
                float part = System.Math.Min(Time.deltaTime, duration - done);
                target.localRotation = target.localRotation * Quaternion.Euler(by * (part / duration));
                yield return null;
            }
        }
    }
}
