/*
 * The game hero as a story actor. It starts from the story's start state rather than its scene
 * state. In scene mode it takes its Lua handler from the hero handler and gains a GetOffMount
 * call; otherwise it uses the default actor handler. It can also hide or show the hand and back
 * weapon parts of its entity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MUEngine;
using LuaInterface;

namespace MUModule.Story
{
    public class StoryHero : StorySceneActor
    {
        public StoryHero()
        {
            // With this false, StorySceneActor.PrePlay moves the scene hero to the story's start
            // position, rotation, scale and visibility.
            InitAsSceneState = false;
        }
        public override string DefaultName
        {
            get { return "游戏主角"; }
        }

        protected override LuaTable OnCreateLuaTable()
        {
            if (IsUsingSceneActor)
            {
                return MUGame.Story.StoryCS2Lua.CreateHeroLHandler();
            }
            else
            {
                return base.OnCreateLuaTable();
            }
        }

        protected override List<string> OnGetLuaFunctionNames()
        {
            var list = base.OnGetLuaFunctionNames();
            if (IsUsingSceneActor)
            {
                // Bound only for the scene hero, matching the guard in GetOffMount.
                list.Add("GetOffMount");
            }
            return list;
        }

        public void GetOffMount()
        {
            if (IsUsingSceneActor == false) { return; }
            CallFunc("GetOffMount");
        }

        public void HideWeapon()
        {
            // Uses actorEntity directly, so the entity must be loaded before either weapon method
            // is called.
            actorEntity.SetComponentVisible(MUEngine.EPlayerElement.HAND, false);
            actorEntity.SetComponentVisible(MUEngine.EPlayerElement.GUNBACK, false);
        }

        public void ShowWeapon()
        {
            actorEntity.SetComponentVisible(MUEngine.EPlayerElement.HAND, true);
            actorEntity.SetComponentVisible(MUEngine.EPlayerElement.GUNBACK, true);
        }

        protected override Type JsonType
        {
            get
            {
                return typeof(JsonHero);
            }
        }
    }
}
