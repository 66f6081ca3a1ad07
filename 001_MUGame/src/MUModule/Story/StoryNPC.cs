using System;
using LuaInterface;
using MUGame;
using MUGame.Story;

namespace MUModule.Story
{
    /// <summary>
    /// NPC story actor keyed by NpcID, mirroring StoryMonster. It needs an owning story in SCENE
    /// mode and a positive NpcID to reuse a scene NPC, whose Lua handler must pass CheckIsValid. On
    /// failure, NpcID is cleared and the default actor handler is used. NpcID round-trips through
    /// JsonNPC.
    /// </summary>
    public class StoryNPC : StorySceneActor
    {
        /// <summary>
        /// The default of -1, like any value up to 0, means no scene NPC.
        /// </summary>
        public int NpcID = -1;

        public StoryNPC()
        {
        }

        public override string DefaultName
        {
            get { return "NPC"; }
        }

        protected override bool IsUsingSceneActor
        {
            get
            {
                if (OwnerStory == null) { return false; }
                if (OwnerStory.Mode == EStoryMode.SCENE && NpcID > 0)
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
                var luaTable = StoryCS2Lua.CreateNpcLHandler(NpcID);
                var result = luaTable.GetLuaFunction("CheckIsValid").LazyCall(luaTable);
                var isValid = (bool)result[0];
                if (isValid) { return luaTable; }
                else
                {
                    // With NpcID at -1, IsUsingSceneActor stays false afterwards, so this actor
                    // loads and plays through the base paths and later saves -1.
                    NpcID = -1;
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
            get { return typeof(JsonNPC); }
        }

        protected override void OnSetValueToJsonComponent(JsonStoryComponent target)
        {
            base.OnSetValueToJsonComponent(target);
            var @this = target as JsonNPC;
            @this.NpcID = NpcID;
        }

        protected override void OnGetValueFromJsonEvent(JsonStoryComponent source)
        {
            base.OnGetValueFromJsonEvent(source);
            var @this = source as JsonNPC;
            NpcID = @this.NpcID;
        }
    }
}
