/*
 * Monster story actor keyed by MonsterSN. It uses a scene monster only when it has an owning story
 * in SCENE mode and a positive MonsterSN. In that case the Lua monster handler is checked with
 * CheckIsValid, and an invalid one resets MonsterSN and falls back to the default actor handler.
 * MonsterSN round-trips through JsonMonster.
 */
using System;
using LuaInterface;
using MUGame;
using MUGame.Story;

namespace MUModule.Story
{
    public class StoryMonster : StorySceneActor
    {
        /// <summary>
        /// The default of -1, like any value up to 0, means no scene monster.
        /// </summary>
        public int MonsterSN = -1;

        public StoryMonster()
        {
        }

        public override string DefaultName
        {
            get { return "怪物"; }
        }

        protected override bool IsUsingSceneActor
        {
            get
            {
                if (OwnerStory == null) { return false; }
                if (OwnerStory.Mode == EStoryMode.SCENE && MonsterSN > 0)
                {
                    return true;
                }
                return false;
            }
        }

        protected override LuaTable OnCreateLuaTable()
        {
            if (IsUsingSceneActor)
            {
                var luaTable = StoryCS2Lua.CreateMonsterLHandler(MonsterSN);
                var result = luaTable.GetLuaFunction("CheckIsValid").LazyCall(luaTable);
                var isValid = (bool)result[0];
                if (isValid) { return luaTable; }
                else
                {
                    // Resetting to -1 makes IsUsingSceneActor false from now on, so loading,
                    // PrePlay and AfterPlay take the non-scene paths. For example, MonsterSN 12
                    // with an invalid handler becomes -1, and a later JSON save stores -1.
                    MonsterSN = -1;
                    return base.OnCreateLuaTable();
                }
            }
            else
            {
                return base.OnCreateLuaTable();
            }
        }

        protected override Type JsonType
        {
            get { return typeof(JsonMonster); }
        }

        protected override void OnSetValueToJsonComponent(JsonStoryComponent target)
        {
            base.OnSetValueToJsonComponent(target);
            var @this = target as JsonMonster;
            @this.MonsterSN = MonsterSN;
        }

        protected override void OnGetValueFromJsonEvent(JsonStoryComponent source)
        {
            base.OnGetValueFromJsonEvent(source);
            var @this = source as JsonMonster;
            MonsterSN = @this.MonsterSN;
        }
    }
}
