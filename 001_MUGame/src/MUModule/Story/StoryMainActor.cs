/*
 * Main story actor. In scene mode it asks Lua for a handler built from the owning story's config
 * and keeps it only if that handler's CheckIsValid reports true; otherwise, and outside scene
 * mode, it uses the default actor handler.
 */
using System;
using LuaInterface;

namespace MUModule.Story
{
    public class StoryMainActor : StorySceneActor
    {
        public StoryMainActor()
        {
        }

        public override string DefaultName
        {
            get { return "主演员"; }
        }

        protected override LuaTable OnCreateLuaTable()
        {
            if (IsUsingSceneActor)
            {
                var luaTable = MUGame.Story.StoryCS2Lua.CreateMainActorLHandler(this.OwnerStory.Config);
                // CheckIsValid is called with the table as self; its first result must be a Lua
                // boolean, because it is cast straight to bool.
                var result = luaTable.GetLuaFunction("CheckIsValid").LazyCall(luaTable);
                var isValid = (bool)result[0];
                return isValid ? luaTable : base.OnCreateLuaTable();
            }
            else
            {
                return base.OnCreateLuaTable();
            }
        }

        protected override Type JsonType
        {
            get { return typeof(JsonMainActor); }
        }
    }
}
