/*
 * Holds position, scale and alpha tween settings and copies them onto the three tweeners a
 * GameLabelWithEffects hands out. By default every duration is 2 seconds with no delay, scale
 * stays at one, alpha fades from 0 to 1, positions are zero vectors and curves are null. Apply
 * overwrites from, to, duration, delay and curve on each tweener, so one style can be applied to
 * many labels.
 */
using UnityEngine;

namespace MUGame
{
    class TweenStyle
    {
        public TweenStyle()
        {
            // One local is reused: first as the 2-second duration for all three tracks, then set
            // to 0 for all three delays.
            var d = 2f;
            AlphaDuration = d;
            ScaleDuration = d;
            PositionDuration = d;

            d = 0;
            AlphaDelay = d;
            ScaleDelay = d;
            PositionDelay = d;

            // With equal from and to scale, scale does not change unless a caller overrides one of
            // them.
            FromScale = Vector3.one;
            ToScale = Vector3.one;
            FromAlpha = 0;
            ToAlpha = 1;
        }

        public Vector3 FromPosition { get; set; }

        public Vector3 ToPosition { get; set; }

        public float PositionDuration { get; set; }

        public float PositionDelay { get; set; }

        public AnimationCurve PositionCurve { get; set; }

        public Vector3 FromScale { get; set; }

        public Vector3 ToScale { get; set; }

        public float ScaleDuration { get; set; }

        public float ScaleDelay { get; set; }

        public AnimationCurve ScaleCurve { get; set; }

        public float FromAlpha { get; set; }

        public float ToAlpha { get; set; }

        public float AlphaDuration { get; set; }

        public float AlphaDelay { get; set; }

        public AnimationCurve AlphaCurve { get; set; }

        public void Apply(GameLabelWithEffects target)
        {
            // A null target makes Apply a no-op.
            if (target == null)
                return;

            GOGUI.TweenPosition tp;
            GOGUI.TweenScale ts;
            GOGUI.TweenAlpha ta;
            // The label supplies its tweeners through out parameters, and the assignments below
            // write straight into them.
            target.GetTweener(out tp, out ts, out ta);

            tp.from = FromPosition;
            tp.to = ToPosition;
            tp.duration = PositionDuration;
            tp.delay = PositionDelay;
            // Curves left unset are passed through as null.
            tp.animationCurve = PositionCurve;

            ts.from = FromScale;
            ts.to = ToScale;
            ts.duration = ScaleDuration;
            ts.delay = ScaleDelay;
            ts.animationCurve = ScaleCurve;

            ta.from = FromAlpha;
            ta.to = ToAlpha;
            ta.duration = AlphaDuration;
            ta.delay = AlphaDelay;
            ta.animationCurve = AlphaCurve;
        }
    }
}
