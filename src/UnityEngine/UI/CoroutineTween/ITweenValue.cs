/*
 * Contract a coroutine tween drives: apply a percentage, report its timing, and check its target.
 */
namespace UnityEngine.UI.CoroutineTween
{
    internal interface ITweenValue
    {
        void TweenValue(float floatPercentage);

        bool ignoreTimeScale { get; }
        float duration { get; }

        bool ValidTarget();
    }
}
