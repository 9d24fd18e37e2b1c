// Stand-in for DOTween and its DOTweenAnimation component: a tween jumps to its end value once its
// delay and duration have passed on the engine stand-in's clock, then runs its OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public class Tweener
    {
        float delay;
        Action done;

        // Counts from the next pass of the clock, once the chained SetDelay and OnComplete are in.
        public Tweener(float duration, Action end)
        {
            Engine.After(0, () => Engine.After(delay + duration, () => { end(); done?.Invoke(); }));
        }

        public Tweener SetEase(Ease ease) { return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener OnComplete(Action action) { done = action; return this; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOJump(this Transform t, Vector3 end, float power, int jumps, float duration, bool snapping = false)
        {
            return new Tweener(duration, () => t.position = end);
        }

        public static Tweener DOMoveX(this Transform t, float x, float duration) { return new Tweener(duration, () => t.position.x = x); }
        public static Tweener DOMoveY(this Transform t, float y, float duration) { return new Tweener(duration, () => t.position.y = y); }
        public static Tweener DOScaleY(this Transform t, float y, float duration) { return new Tweener(duration, () => t.localScale.y = y); }
    }

    // Keeps the ids it was asked to play, for the host to show.
    public class DOTweenAnimation : Behaviour
    {
        public List<string> played = new List<string>();
        public void DOPlayById(string id) { played.Add(id); }
        public void DOPlayAllById(string id) { played.Add(id); }
    }
}
