/*
 * Plays floating combat-number, tip, scroller and passive-skill animations on a UI text label by
 * driving its position, scale and alpha tweeners. PlayEffect is the entry point: it cancels any
 * pending stop timer, schedules a timeout fallback for most effects, runs the effect's own setup,
 * then applies a preset TweenStyle from the static table if one exists. Completion comes either
 * from a tweener's finished event or from the timeout, and both end in OnEffectFinished. The
 * IsPlaying guard there makes sure the hide and the Lua callback run once per play. SetOPos and
 * SetMoveUpDis must be called before PlayEffect, because several effects compute their targets
 * from them.
 */
using MUCore;
using MUEngine;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using GOGUI;
using System.Collections.Generic;
using LuaInterface;

namespace MUGame {
	public class GameLabelWithEffects : GameLabel
	{
        /// <summary>
        /// Preset animations keyed by effect, built once in the static constructor and shared by
        /// every instance. Several keys point to the same TweenStyle object, so changing one
        /// changes all the effects that share it.
        /// </summary>
        private static Dictionary<ELabelEffect, TweenStyle> tweenStyles;
        static GameLabelWithEffects()
        {
            InitializeLabelStyles();
        }
        /// <summary>
        /// Set by PlayEffect and cleared by OnEffectFinished. Effects that set no finish event and
        /// no timeout, such as MoveUpForTips, leave it true until a later effect finishes.
        /// </summary>
        public bool IsPlaying;
        /// <summary>
        /// String passed to the Lua finish callback; reset to empty when the callback is removed.
        /// </summary>
        private String _mParam = String.Empty;
        private LuaFunction _OnFinishFun;
        /// <summary>
        /// Base position for the tip, system-text and scroller effects. For scrollers its x is the
        /// visible width and its y is the row height; zeroed by OnInit.
        /// </summary>
        private Vector3 oPos;
        private float moveUpDis;
        /// <summary>
        /// When true, the label is deactivated on finish. The two scroller effects set it to false,
        /// and nothing here sets it back.
        /// </summary>
        private bool autoHide = true;

        //定一些和UI特效相关的变量.
        const string TITLE_FONT_NAME = "Title.TTF";
        /// <summary>
        /// Font loaded for the passive-skill effect; released and cleared in
        /// StopPassiveSkillEffect.
        /// </summary>
        private Font titleFont;
        /// <summary>
        /// Snapshot of the label's look taken before the passive-skill effect changes it; null when
        /// there is nothing to restore.
        /// </summary>
        TextStyleRecord defaultStyle;
        /// <summary>
        /// Holds the font, size and outline state of a Text so that a temporary restyle can be
        /// undone.
        /// </summary>
        class TextStyleRecord
        {
            int fontSize;
            Font font;
            bool hasOutline;
            public TextStyleRecord(Text uiText)
            {
                fontSize = uiText.fontSize;
                font = uiText.font;
                hasOutline = uiText.GetComponent<Outline>() != null;
            }
            /// <summary>
            /// Restores the font and size. The Outline component is destroyed only if none existed
            /// when the snapshot was taken, so an outline the label already had is kept.
            /// </summary>
            public void Resume(Text uiText)
            {
                if (uiText == null) return;
                uiText.font = font;
                uiText.fontSize = fontSize;
                if (!hasOutline)
                {
                    Outline outline = uiText.GetComponent<Outline>();
                    GameObject.DestroyImmediate(outline);
                }
            }

        }

