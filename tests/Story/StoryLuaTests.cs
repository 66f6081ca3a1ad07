/*
 * Plays authored stories end to end through StoryLua2CS, using a Lua story manager that records
 * lifecycle calls in heard and handler destroys in destroyed. The constructor writes four story
 * JSON files into story.bundle and loads a flat scene with two actors, used as the hero and NPC 5.
 * It then gives the StoryMgr table to the story module. Tests move time with Frames and inspect
 * the story UI under StoryUIManager.UIRoot by canvas name. Dispose aborts any running story, then
 * destroys the UI root and camera and disposes the Lua state and host.
 */
using System;
using System.IO;
using LuaInterface;
using MUEngine;
using MUGame.Story;
using MUModule.Story;
using Tests.Actor;
using Tests.Engine;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests.Story
{
    public class StoryLuaTests : IDisposable
    {
        // The game's story manager as Lua writes it: it hears the story's lifecycle, hands out
        // actor handlers (the hero and NPC 5 are live scene entities), shows subtitles and
        // answers a speaker's portrait.
        private const string MANAGER = @"
            heard = {}
            destroyed = {}
            StoryMgr = {}
            local function hear(s) heard[#heard + 1] = s end
            local function handler(name, entity, valid)
                return {
                    GetActorEntity = function(h) return entity end,
                    CheckIsValid = function(h) return valid end,
                    GetOffMount = function(h) end,
                    Destroy = function(h) destroyed[#destroyed + 1] = name end,
                }
            end
            function StoryMgr:OnLoadStarted(sn) hear('LoadStarted ' .. sn) end
            function StoryMgr:OnFadeInStarted(cfg) hear('FadeInStarted') end
            function StoryMgr:OnPrePlayStarted(cfg) hear('PrePlayStarted') end
            function StoryMgr:OnPlayStarted(cfg) hear('PlayStarted') end
            function StoryMgr:OnPrePlayFinished(cfg) hear('PrePlayFinished') end
            function StoryMgr:OnPlayFinished(cfg) hear('PlayFinished') end
            function StoryMgr:GetConfigByName(name) return nil end
            function StoryMgr:GetHeroActorEntity() return HeroEntity end
            function StoryMgr:CreateActorLHandler() return handler('actor', nil, true) end
            function StoryMgr:CreateHeroLHandler() return handler('hero', HeroEntity, true) end
            function StoryMgr:CreateNpcLHandler(sn) return handler('npc' .. sn, NpcEntity, sn == 5) end
            function StoryMgr:CreateMonsterLHandler(sn) return handler('monster', nil, false) end
            function StoryMgr:CreateMainActorLHandler(t) return handler('main', nil, false) end
            function StoryMgr:ShowSubtitle(text) subtitle = text end
            function StoryMgr:HideSubtitle() subtitle = nil end
            function StoryMgr:GetHeroName() return 'Ayu' end
            function StoryMgr:GetHeroSculpt() return 0 end
            function StoryMgr:ShowUI(name, param) end
            function StoryMgr:HideUI(name) end
            function StoryMgr:ChangePhase(id) end
            function StoryMgr:GetPortraitInfo(sn)
                local p = MUModule.Story.PortraitInfo.New()
                p.CharacterName = 'Elder ' .. sn
                p.ImageAssetName = 'elder.png'
                return p
            end
        ";

        private readonly EngineTestHost _host = new EngineTestHost();
        private readonly LuaState _lua = new LuaState();
        private readonly LightFaceEffect _light;
        private readonly MUActorEntity _hero;
        private readonly MUActorEntity _npc;
        /// <summary>
        /// The camera is created under GameUIComponent.UI_CAMERA_NAME and kept across scene loads
        /// by DontDestroyOnLoad.
        /// </summary>
        private readonly GameObject _uiCamera = new GameObject(MUGame.GameUIComponent.UI_CAMERA_NAME);

        public StoryLuaTests()
        {
            _uiCamera.AddComponent<Camera>();
            UnityEngine.Object.DontDestroyOnLoad(_uiCamera);
            // Arguments come in (bundle, asset) pairs: the scene-name sprite, the portrait and the
            // dialog prefab, all in ui.bundle.
            ActorTests.AddFiles(_host, "ui.bundle", "scene_name.png", "ui.bundle", "elder.png", "ui.bundle", StoryDialogUI.ASSET_NAME);
            // The full story runs 60 frames at 30 per second. Subtitles cover frames 3 to 11,
            // centre text 15 to 23, and scene name and dialog 27 to 35. Fog and day-night have
            // keys at frames 0 and 30.
            WriteStory("full", 60,
                new[]
                {
                    Item("JsonHero", "{\"ID\":1,\"StartPosition\":{\"x\":3,\"y\":1,\"z\":4},\"ResetWhenFinished\":true}"),
                    Item("JsonNPC", "{\"ID\":2,\"NpcID\":5,\"InitAsSceneState\":true}"),
                },
                Item("JsonAdvancedSubtitleEvent", "{\"StartFrame\":3,\"Length\":9,\"Text\":\"hi [HERO]\"}"),
                Item("JsonSubtitleEvent", "{\"StartFrame\":3,\"Length\":9,\"SubtitleText\":\"from lua\"}"),
                Item("JsonCenterTextEvent", "{\"StartFrame\":15,\"Length\":9,\"Text\":\"centre\",\"Width\":500,\"FadeInTime\":1}"),
                Item("JsonShowSceneNameEvent", "{\"StartFrame\":27,\"Length\":9,\"SpriteAssetName\":\"scene_name.png\"}"),
                Item("JsonAdvancedDialogEvent", "{\"StartFrame\":27,\"Length\":9,\"DialogSequence\":[{\"CharacterSN\":7}]}"),
                Item("JsonFogEvent", "{\"StartFrame\":0,\"Length\":60,\"KeyFrames\":[" +
                    "{\"Frame\":0,\"FogStart\":10,\"FogEnd\":100,\"FogColor\":\"1,0,0,1\"}," +
                    "{\"Frame\":30,\"FogStart\":20,\"FogEnd\":200,\"FogColor\":\"0,0,1,1\"}]}"),
                Item("JsonDayAndNightEvent", "{\"StartFrame\":0,\"Length\":60,\"KeyFrames\":[" +
                    "{\"Frame\":0,\"Diffuse\":\"0,0,0,1\"},{\"Frame\":30,\"Diffuse\":\"1,1,1,1\"}]}"));
            // The long story covers 300 frames with one fog key of 50, so it is still running when
            // the skip test ends it.
            WriteStory("long", 300, new string[0],
                Item("JsonSubtitleEvent", "{\"StartFrame\":0,\"Length\":300,\"SubtitleText\":\"long\"}"),
                Item("JsonFogEvent", "{\"StartFrame\":0,\"Length\":300,\"KeyFrames\":[{\"Frame\":0,\"FogStart\":50}]}"));
            // The broken story's only event names a type that does not exist.
            WriteStory("broken", 30, new string[0], Item("JsonNoSuchEvent", "{}"));
            // In the actors story the hero is marked high-quality-only, and it asks for NPC 6,
            // whose Lua handler reports invalid.
            WriteStory("actors", 6,
                new[]
                {
                    Item("JsonHero", "{\"ID\":1,\"OnlyUsedInHighQuality\":true}"),
                    Item("JsonNPC", "{\"ID\":2,\"NpcID\":6}"),
                });
            EngineTestHost.LoadFlatScene();
            _hero = MURoot.Scene.AddActor("hero.prefab");
            _npc = MURoot.Scene.AddActor("hero.prefab");
            EngineLoop.RunFrames(3);
            // The effect is looked up only after the three frames that set up the scene camera.
            _light = MURoot.MUCamera.Camera.gameObject.GetComponent<LightFaceEffect>();

            LuaBinder.Bind(_lua);
            _lua.DoString(MANAGER);
            _lua["HeroEntity"] = _hero;
            _lua["NpcEntity"] = _npc;
            // HeroEntity and NpcEntity are set as Lua globals before this call, because the
            // manager's handlers return them.
            StoryLua2CS.InitializeStoryModule(_lua.GetTable("StoryMgr"));
        }

        public void Dispose()
        {
            StoryLua2CS.AbortCurrentStory();
            UnityEngine.Object.DestroyImmediate(StoryUIManager.UIRoot);
            UnityEngine.Object.DestroyImmediate(_uiCamera);
            _lua.Dispose();
            _host.Dispose();
        }

        private static string Item(string typeName, string json)
        {
            // The inner JSON is written as a JSON string value, quotes escaped. For example,
            // Item("JsonNPC", "{}") gives {"TypeName":"MUModule.Story.JsonNPC","Json":"{}"}.
            return "{\"TypeName\":\"MUModule.Story." + typeName + "\",\"Json\":" + fastJSON.JSON.ToJSON(json) + "}";
        }

        // Stories are written before the first asset lookup, which indexes the bundle folders.
        private void WriteStory(string name, int length, string[] components, params string[] events)
        {
            // Produces {"Length":n,"FrameRate":30,"Components":[...],"Events":[...]} from the
            // already serialized items.
            _host.AddFile("story.bundle", name + ".json", "{\"Length\":" + length + ",\"FrameRate\":30,\"Components\":["
                + string.Join(",", components) + "],\"Events\":[" + string.Join(",", events) + "]}");
        }

        // One frame of the game: the engine, then the story proxy as ModuleMgr ticks it in NORMAL.
        private static void Frames(int n)
        {
            for (int i = 0; i < n; ++i)
            {
                EngineLoop.RunFrame();
                StoryClientProxy.Instance.Update();
            }
        }

        private string Heard()
        {
            // Joining the list in Lua lets C# read the whole log as one string.
            _lua.DoString("heardText = table.concat(heard, ',')");
            return (string)_lua["heardText"];
        }

        private static Text TextOn(string canvasName)
        {
            Transform canvas = StoryUIManager.UIRoot.transform.Find(canvasName);
            // Returns null when the canvas has not been created yet. The true argument also finds
            // an inactive Text.
            return canvas == null ? null : canvas.GetComponentInChildren<Text>(true);
        }

        // The dialog box's prefab as the game exports it: a canvas with the parts StoryDialogUI
        // finds by name.
        private static void MakeDialogPrefab()
        {
            // The object comes back as a registered asset of ui.bundle, and the children below are
            // added to it by name.
            GameObject ui = EngineTestHost.BundleAsset("ui.bundle", StoryDialogUI.ASSET_NAME);
            ui.AddComponent<Canvas>();
            Child(ui.transform, "Button-TiaoGuo-Parent");
            Child(ui.transform, "Image-Dianji");
            Transform back = Child(ui.transform, "Image-DuihuaBack");
            Child(Child(back, "Image-NameBack"), "Text").gameObject.AddComponent<Text>();
            Child(back, "Text-Duihua").gameObject.AddComponent<Text>();
            Child(back, "Image-Banshen").gameObject.AddComponent<RawImage>();
            Child(back, "Text-tishi");
        }

        private static Transform Child(Transform parent, string name)
        {
            Transform child = new GameObject(name).transform;
            child.SetParent(parent);
            return child;
        }

        private static bool Shown(string canvasName)
        {
            Transform canvas = StoryUIManager.UIRoot.transform.Find(canvasName);
            // A canvas that exists but is inactive counts as hidden.
            return canvas != null && canvas.gameObject.activeInHierarchy;
        }

        [Fact]
        public void StoryFromLuaPlaysActorsTextsAndKeyFramesAndRestoresTheScene()
        {
            // This state is set before playing so the end of the story can be checked for
            // restoring it: hero at (-2,1,-2), fog start 5, green diffuse, depth of field on with
            // focal length 7.
            _hero.Position = new Vector3(-2f, 1f, -2f);
            _light.FogStart = 5f;
            _light.DifuseEnd = Color.green;
            DepthOfField dof = MURoot.MUCamera.Camera.gameObject.AddComponent<DepthOfField>();
            dof.focalLength = 7f;

            MakeDialogPrefab();

            _lua.DoString("cfg = MUModule.Story.LHStoryConfig.New() cfg.StoryName = 'full' cfg.StorySN = 9");
            StoryLua2CS.PlayStory((StoryConfig)_lua["cfg"]);
            // Right after PlayStory the story is loading, not yet playing.
            Assert.True(StoryLua2CS.IsLoadingStory);
            Frames(2);
            // Two frames take the story through loading and fade-in to PlayStarted. By then the
            // hero has been moved to the JSON StartPosition and depth of field is switched off.
            Assert.Equal("LoadStarted 9,FadeInStarted,PrePlayStarted,PlayStarted", Heard());
            Assert.True(StoryLua2CS.IsPlayingStory);
            Assert.Equal(new Vector3(3f, 1f, 4f), _hero.Position);
            Assert.False(dof.enabled);

            Frames(5);
            // The [HERO] marker is replaced by Lua's GetHeroName answer, and the plain subtitle
            // event reaches Lua's ShowSubtitle.
            Assert.Equal("hi Ayu", TextOn("Subtitle").text);
            Assert.True(Shown("Subtitle"));
            Assert.Equal("from lua", _lua["subtitle"]);
            Assert.False(Shown("CenterText"));

            Frames(9);
            Assert.False(Shown("Subtitle"));
            Assert.Null(_lua["subtitle"]);
            Assert.True(Shown("CenterText"));
            Text centre = TextOn("CenterText");
            Assert.Equal("centre", centre.text);
            Assert.Equal(500f, centre.rectTransform.sizeDelta.x);
            // With linear blending between keys, story frame 15 gives fog start 10 + (20 - 10) *
            // 15 / 30 = 15 and diffuse red 0.5. Both lie inside the asserted ranges.
            Assert.InRange(_light.FogStart, 14f, 18f);
            Assert.InRange(_light.DifuseEnd.r, 0.4f, 0.8f);
            // it fades in over its FadeInTime
            Frames(3);
            Assert.InRange(centre.color.a, 0.01f, 0.99f);

            // By now the scene-name and dialog windows (frames 27 to 35) are open. Fog holds the
            // last key's 20 once past frame 30.
            Frames(12);
            Assert.False(Shown("CenterText"));
            Assert.True(Shown("SceneName"));
            Assert.Equal("scene_name", StoryUIManager.UIRoot.transform.Find("SceneName").GetComponentInChildren<Image>(true).sprite.texture.name);
            // the speaker with no OverrideName is named and shown as Lua's GetPortraitInfo answers
            Transform dialog = StoryUIManager.UIRoot.transform.Find("UI-MainDuihua(Clone)/Image-DuihuaBack");
            Assert.True(dialog.gameObject.activeInHierarchy);
            Assert.Equal("Elder 7", dialog.Find("Image-NameBack/Text").GetComponent<Text>().text);
            Assert.Equal("elder", dialog.Find("Image-Banshen").GetComponent<RawImage>().texture.name);
            Assert.Equal(20f, _light.FogStart);

            // Past the 60-frame length the story finishes. Fog, diffuse, depth of field and hero
            // position return to their earlier values, and only the hero and NPC 5 handlers are
            // destroyed.
            Frames(31);
            Assert.False(StoryLua2CS.IsPlayingStory);
            Assert.EndsWith("PrePlayFinished,PlayFinished", Heard());
            Assert.False(Shown("SceneName"));
            Assert.Equal(5f, _light.FogStart);
            Assert.Equal(Color.green, _light.DifuseEnd);
            Assert.True(dof.enabled);
            Assert.Equal(7f, dof.focalLength);
            Assert.Equal(new Vector3(-2f, 1f, -2f), _hero.Position);
            _lua.DoString("destroyedText = table.concat(destroyed, ',')");
            Assert.Equal("hero,npc5", _lua["destroyedText"]);
        }

        [Fact]
        public void SkipEndsAtOnceAndAnUnknownEventTypeIsReportedNotPlayed()
        {
            _light.FogStart = 5f;

            StoryLua2CS.PlayStory(new LHStoryConfig { StoryName = "long", StorySN = 1 });
            Frames(4);
            Assert.Equal("long", _lua["subtitle"]);
            Assert.Equal(50f, _light.FogStart);
            // The skip takes effect inside the call: no frame runs before the story is found
            // stopped, the subtitle hidden and fog restored.
            StoryLua2CS.SkipCurrentStory();
            Assert.False(StoryLua2CS.IsPlayingStory);
            Assert.Null(_lua["subtitle"]);
            Assert.Equal(5f, _light.FogStart);
            Assert.EndsWith("PlayFinished", Heard());

            // The heard log is cleared so the second story's lifecycle can be compared whole.
            _lua.DoString("heard = {}");
            StoryLua2CS.PlayStory(new LHStoryConfig { StoryName = "broken", StorySN = 2 });
            Frames(3);
            Assert.False(StoryLua2CS.IsPlayingStory);
            // The unknown event type stops the story after LoadStarted. Only PlayFinished follows,
            // with no fade-in or play callbacks.
            Assert.Equal("LoadStarted 2,PlayFinished", Heard());
        }

        [Fact]
        public void HighQualityOnlyActorIsLeftOutOnLowQualityAndAnInvalidNpcFallsBackToAPlainActor()
        {
            // On low terrain quality the high-quality-only hero is left out. The invalid NPC 6
            // falls back to CreateActorLHandler, so actor is the only destroyed name.
            _light.TerrainXQulity = TerrainX.TerrainXQualityLevel.Low;

            StoryLua2CS.PlayStory(new LHStoryConfig { StoryName = "actors", StorySN = 3 });
            Frames(10);

            Assert.EndsWith("PlayFinished", Heard());
            _lua.DoString("destroyedText = table.concat(destroyed, ',')");
            Assert.Equal("actor", _lua["destroyedText"]);
        }
    }
}
