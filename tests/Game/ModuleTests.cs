/*
 * Tests the game's module framework. A module's Enable follows the game state only after the
 * next-frame action runs, and TimerMod fires one-shot, repeating and pausable timers as frames
 * pass. TaskMod runs queued tasks on the next update, and GuideMod puts guide effects on a UI
 * object and removes them by id or on dispose. NextFrame runs the queued next-frame action by
 * hand, and each test calls the shared manager's Update and Dispose itself.
 */
using System;
using System.Collections.Generic;
using MUEngine;
using MUGame;
using Tests.Engine;
using UnityEngine;
using Utils;
using Xunit;

namespace Tests.Game
{
    public class ModuleTests
    {
        private class PreloadOnly : MUGame.MUModule
        {
            public List<States> Heard = new List<States>();

            protected override bool EnableInCurrentState(States currentState)
            {
                // Enabled in PRELOAD and no other state.
                return currentState == States.PRELOAD;
            }

            protected override void OnStateChange(States newState)
            {
                Heard.Add(newState);
            }
        }

        private static void NextFrame()
        {
            Action next = MUGame.Events.Common.NextFrameExecute;
            // Clears the field before running it, so any action queued during the run waits for
            // the next call.
            MUGame.Events.Common.NextFrameExecute = null;
            if (next != null)
            {
                next();
            }
        }

        [Fact]
        public void ModuleEnable_FollowsTheGameStateFromTheNextFrame()
        {
            PreloadOnly module = new PreloadOnly();
            ModuleMgr.Instance.AddModule(module);
            try
            {
                Assert.False(module.Enable);

                GameState.EnterState(States.PRELOAD);
                // Entering the state queues the switch; Enable changes only when the next-frame
                // action runs.
                Assert.False(module.Enable);
                NextFrame();
                Assert.True(module.Enable);

                // the same state again notifies no one
                GameState.EnterState(States.PRELOAD);
                // Entering the current state again queues nothing and sends no new state change.
                Assert.Null(MUGame.Events.Common.NextFrameExecute);
                Assert.Single(module.Heard);

                GameState.EnterState(States.NORMAL);
                NextFrame();
                Assert.False(module.Enable);
                Assert.Equal(new[] { States.PRELOAD, States.NORMAL }, module.Heard);
            }
            finally
            {
                // Resets to NONE and runs the queued change so the next test starts from no state.
                GameState.EnterState(States.NONE);
                NextFrame();
                ModuleMgr.Instance.Dispose();
            }
        }

        [Fact]
        public void TimerMod_TimeoutOnceIntervalRepeatedlyRemovedNever()
        {
            ModuleMgr.Instance.AddModule(TimerMod.Instance);
            int once = 0, repeat = 0, removed = 0;
            Action removedAction = () => removed++;
            int onceId = TimerMod.SetTimeout(() => once++, 0.1f);
            int repeatId = TimerMod.SetTimeInterval(() => repeat++, 0.1f);
            int removedId = TimerMod.SetTimeout(() => removed++, 0.1f, true);
            // A timeout removed below by delegate identity rather than by id.
            TimerMod.SetTimeout(removedAction, 0.1f);
            try
            {
                TimerMod.RemoveTimeactionByID(removedId);
                TimerMod.RemoveTimeaction(removedAction);
                Assert.False(TimerMod.HasActionByID(removedId));

                for (int frame = 0; frame < 35; ++frame)
                {
                    EngineLoop.RunFrame();
                    ModuleMgr.Instance.Update();
                }

                Assert.Equal(1, once);
                Assert.False(TimerMod.HasActionByID(onceId));
                // The repeating timer fires about every 0.1 s; the range allows for how frame
                // times line up with that period.
                Assert.InRange(repeat, 9, 11);
                Assert.True(TimerMod.HasActionByID(repeatId));
                Assert.Equal(0, removed);
            }
            finally
            {
                TimerMod.RemoveTimeactionByID(repeatId);
                ModuleMgr.Instance.Dispose();
            }
        }

        [Fact]
        public void TimerMod_PausableTimerWaitsWhileTimeIsStopped()
        {
            ModuleMgr.Instance.AddModule(TimerMod.Instance);
            int paused = 0, real = 0;
            // The fourth argument marks the first timer pausable, so it waits while timeScale is
            // 0, while the second still fires.
            int pausedId = TimerMod.SetTimeout(() => paused++, 0.1f, false, true);
            int realId = TimerMod.SetTimeout(() => real++, 0.1f, false, false);
            Time.timeScale = 0f;
            try
            {
                for (int frame = 0; frame < 10; ++frame)
                {
                    EngineLoop.RunFrame();
                    ModuleMgr.Instance.Update();
                }

                Assert.Equal(0, paused);
                Assert.Equal(1, real);
            }
            finally
            {
                Time.timeScale = 1f;
                TimerMod.RemoveTimeactionByID(pausedId);
                TimerMod.RemoveTimeactionByID(realId);
                ModuleMgr.Instance.Dispose();
            }
        }

        [Fact]
        public void TaskMod_RunsTasksOnTheNextUpdateInOrder()
        {
            TaskMod tasks = new TaskMod();
            ModuleMgr.Instance.AddModule(tasks);
            List<int> ran = new List<int>();
            try
            {
                // The task created inside task 1 does not run in the same update; it waits for the
                // next one.
                TaskMod.Instance.CreateTask(() => { ran.Add(1); TaskMod.Instance.CreateTask(() => ran.Add(3)); });
                TaskMod.Instance.CreateTask(() => ran.Add(2));
                Assert.Empty(ran);

                ModuleMgr.Instance.Update();
                Assert.Equal(new[] { 1, 2 }, ran);
                ModuleMgr.Instance.Update();
                Assert.Equal(new[] { 1, 2, 3 }, ran);
            }
            finally
            {
                ModuleMgr.Instance.Dispose();
            }
        }

        [Fact]
        public void GuideEffect_SitsAtItsOffsetFromTheUIObjectUntilRemovedById()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                host.AddFile("guide.bundle", "guide.prefab", "");
                GameObject button = new GameObject("Button-Bag", typeof(RectTransform));
                button.transform.position = new Vector3(100, 50, 0);
                // Creating GuideMod makes it GuideMod.Instance, which the dispose below uses.
                new GuideMod();
                Entity first = LuaUtil.AddGuideEffect(button, "guide.prefab", 10, 20, 3);
                Entity second = LuaUtil.AddGuideEffect(button, "guide.prefab", 10, 20, 3);
                EngineLoop.RunFrames(3);
                Assert.Same(button.transform, second.GameObject.transform.parent);
                // The offset (10, 20) is added to the button's (100, 50), giving (110, 70), and
                // the effect is parented to the button.
                Assert.Equal(new Vector3(110, 70, 0), second.GameObject.transform.position);

                LuaUtil.RemoveGuideEffect(first.ID);
                // Removal by id takes the entity out of the scene at once and leaves the other
                // guide effect in place.
                Assert.Null(MURoot.Scene.GetEntityByID(first.ID));
                Assert.Same(second, MURoot.Scene.GetEntityByID(second.ID));
                GuideMod.Instance.Dispose();
                // Disposing the module removes the guide effects that remain.
                Assert.Null(MURoot.Scene.GetEntityByID(second.ID));
                UnityEngine.Object.DestroyImmediate(button);
            }
        }
    }
}