        /// <summary>
        /// Every style except passiveSkill starts at scale (0,0,1) and fades from 0 to 1. The curve
        /// keys shape how far along that range each property is over normalized time.
        /// </summary>
        private static void InitializeLabelStyles()
        {
            tweenStyles = new Dictionary<ELabelEffect, TweenStyle>();

            TweenStyle enemyDamage = CreateStyle(1f, new Vector3(0f, -50f, 0f), new Vector3(0f, 200f, 0f), new Vector3(0f, 0f, 1f));
            enemyDamage.PositionCurve = CreateTangentCurve(0f, 0.3f, 0f, 0.15f, 0.3f, 0.21f, 1f, 0.7f, 0.68f);
            enemyDamage.ScaleCurve = CreateTangentCurve(0f, 0.6f, 0f, 0.06f, 1.1f, 0.41f, 0.15f, 0.7f, -0.18f, 1f, 0.7f, 0.06f);
            enemyDamage.AlphaCurve = CreateTangentCurve(0f, 0.5f, 0f, 0.125f, 1f, 0.2f, 0.76f, 1f, -0.065f, 1f, 0.3f, -1f);
            tweenStyles[ELabelEffect.EnemyDamage] = enemyDamage;

            TweenStyle meDamage = CreateStyle(1f, new Vector3(0f, -50f, 0f), new Vector3(0f, 200f, 0f), new Vector3(0f, 0f, 1f));
            meDamage.PositionCurve = CreateTangentCurve(0f, 0.3f, 0f, 0.55f, 0.47f, 0.39f, 1f, 0.7f, 1f);
            meDamage.ScaleCurve = CreateTangentCurve(0f, 0.9f, 0f, 0.15f, 0.91f, -0.37f, 0.35f, 0.75f, -0.28f, 1f, 0.7f, 0.13f);
            meDamage.AlphaCurve = CreateTangentCurve(0f, 0.5f, 0f, 0.125f, 1f, 0.2f, 0.875f, 1f, -0.065f, 1f, 0.3f, -1f);
            tweenStyles[ELabelEffect.MeDamage] = meDamage;
            // Recover reuses the exact MeDamage style instance.
            tweenStyles[ELabelEffect.Recover] = meDamage;

            TweenStyle crit = CreateStyle(1f, new Vector3(0f, -50f, 0f), new Vector3(0f, 200f, 0f), new Vector3(0f, 0f, 1f));
            crit.PositionCurve = CreateTangentCurve(
                0f, 0.3f, 0.1701752f,
                0.1494336f, 0.3017369f, 0.2385335f,
                0.9972302f, 0.6982031f, 0.6846898f);
            crit.ScaleCurve = CreateTangentCurve(
                0f, 0.6f, 0f,
                0.03584444f, 1.816719f, 14.07266f,
                0.08045709f, 1.989057f, 0.268677f,
                0.1393437f, 0.9647776f, -30.72023f,
                0.1609188f, 1.16545f, 20.77699f,
                0.1809251f, 0.9367865f, -9.054542f,
                0.1998987f, 1.114104f, 8.23468f,
                0.2174375f, 0.9994262f, -0.4811994f,
                0.9989421f, 1f, 0.05733098f);
            crit.AlphaCurve = CreateTangentCurve(
                0.0007133484f, 0.498291f, 0f,
                0.1251936f, 1.00243f, 0.1975894f,
                0.7611007f, 1.017519f, -0.06526709f,
                1.002833f, 0.3037427f, -1.000748f);
            tweenStyles[ELabelEffect.EnemyCrit] = crit;
            tweenStyles[ELabelEffect.MeCrit] = crit;
            tweenStyles[ELabelEffect.MeImmune] = crit;
            tweenStyles[ELabelEffect.EnemyImmune] = crit;
            tweenStyles[ELabelEffect.EnemySuckUp] = crit;
            tweenStyles[ELabelEffect.MeSuckUp] = crit;
            tweenStyles[ELabelEffect.EnemyHitSide] = crit;
            tweenStyles[ELabelEffect.MeHitSide] = crit;

            // Block moves sideways from x=0 to x=100. Its position curve alternates between +0.03
            // and -0.03 every 0.1, which gives a small back-and-forth wobble around the start
            // instead of a full slide.
            TweenStyle block = CreateStyle(0.5f, new Vector3(0f, 55f, 0f), new Vector3(100f, 55f, 0f), new Vector3(0f, 0f, 1f));
            block.PositionCurve = CreateCurve(0f, 0f, 0.1f, 0.03f, 0.2f, -0.03f, 0.3f, 0.03f, 0.4f, -0.03f, 0.5f, 0.03f,
                0.6f, -0.03f, 0.7f, 0.03f, 0.8f, -0.03f, 0.9f, 0.03f, 1f, 0f);
            block.ScaleCurve = CreateCurve(0f, 0.8f, 1f, 0.8f);
            block.AlphaCurve = CreateCurve(0f, 1f, 0.8f, 1f, 1f, 0f);
            tweenStyles[ELabelEffect.EnemyBlock] = block;
            tweenStyles[ELabelEffect.MeBlock] = block;

            TweenStyle miss = CreateStyle(0.5f, new Vector3(0f, 0f, 0f), new Vector3(0f, 100f, 0f), new Vector3(0f, 0f, 1f));
            miss.PositionCurve = CreateCurve(0f, 0.1f, 0.1f, 0.1f, 0.2f, 0.4f, 1f, 0.4f);
            miss.ScaleCurve = CreateCurve(0f, 0.7f, 1f, 0.7f);
            miss.AlphaCurve = CreateCurve(0f, 1f, 1f, 0f);
            tweenStyles[ELabelEffect.MeMiss] = miss;
            tweenStyles[ELabelEffect.EnemyMiss] = miss;

            TweenStyle exp = CreateStyle(0.8f, new Vector3(200f, -80f, 0f), new Vector3(200f, 80f, 0f), new Vector3(0f, 0f, 1f));
            exp.PositionCurve = CreateCurve(0f, 0.3f, 1f, 0.7f);
            exp.ScaleCurve = CreateCurve(0f, 0.9f, 0.12f, 0.9f, 0.24f, 0.9f, 0.5f, 0.7f, 1f, 0.7f);
            exp.AlphaCurve = CreateCurve(0f, 0.5f, 0.125f, 1f, 0.875f, 1f, 1f, 0.3f);
            tweenStyles[ELabelEffect.Exp] = exp;

            TweenStyle battleScore = CreateStyle(0.8f, new Vector3(300f, -80f, 0f), new Vector3(300f, 80f, 0f), new Vector3(0f, 0f, 1f));
            battleScore.PositionCurve = CreateCurve(0f, 0.3f, 1f, 0.7f);
            battleScore.ScaleCurve = CreateCurve(0f, 0.9f, 0.12f, 0.9f, 0.24f, 0.9f, 0.5f, 0.7f, 1f, 0.7f);
            battleScore.AlphaCurve = CreateCurve(0f, 0.5f, 0.125f, 1f, 0.875f, 1f, 1f, 0.3f);
            tweenStyles[ELabelEffect.EvilBattleScore] = battleScore;

            // The only preset that starts at full scale (1,1,1); its scale curve is flat at 1, so
            // the label never grows or shrinks.
            TweenStyle passiveSkill = CreateStyle(1.5f, new Vector3(0f, 50f, 0f), new Vector3(0f, 80f, 0f), new Vector3(1f, 1f, 1f));
            passiveSkill.PositionCurve = CreateTangentCurve(0f, 0f, 0f, 0.1f, 0.4f, 0.5f, 0.9f, 0.6f, 0.5f, 1f, 1f, 0f);
            passiveSkill.ScaleCurve = CreateTangentCurve(0f, 1f, 0f, 1f, 1f, 0f);
            passiveSkill.AlphaCurve = CreateTangentCurve(0f, 0f, 0f, 0.05f, 1f, 0f, 0.95f, 1f, 0f, 1f, 0f, 0f);
            tweenStyles[ELabelEffect.PassiveSkill] = passiveSkill;
        }

