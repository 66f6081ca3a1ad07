/*
 * Checks UI components that Lua calls into. The first test plays the enemy damage effect on a
 * label and runs frames until it ends. It then checks that the Lua finish function received the
 * label's parameter, that the object is hidden, and the final position and scale. The second test
 * binds the generated wraps into a Lua state and lets a Lua function set tween, texture and
 * list-item members. It then checks those values from C#, the fill tween's progress over frames,
 * and that a released uncached texture is loaded afresh.
 */
using LuaInterface;
using MUEngine;
using MUGame;
using Tests.Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.UI
{
    public class LuaFacingUITests
    {
        [Fact]
        public void DamageLabelPlaysItsEffectToTheEndAndCallsTheLuaFinishFunction()
        {
            GameObject go = new GameObject("Text-Damage", typeof(RectTransform));
            go.AddComponent<Text>().text = "-1024";
            using (LuaState lua = new LuaState())
            {
                lua.DoString("function onDone(p) done = p end");
                GameLabelWithEffects label = GameUIComponent.Make<GameLabelWithEffects>(go);
                // The string given here is handed back to onDone as its argument, which stores it
                // in the Lua global done.
                label.SetOnFinishFun(lua.GetFunction("onDone"), "dmg#7");

                label.PlayEffect((int)ELabelEffect.EnemyDamage);
                EngineLoop.RunFrames(10);
                Assert.True(label.IsPlaying);
                // After 10 frames the effect is still running and done is still nil, so the finish
                // function fires only at the end.
                Assert.Null(lua["done"]);

                EngineLoop.RunFrames(25);
                Assert.False(label.IsPlaying);
                Assert.False(go.activeSelf);
                // 35 frames in all see the effect finish, hide the object and pass "dmg#7" to Lua.
                Assert.Equal("dmg#7", lua["done"]);
                // The damage style rises from -50 to 200 along a curve that ends at 0.7 of the way.
                Assert.Equal(-50f + 250f * 0.7f, go.transform.localPosition.y, 2);
                // The scale stops at the same 0.7 point on x and y, while z stays 1.
                Assert.Equal(new Vector3(0.7f, 0.7f, 1f), go.transform.localScale);
            }
            // The LuaClient singleton's object is destroyed here along with the label.
            Object.DestroyImmediate(LuaClient.Instance.gameObject);
            Object.DestroyImmediate(go);
        }

        [Fact]
        public void LuaReachesImageTweenTextureAndListItemThroughTheirWraps()
        {
            GameObject go = new GameObject("Image-Hp", typeof(RectTransform));
            Image image = go.AddComponent<Image>();
            GameObject texObj = new GameObject("Texture-Icon", typeof(RectTransform));
            UITexture uiTex = texObj.AddComponent<UITexture>();
            uiTex.mShader = new Material(Shader.Find("UI/Default"));
            GameImageTween tween = GameUIComponent.Make<GameImageTween>(go);
            GameTexture texture = GameUIComponent.Make<GameTexture>(texObj);
            ICommonListItemUI item = new ICommonListItemUI();

            using (EngineTestHost host = new EngineTestHost())
            using (LuaState lua = new LuaState())
            {
                // Registers icon_a.png with empty content in a test bundle so the Lua script's
                // TextureName has a file to load.
                host.AddFile("icons.bundle", "icon_a.png", "");
                LuaBinder.Bind(lua);
                // The script reads NoCache before writing it, so noCache holds the starting value,
                // which is checked below as true.
                lua.DoString(@"
                    function run(tw, tex, it)
                        tw:TweenFillAmmount(0, 0.5, 1)
                        noCache = tex.NoCache
                        tex.TextureName = 'icon_a'
                        name = tex.TextureName
                        tex.NoCache = false
                        it.name = 'slot'
                        it.typeid = 3
                        it._Bind = function(a, b) bound = a * 10 + b end
                        made = MUGame.ICommonListItemUI.New() ~= nil
                    end");
                lua.GetFunction("run").Call(tween, texture, item);

                Assert.Equal(true, lua["noCache"]);
                Assert.Equal("icon_a", lua["name"]);
                Assert.False(texture.NoCache);
                // Round-trips the C# setter after Lua set it to false, then restores false.
                texture.NoCache = true;
                Assert.True(texture.NoCache);
                texture.NoCache = false;
                Assert.Equal("slot", item.name);
                Assert.Equal(3, item.typeid);
                Assert.Equal(true, lua["made"]);
                item._Bind(4, 2);
                // The Lua _Bind function computes a * 10 + b, so (4, 2) gives 42; Lua numbers come
                // back as a non-int type, hence the conversion.
                Assert.Equal(42, System.Convert.ToInt32(lua["bound"]));

                EngineLoop.RunFrames(15);
                // The tween from 0 to 0.5 is midway after 15 frames and holds at 0.5 after 35 in
                // all.
                Assert.InRange(image.fillAmount, 0.2f, 0.3f);
                EngineLoop.RunFrames(20);
                Assert.Equal(0.5f, image.fillAmount, 3);

                // Released, the uncached load leaves nothing behind, so the cached load after it is a fresh one.
                Texture uncached = uiTex.texture;
                Assert.Equal("icon_a", uncached.name);
                MURoot.ResMgr.ReleaseAsset("icon_a.png", uncached);
                MURoot.ResMgr.ForceGCCache();
                texture.TextureName = "icon_a";
                EngineLoop.RunFrame();
                // NotSame compares references, so a texture from a new load passes even though it
                // has the same name.
                Assert.NotSame(uncached, uiTex.texture);
            }
            Object.DestroyImmediate(go);
            Object.DestroyImmediate(texObj);
        }
    }
}
