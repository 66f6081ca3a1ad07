/*
 * Story actor whose entity comes from a per-actor Lua handler table. OnInitialize builds the table
 * once through the virtual OnCreateLuaTable and binds the names from OnGetLuaFunctionNames. It
 * then reads the entity from the table's GetActorEntity. Subclasses override those two hooks to
 * pick another handler or add functions. OnDestroyStoryComponent calls the table's Destroy and
 * drops every reference, and IsEnable filters the actor for scene-mode stories by memory mode,
 * quality and the figurant flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MUEngine;
using LuaInterface;
using MUGame.Story;

namespace MUModule.Story
{
    public class StoryActorWithLua : StoryActor
    {
        /// <summary>
        /// Private but marked for Unity serialization; JSON carries it separately through
        /// JsonActorWithLua.
        /// </summary>
        [SerializeField]
        private bool _isFigurant;
        /// <summary>
        /// Null until IsLowMemory is first read, then holds that answer.
        /// </summary>
        private bool? _isLowMemory;

        public StoryActorWithLua()
        {
        }

        public bool IsFigurant
        {
            get { return _isFigurant; }
            set { _isFigurant = value; }
        }

        /// <summary>
        /// Outside SCENE mode every actor is enabled. In SCENE mode under low memory, figurants and
        /// high-quality-only actors are dropped. High-quality-only actors are also dropped whenever
        /// the proxy reports low quality. Example: a figurant without OnlyUsedInHighQuality is
        /// enabled unless memory is low.
        /// </summary>
        public override bool IsEnable
        {
            get
            {
                if (OwnerStory.Mode == EStoryMode.SCENE)
                {
                    if (IsLowMemory)
                    {
                        if (IsFigurant || OnlyUsedInHighQuality)
                        {
                            return false;
                        }
                    }

                    if (OnlyUsedInHighQuality && StoryModule.ClientProxy.IsHighQuality == false)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        private bool IsLowMemory
        {
            get
            {
                if (_isLowMemory == null)
                {
                    // Read once per actor, so a later change to MURoot.IsLowMemoryMod does not
                    // affect an actor that already asked.
                    _isLowMemory = MURoot.IsLowMemoryMod;
                }
                return _isLowMemory.Value;
            }
        }

        #region lua
        protected LuaTable LTable { get; private set; }
        protected Dictionary<string, LuaFunction> LuaFunctions { get; private set; }
        /// <summary>
        /// Nothing resets this, OnDestroyStoryComponent included, so each instance builds its table
        /// at most once.
        /// </summary>
        private bool hasLuaInitialized = false;
        private void InitializeLua()
        {
            if (hasLuaInitialized) { return; }
            LTable = OnCreateLuaTable();
            LuaFunctions = new Dictionary<string, LuaFunction>();
            
            var funcNames = OnGetLuaFunctionNames();
            if (funcNames != null)
            {
                for (var i = 0; i < funcNames.Count; ++i)
                {
                    var funcName = funcNames[i];
                    var luaFunc = LTable.GetLuaFunction(funcName);
                    // Names the table lacks are skipped, so CallFunc and CallWithReturn treat them
                    // as absent instead of failing.
                    if (luaFunc == null) { continue; }
                    LuaFunctions[funcName] = luaFunc;
                }
            }
            hasLuaInitialized = true;
        }

        protected virtual LuaTable OnCreateLuaTable()
        {
            return StoryCS2Lua.CreateActorLHandler();
        }

        protected virtual List<string> OnGetLuaFunctionNames()
        {
            var list = new List<string>();
            list.Add("GetActorEntity");
            list.Add("Destroy");
            return list;
        }

        /// <summary>
        /// Does nothing before initialization, after destroy, or for an unbound name. The handler
        /// table is pushed first, so Lua receives it as self.
        /// </summary>
        protected void CallFunc(string functionName, params object[] args)
        {
            if (LTable == null) { return; }
            if (LuaFunctions.ContainsKey(functionName) == false) { return; }
            LuaFunction func = LuaFunctions[functionName];

            func.BeginPCall();
            func.Push(LTable);
            for (int i = 0; i < args.Length; ++i)
            {
                func.Push(args[i]);
            }
            func.PCall();
            func.EndPCall();
        }

        /// <summary>
        /// Returns null in the same cases where CallFunc skips. Otherwise it prepends the handler
        /// table: CallWithReturn("F", a, b) calls F with {LTable, a, b} and returns LazyCall's
        /// result array.
        /// </summary>
        protected object[] CallWithReturn(string functionName, params object[] args)
        {
            if (LTable == null) { return null; }
            if (LuaFunctions.ContainsKey(functionName) == false) { return null; }
            LuaFunction func = LuaFunctions[functionName];

            var funcParams = new object[args.Length + 1];
            funcParams[0] = LTable;
            for (int i = 0; i < args.Length; ++i)
            {
                funcParams[i + 1] = args[i];
            }
            var result = func.LazyCall(funcParams);
            return result;
        }
        #endregion
        protected MUActorEntity LuaActor { get; private set; }
        protected override void OnInitialize()
        {
            InitializeLua();
            // The handler must provide GetActorEntity: if that name was not bound, result is null
            // and indexing it throws. A first result that is not an MUActorEntity leaves LuaActor
            // null.
            var result = CallWithReturn("GetActorEntity");
            LuaActor = result[0] as MUActorEntity;
        }

        protected override MUActorEntity OnGetActorEntity()
        {
            if (LuaActor == null) { return null; }
            return LuaActor;
        }

        protected override void OnDestroyStoryComponent()
        {
            // With no Lua table, only the base cleanup runs. With one, Lua's Destroy takes the
            // place of the base cleanup, and the entity, table and bound functions are all
            // dropped.
            if (LTable == null) { base.OnDestroyStoryComponent(); return; }
            CallFunc("Destroy");
            actorEntity = null;
            LuaActor = null;
            LTable = null;
            if (LuaFunctions != null)
            {
                LuaFunctions.Clear();
            }
        }

        protected override Type JsonType
        {
            get { return typeof(JsonActorWithLua); }
        }

        protected override void OnSetValueToJsonComponent(JsonStoryComponent target)
        {
            base.OnSetValueToJsonComponent(target);
            // Both JSON hooks cast to JsonActorWithLua; a component of another type makes the cast
            // null and the field access throw.
            var @this = target as JsonActorWithLua;
            @this.IsFigurant = IsFigurant;
        }

        protected override void OnGetValueFromJsonEvent(JsonStoryComponent source)
        {
            base.OnGetValueFromJsonEvent(source);
            var @this = source as JsonActorWithLua;
            IsFigurant = @this.IsFigurant;
        }
    }
}