        /// <summary>
        /// All three tweeners share one duration with no delay; alpha always runs 0 to 1 and scale
        /// always ends at Vector3.one. Callers change only the curves afterwards.
        /// </summary>
        private static TweenStyle CreateStyle(float duration, Vector3 fromPosition, Vector3 toPosition, Vector3 fromScale)
        {
            TweenStyle style = new TweenStyle();
            style.PositionDuration = duration;
            style.PositionDelay = 0f;
            style.FromPosition = fromPosition;
            style.ToPosition = toPosition;
            style.ScaleDuration = duration;
            style.ScaleDelay = 0f;
            style.FromScale = fromScale;
            style.ToScale = Vector3.one;
            style.AlphaDuration = duration;
            style.AlphaDelay = 0f;
            style.FromAlpha = 0f;
            style.ToAlpha = 1f;
            return style;
        }

        //按 (时间, 值) 成对添加关键帧, 切线自动平滑.
        private static AnimationCurve CreateCurve(params float[] timeValues)
        {
            AnimationCurve curve = new AnimationCurve();
            // The loop needs a complete pair, so a trailing odd value is ignored. For example,
            // (0,1,0.8,1,1,0) gives three keys: (0,1), (0.8,1), (1,0).
            for (int i = 0; i + 1 < timeValues.Length; i += 2)
            {
                curve.AddKey(timeValues[i], timeValues[i + 1]);
            }
            return curve;
        }

