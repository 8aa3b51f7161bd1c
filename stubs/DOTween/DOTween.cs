// Stand-in for DOTween (DG.Tweening): a small tween engine run by the engine's frame loop (Time.deltaTime).
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Hidden driver, made on first use and kept across scenes.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration, delay, elapsed;
        internal bool active = true, playing = true, complete, started, autoKill = true;
        internal Object target;
        internal TweenCallback onComplete, onKill;

        internal abstract void Startup();

        // t runs from 0 to 1 over the duration.
        internal abstract void Apply(float t);

        internal void Advance(float dt)
        {
            if (!playing || complete)
                return;
            elapsed += dt;
            if (elapsed < delay)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            float t = duration > 0f ? (elapsed - delay) / duration : 1f;
            if (t >= 1f)
                Finish();
            else
                Apply(t);
        }

        internal void Finish()
        {
            if (!active || complete)
                return;
            if (!started)
            {
                started = true;
                Startup();
            }
            complete = true;
            playing = false;
            Apply(1f);
            if (onComplete != null)
                onComplete();
            if (autoKill)
                Die();
        }

        internal void Die()
        {
            if (!active)
                return;
            active = false;
            if (onKill != null)
                onKill();
        }
    }

    public abstract class Tweener : Tween
    {
    }

    sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly T _end;
        private readonly System.Func<T, T, float, T> _lerp;
        private T _start;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T end, float dur, System.Func<T, T, float, T> lerp)
        {
            _getter = getter;
            _setter = setter;
            _end = end;
            duration = dur;
            _lerp = lerp;
        }

        internal override void Startup()
        {
            _start = _getter();
        }

        internal override void Apply(float t)
        {
            // DOTween's default ease, OutQuad.
            _setter(t >= 1f ? _end : _lerp(_start, _end, t * (2f - t)));
        }
    }

    /// <summary>
    /// Moves a transform's localPosition through random offsets that shrink and end where it
    /// started.
    /// </summary>
    sealed class ShakeTweener : Tweener
    {
        private readonly Transform _transform;
        private readonly Vector3 _strength;
        private readonly int _vibrato;
        private readonly float _randomness;
        private readonly bool _snapping, _fadeOut;
        private Vector3 _start;
        private Vector3[] _offsets;

        public ShakeTweener(Transform transform, float dur, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            _transform = transform;
            target = transform;
            duration = dur;
            _strength = strength;
            _vibrato = vibrato;
            _randomness = randomness;
            _snapping = snapping;
            _fadeOut = fadeOut;
        }

        internal override void Startup()
        {
            _start = _transform.localPosition;
            int count = System.Math.Max(2, (int)(_vibrato * duration));
            _offsets = new Vector3[count + 1];
            float angle = Random.Range(0f, 360f);
            for (int i = 1; i < count; i++)
            {
                float fade = _fadeOut ? 1f - (float)(i - 1) / count : 1f;
                float rad = angle * System.MathF.PI / 180f;
                // The z strength is never used, so every offset lies in the x-y plane. DOTween's
                // shake with a Vector3 strength also moves z by strength.z.
                _offsets[i] = new Vector3(System.MathF.Cos(rad) * _strength.x * fade, System.MathF.Sin(rad) * _strength.y * fade, 0f);
                angle = angle - 180f + Random.Range(-_randomness, _randomness);
            }
        }

        internal override void Apply(float t)
        {
            int count = _offsets.Length - 1;
            float pos = t * count;
            int i = System.Math.Min((int)pos, count - 1);
            float f = pos - i;
            Vector3 a = _offsets[i], b = _offsets[i + 1];
            float x = _start.x + a.x + (b.x - a.x) * f, y = _start.y + a.y + (b.y - a.y) * f, z = _start.z + a.z + (b.z - a.z) * f;
            if (_snapping)
            {
                x = Mathf.Round(x);
                y = Mathf.Round(y);
                z = Mathf.Round(z);
            }
            _transform.localPosition = new Vector3(x, y, z);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _driver;

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new ValueTweener<int>(getter, setter, endValue, duration,
                (a, b, t) => (int)System.Math.Round(a + (b - a) * t)));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new ValueTweener<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        // The tweens still moving: the host waits for them before it calls the screen settled.
        public static int TotalPlayingTweens()
        {
            return _driver == null ? 0 : _tweens.FindAll(t => t.active && t.playing && !t.complete).Count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            // A driver that was destroyed (the engine was reset) takes its tweens with it.
            if (_driver == null)
            {
                _tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _driver = go.AddComponent<DOTweenComponent>();
            }
            _tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in _tweens.ToArray())
            {
                // Like DOTween's safe mode: a tween whose target was destroyed is killed.
                if (t.active && (object)t.target != null && t.target == null)
                    t.Die();
                if (t.active)
                    t.Advance(deltaTime);
            }
            _tweens.RemoveAll(t => !t.active);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return DOTween.Add(new ShakeTweener(target, duration, strength, vibrato, randomness, snapping, fadeOut));
        }
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        /// <summary>
        /// Jumps to the end and fires OnComplete (then OnKill if it auto-kills).
        /// </summary>
        public static void Complete(this Tween t)
        {
            if (t != null)
                t.Finish();
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null)
                return;
            if (complete)
                t.Finish();
            t.Die();
        }

        public static void PlayForward(this Tween t)
        {
            if (t != null && t.active && !t.complete)
                t.playing = true;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }
}
