// Stand-in for HOTween: a tween sets the named property to its end value once its delay and
// duration are over on the engine's clock; nothing moves in between.
using System.Collections;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        EaseInOutSine,
        EaseOutSine
    }

    public static class HOTween
    {
        public static void To(object target, float duration, string propertyName, object endValue, bool isRelative, EaseType easeType, float delay)
        {
            Engine.Run(CoTween(target, delay + duration, propertyName, endValue));
        }

        static IEnumerator CoTween(object target, float seconds, string propertyName, object endValue)
        {
            yield return new WaitForSeconds(seconds);
            target.GetType().GetProperty(propertyName).SetValue(target, endValue);
        }
    }
}