        //按 (时间, 值, 切线) 三个一组添加关键帧, 入切线与出切线相同.
        private static AnimationCurve CreateTangentCurve(params float[] keys)
        {
            AnimationCurve curve = new AnimationCurve();
            // Only complete triples become keys. For example, (0,1,0,1,1,0) yields (0,1) and
            // (1,1), both with flat tangents.
            for (int i = 0; i + 2 < keys.Length; i += 3)
            {
                curve.AddKey(new Keyframe(keys[i], keys[i + 1], keys[i + 2], keys[i + 2]));
            }
            return curve;
        }

        private EventDelegate _delEnd;
        /// <summary>
        /// Created once and reused, so the same delegate instance can later be removed from each
        /// tweener in RemoveDelEnd.
        /// </summary>
        private EventDelegate delEnd
        {
            get
            {
                if (_delEnd == null)
                {
                    _delEnd = new EventDelegate(OnEffectFinished);
                }
                return _delEnd;
            }
        }
        private TweenPosition _tp;
        /// <summary>
        /// The tp, ts and ta properties add the tweener component the first time they are read.
        /// Code that must not create components, such as StopEffect and RemoveDelEnd, reads the
        /// backing fields instead.
        /// </summary>
        private TweenPosition tp
        {
            get
            {
                if (_tp == null)
                {
                    _tp = MUUtility.GetOrAddComponent<TweenPosition>(gameObject);
                }
                return _tp;
            }
        }
        private TweenScale _ts;
        private TweenScale ts
        {
            get
            {
                if (_ts == null)
                {
                    _ts = MUUtility.GetOrAddComponent<TweenScale>(gameObject);
                }
                return _ts;
            }
        }
        private TweenAlpha _ta;
        private TweenAlpha ta
        {
            get
            {
                if (_ta == null)
                {
                    _ta = MUUtility.GetOrAddComponent<TweenAlpha>(gameObject);
                }
                return _ta;
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Clears the base position and rise distance, so the Set calls have to come after
            // initialization.
            oPos = Vector3.zero;
            moveUpDis = 0;
        }

        public void SetOPos(float x, float y)
        {
            oPos = new Vector3(x, y, 0);
        }

        public void SetMoveUpDis(float d)
        {
            moveUpDis = d;
        }

        /// <summary>
        /// The Lua function is called with the parameter once per play, after the effect finishes.
        /// </summary>
        public void SetOnFinishFun(LuaFunction finishiCallback, string param)
        {
            _OnFinishFun = finishiCallback;
            _mParam = param;
        }

        public void RemoveOnFinishFun()
        {
            _OnFinishFun = null;
            _mParam = string.Empty;
        }

        public override void Dispose()
        {
            base.Dispose();
            _OnFinishFun = null;
        }

        /// <summary>
        /// Reading the properties here adds any missing tweener components to the object.
        /// </summary>
        public void GetTweener(out TweenPosition twPosition, out TweenScale twScale, out TweenAlpha twAlpha)
        {
            twPosition = this.tp;
            twScale = this.ts;
            twAlpha = this.ta;
        }

        public void PlayEffect(int typeEff)
        {
            IsPlaying = true;
            gameObject.SetActive(true);
            // Cancels a timeout left over from a previous play, so an earlier timer cannot end
            // this play too soon.
            TimerMod.RemoveTimeaction(StopEffect);
            ELabelEffect _typeEff = (ELabelEffect)typeEff;
            switch (_typeEff)
            {
                case ELabelEffect.EnemyDamage:
                case ELabelEffect.MeDamage:
                case ELabelEffect.EnemyCrit:
                case ELabelEffect.MeCrit:
                case ELabelEffect.EnemyBlock:
                case ELabelEffect.MeBlock:
                case ELabelEffect.EnemyMiss:
                case ELabelEffect.MeMiss:
                case ELabelEffect.Recover:
                case ELabelEffect.Exp:
                case ELabelEffect.EnemyImmune:
                case ELabelEffect.MeImmune:
                case ELabelEffect.EnemySuckUp:
                case ELabelEffect.MeSuckUp:
                case ELabelEffect.EnemyHitSide:
                case ELabelEffect.MeHitSide:
                case ELabelEffect.EvilBattleScore:
                    // Preset-style effects get a 2-second timeout as a fallback in case the
                    // tween's finish event does not fire.
                    TimerMod.SetTimeout(StopEffect, 2f);
                    break;
                case ELabelEffect.SystemText:
                    TimerMod.SetTimeout(StopEffect, 5f);
                    systemText();
                    break;
                case ELabelEffect.GetItems:
                    TimerMod.SetTimeout(StopEffect, 5f);
                    getItems();
                    break;
                // The move-up tip effects schedule no timeout and hook no finish event, so they
                // only reposition the label.
                case ELabelEffect.MoveUpForTips:
                    MoveUpForTips();
                    break;
                case ELabelEffect.MoveUpForTipsAgain:
                    MoveUpForTipsAgain();
                    break;
                case ELabelEffect.Scroller:
                    TimerMod.SetTimeout(StopEffect, 30f);
                    scrollerEffect();
                    break;
                case ELabelEffect.ScrollerFade:
                    TimerMod.SetTimeout(StopEffect, 5f);
                    scrollerFade();
                    break;
                case ELabelEffect.PassiveSkill:
                    // Passive skill uses its own stop routine so that the font and outline it
                    // changed can be restored.
                    TimerMod.SetTimeout(StopPassiveSkillEffect, 2f);
                    passiveSkillEffect();
                    break;
                default:
                    break;
            }
            // Runs after the switch. For effects that have a preset, the preset is applied and
            // replaces the tween setup and play made above.
            if (tweenStyles.ContainsKey(_typeEff))
            {
                tweenStyles[_typeEff].Apply(this);
                playAllTweener();
            }
        }

        /// <summary>
        /// Disables only tweeners that already exist, then finishes the effect as though it had
        /// completed.
        /// </summary>
        public void StopEffect()
        {
            if (_tp != null)
            {
                _tp.enabled = false;
            }
            if (_ts != null)
            {
                _ts.enabled = false;
            }
            if (_ta != null)
            {
                _ta.enabled = false;
            }
            OnEffectFinished();
        }

        private void playAllTweener()
        {
            // Plays every UITweener on the object from the start. Only the last one in component
            // order gets the finish delegate, so that tweener's end defines when the effect ends.
            UITweener[] tweeners = gameObject.GetComponents<UITweener>();
            for (int i = 0; i < tweeners.Length; i++)
            {
                tweeners[i].ResetToBeginning();
                tweeners[i].PlayForward();
                if (i == tweeners.Length - 1)
                {
                    tweeners[i].AddOnFinishedEvent(delEnd);
                }
            }
        }

        /// <summary>
        /// A null tween is ignored. The tween's animationCurve is cleared before it is reset and
        /// played forward.
        /// </summary>
        private static void ResetAndPlayTween(UITweener tween)
        {
            if (tween == null)
            {
                return;
            }
            tween.animationCurve = null;
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        private void StopPassiveSkillEffect()
        {
            // The label is finished and hidden first, then its font, size and outline are restored
            // and the loaded font is released.
            StopEffect();
            if(defaultStyle != null)
            {
                defaultStyle.Resume(label);
                defaultStyle = null;
            }
            MURoot.ResMgr.ReleaseAsset(TITLE_FONT_NAME, titleFont);
            titleFont = null;
        }

        private void OnEffectFinished()
        {
            // Both the timer and a tween's finish event call this. The timer is removed, and the
            // IsPlaying check makes a second call do nothing.
            TimerMod.RemoveTimeaction(StopEffect);
            if (!IsPlaying)
            {
                return;
            }
            IsPlaying = false;

            if (autoHide)
            {
                gameObject.SetActive(false);
            }
            // Unhooks the finish delegate so a tweener reused by a later effect does not end that
            // effect early.
            RemoveDelEnd();
            if (_OnFinishFun != null)
            {
                LuaClient.Instance.CallLuaFunction(_OnFinishFun, _mParam);
            }
        }

        private void RemoveDelEnd()
        {
            if (_tp != null)
            {
                _tp.RemoveOnFinishedEvent(delEnd);
            }
            if (_ta != null)
            {
                _ta.RemoveOnFinishedEvent(delEnd);
            }
            if (_ts != null)
            {
                _ts.RemoveOnFinishedEvent(delEnd);
            }
        }
        /// <summary>
        /// Rises from oPos by moveUpDis in 0.2 s, then fades out over 1 s after a 1.5 s delay. The
        /// fade ends at 2.5 s, well before the 5 s timeout.
        /// </summary>
        private void systemText()
        {
            tp.from = oPos;
            tp.to = oPos + new Vector3(0, moveUpDis, 0);
            tp.duration = 0.2f;
            tp.delay = 0.0f;
            ResetAndPlayTween(tp);

            ta.from = 1f;
            ta.to = 0f;
            ta.duration = 1;
            ta.delay = 1.5f;
            ta.AddOnFinishedEvent(delEnd);
            ResetAndPlayTween(ta);
            // Descendants get the same fade so that child text and images disappear together with
            // the label.
            childrenAttachTa(gameObject, 1.0f, 0f, 1, 1.5f);
        }
        /// <summary>
        /// Recurses through every descendant and adds a TweenAlpha where one is missing. Only the
        /// root's alpha tween carries the finish delegate.
        /// </summary>
        private void childrenAttachTa(GameObject go, float tafrom, float tato, float taduration, float tadelay)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject theChild = go.transform.GetChild(i).gameObject;
                TweenAlpha ta2 = theChild.GetComponent<TweenAlpha>();
                if (ta2 == null)
                {
                    ta2 = theChild.AddComponent<TweenAlpha>();
                }
                //支持NGUI富文本, Text.
                Text childText = theChild.GetComponent<Text>();
                ta2.from = tafrom;
                if (childText != null)
                {
                    // Text children always start from full alpha, whatever tafrom is.
                    ta2.from = 1;
                    if (childText.supportRichText)
                    {
                        // Removing the handler before adding it keeps exactly one subscription
                        // when the effect is replayed on the same child.
                        ta2.AlphaChange -= OnAlphaChange;
                        ta2.AlphaChange += OnAlphaChange;
                    }
                }
                ta2.to = tato;
                ta2.duration = taduration;
                ta2.delay = tadelay;
                ResetAndPlayTween(ta2);
                childrenAttachTa(theChild, tafrom, tato, taduration, tadelay);
            }
        }

        /// <summary>
        /// Rich-text color tags ignore the tween's alpha, so the alpha is written into each hex
        /// color instead. AdvancedText is read from OriginalText; plain Text is read from its
        /// current text.
        /// </summary>
        private void OnAlphaChange(GameObject go)
        {
            Text UIText = go.GetComponent<Text>();
            string orignStr = UIText.text;
            if(UIText is AdvancedText)
            {
                orignStr = (UIText as AdvancedText).OriginalText;
            }
            // Text without a color tag is left untouched.
            if (orignStr.IndexOf("<color") < 0)
            {
                return;
            }
            MatchEvaluator evaluator = new MatchEvaluator(matchRichColor);
            string p = @"#[a-fA-F0-9]+";
            string result = Regex.Replace(orignStr, p, evaluator);
            UIText.text = result;
        }

        /// <summary>
        /// Leaves hex runs shorter than 7 characters unchanged. Longer ones keep the first 7
        /// characters and append a two-digit alpha taken from color. For example, "#ff0000" with
        /// alpha 0.5 becomes "#ff00007f", since (int)127.5 = 127 = 7f. Because any earlier alpha is
        /// cut off, "#ff00007f" at alpha 0.02 becomes "#ff000005" and does not grow.
        /// </summary>
        private string matchRichColor(Match match)
        {
            if (match.Length < 7)
            {
                return match.ToString();
            }
            else
            {
                string alpha = Convert.ToString((int)(color.a * 255), 16);
                return match.ToString().Substring(0, 7) + (alpha.Length == 1 ? "0" + alpha : alpha);
            }
        }
        /// <summary>
        /// Same as the system text, but the fade starts at 1.8 s and lasts 0.3 s, so it ends at 2.1
        /// s.
        /// </summary>
        private void getItems()
        {
            tp.from = oPos;
            tp.to = oPos + new Vector3(0, moveUpDis, 0);
            tp.duration = 0.2f;
            tp.delay = 0.0f;
            ResetAndPlayTween(tp);

            ta.from = 1f;
            ta.to = 0f;
            ta.duration = 0.3f;
            ta.delay = 1.8f;
            ta.AddOnFinishedEvent(delEnd);
            ResetAndPlayTween(ta);

            childrenAttachTa(gameObject, 1, 0, 0.3f, 1.8f);
        }
        /// <summary>
        /// Slides from wherever the label currently is to two rise steps above oPos; the Again
        /// variant goes to three steps, so stacked tips can push older ones higher.
        /// </summary>
        private void MoveUpForTips()
        {
            tp.from = gameObject.transform.localPosition;
            tp.to = oPos + new Vector3(0, moveUpDis*2, 0);
            tp.duration = 0.2f;
            tp.delay = 0.0f;
            ResetAndPlayTween(tp);
        }
        private void MoveUpForTipsAgain()
        {
            tp.from = gameObject.transform.localPosition;
            tp.to = oPos + new Vector3(0, moveUpDis * 3, 0);
            tp.duration = 0.2f;
            tp.delay = 0.0f;
            ResetAndPlayTween(tp);
        }

        /**
        滚屏特效，从屏幕右侧伸出，到左侧消失
        **/
        private void scrollerEffect()
        {
            autoHide = false;
            tp.worldSpace = false;
            // Half the visible width, taking oPos.x as the full width of the scroll area.
            float wfullOut = oPos.x / 2;
            // Text narrower than the area stays still at x = -width/2 and fades in over 0.5 s. For
            // example, width 300 in an area of 800 sits at x = -150.
            if (label.preferredWidth < oPos.x)
            {
                tp.from = new Vector3(-label.preferredWidth / 2, oPos.y, 0);
                tp.to = new Vector3(-label.preferredWidth / 2, oPos.y, 0);
                tp.duration = 3f;
                tp.delay = 0.5f;
                ta.from = 0f;
                ta.to = 1;
                ta.duration = 0.5f;
                ta.delay = 0.0f;
            }
            else
            {
                // Wider text scrolls from the right edge until its end passes the left edge at 100
                // units per second. For example, area 800 and width 1000 move from 400 to -1400,
                // which is 1800 units in 18 s.
                tp.from = new Vector3(wfullOut, oPos.y, 0);
                tp.to = new Vector3(-wfullOut - label.preferredWidth, oPos.y, 0);
                tp.duration = (oPos.x + label.preferredWidth) / 100f;
                tp.delay = 0.0f;
                ta.from = 1f;
                ta.to = 1;
                ta.duration = tp.duration;
                ta.delay = 0.0f;
            }
            // The position tween is what ends the scroller; the 30 s timeout cuts longer scrolls
            // short.
            tp.AddOnFinishedEvent(delEnd);
            ResetAndPlayTween(tp);

            // The alpha handler keeps rich-text colors in step with the fade-in or with the
            // constant alpha of 1.
            ta.AlphaChange -= OnAlphaChange;
            ta.AlphaChange += OnAlphaChange;
            ResetAndPlayTween(ta);
        }

        /// <summary>
        /// Fades the label from 1 to 0 over 1 s and keeps it active on finish, since autoHide is
        /// turned off.
        /// </summary>
        private void scrollerFade()
        {
            autoHide = false;

            ta.from = 1f;
            ta.to = 0f;
            ta.duration = 1f;
            ta.delay = 0f;

            ta.AlphaChange -= OnAlphaChange;
            ta.AlphaChange += OnAlphaChange;
            ResetAndPlayTween(ta);
        }

        private void passiveSkillEffect()
        {
            // The font loads asynchronously. The callback may run after the object or label is
            // gone, so it returns early in that case.
            MURoot.ResMgr.GetAsset(TITLE_FONT_NAME, (name, obj) => {
                if (gameObject == null || label == null) return;
                // The snapshot is taken before the font, size and outline change, so
                // StopPassiveSkillEffect can restore them.
                defaultStyle = new TextStyleRecord(label);
                titleFont = obj as Font;
                label.font = titleFont;
                label.fontSize = 40;
                Outline outline = MUUtility.GetOrAddComponent<Outline>(label.gameObject);
                outline.effectColor = new Color(0, 0, 0, 1);
                outline.effectDistance = new Vector2(2, -2);
            });
        }
    }
}
