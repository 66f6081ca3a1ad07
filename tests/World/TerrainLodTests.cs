/*
 * Checks how TerrainBehaviour gives each terrain chunk a level from rings around the hero's chunk.
 * MakeTerrain builds a 4x4 grid with one renderer per LOD layer and sets the behaviour's size,
 * hero and ring array. Level reads one chunk's level back from its renderers, and Grid prints all
 * sixteen. The tests move the hero or change settings, run frames and compare levels. They cover a
 * hero set from Lua, the temporary full terrain, the per-frame toggle budget, low quality and
 * forced high detail.
 */
using LuaInterface;
using MUEngine;
using Tests.Engine;
using UnityEngine;
using Xunit;

namespace Tests.World
{
    public class TerrainLodTests
    {
        // A 4x4 grid of 16-unit chunks under "terrain/TerrainX"; every LOD_n layer of a chunk holds
        // one renderer, so a chunk's level is the number of its enabled layers minus one.
        private static TerrainBehaviour MakeTerrain(out GameObject root, out Renderer[,] layers, Transform hero, ELod[] rings)
        {
            root = new GameObject("terrain");
            GameObject terrainX = new GameObject("TerrainX");
            terrainX.transform.SetParent(root.transform, false);
            // layers is indexed by chunk id and layer, where id = row × 4 + column, the same order
            // Level reads it in.
            layers = new Renderer[16, 4];
            for (int id = 0; id < 16; id++)
            {
                GameObject chunk = new GameObject("Chunk_" + id);
                chunk.transform.SetParent(terrainX.transform, false);
                for (int l = 0; l < 4; l++)
                {
                    GameObject lod = new GameObject("LOD_" + l);
                    lod.transform.SetParent(chunk.transform, false);
                    GameObject holder = new GameObject("mesh");
                    holder.transform.SetParent(lod.transform, false);
                    layers[id, l] = holder.AddComponent<MeshRenderer>();
                    holder.AddComponent<LodRendererCollection>().RendererArray = new Renderer[] { layers[id, l] };
                }
            }
            TerrainBehaviour tb = terrainX.AddComponent<TerrainBehaviour>();
            // 64 units over 4 chunks gives 16-unit chunks: the column is x / 16 and the row is z /
            // 16, so (24, 40) lands in row 2, column 1.
            tb.mWidth = 64;
            tb.mHorizontalChunkNum = 4;
            tb.mVerticalChunkNum = 4;
            tb.mHero = hero;
            // Entry k of rings is the level for chunks k steps away, counting the larger of the
            // row and column distance; chunks past the last entry are hidden.
            tb.mChunkLodArray = rings;
            return tb;
        }

        private static int Level(Renderer[,] layers, int row, int col)
        {
            // Starts at -1 so a chunk with no enabled layer reads as hidden; otherwise the highest
            // enabled layer wins.
            int n = -1;
            for (int l = 0; l < 4; l++)
            {
                if (layers[row * 4 + col, l].enabled)
                {
                    n = l;
                }
            }
            return n;
        }

        [Fact]
        public void ChunkLodRingsFollowTheHeroAcrossChunks()
        {
            GameObject hero = new GameObject("hero");
            hero.transform.position = new Vector3(8f, 0f, 8f);
            GameObject root;
            Renderer[,] layers;
            MakeTerrain(out root, out layers, hero.transform, new ELod[] { ELod.LOD_3, ELod.LOD_2, ELod.LOD_1, ELod.LOD_0 });

            EngineLoop.RunFrames(3);
            // From chunk (0,0), (1,1) is 1 step out, (2,0) is 2 steps and (3,3) is 3 steps, so
            // they take LOD_2, LOD_1 and LOD_0.
            Assert.Equal(3, Level(layers, 0, 0));
            Assert.Equal(2, Level(layers, 1, 1));
            Assert.Equal(1, Level(layers, 2, 0));
            Assert.Equal(0, Level(layers, 3, 3));

            // Into row 2, column 1: the rings are rebuilt around it on the next poll.
            hero.transform.position = new Vector3(24f, 0f, 40f);
            EngineLoop.RunFrames(40);
            Assert.Equal(3, Level(layers, 2, 1));
            // Around (2,1), the chunks (1,0) and (3,2) are 1 step away, while (0,0) and (0,3) are
            // 2 steps away.
            Assert.Equal(2, Level(layers, 1, 0));
            Assert.Equal(2, Level(layers, 3, 2));
            Assert.Equal(1, Level(layers, 0, 0));
            Assert.Equal(1, Level(layers, 0, 3));
            Object.DestroyImmediate(root);
            Object.DestroyImmediate(hero);
        }

        // The levels row by row, '-' for a hidden chunk.
        private static string Grid(Renderer[,] layers)
        {
            string grid = "";
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    int level = Level(layers, row, col);
                    grid += level < 0 ? "-" : level.ToString();
                }
                grid += row < 3 ? "/" : "";
            }
            return grid;
        }

        [Fact]
        public void TheScenesHeroFromLuaCentresTheRingsAlsoAfterTheTemporaryFullTerrain()
        {
            using (EngineTestHost host = new EngineTestHost())
            using (LuaState lua = new LuaState())
            {
                host.AddFile("nav_flat.bundle", "flat_nav.bytes", "-50 -50 50 50 1 1");
                host.AddFile("x.bundle", "x.prefab", "");
                GameObject root;
                Renderer[,] layers;
                // No hero is passed here; it comes from scene.Hero set in Lua.
                MakeTerrain(out root, out layers, null, new ELod[] { ELod.LOD_3, ELod.LOD_2 });
                // Kept across scene loads, so the terrain built before LoadFlatScene is still
                // there afterwards.
                Object.DontDestroyOnLoad(root);
                EngineTestHost.LoadFlatScene();
                LuaBinder.Bind(lua);
                lua["scene"] = MURoot.Scene;

                // The hero's GameObject loads after it is made the hero: row 2, column 1.
                lua.DoString("e = scene:AddEntity('x.prefab')\n" +
                    "e.Position = { x = 24, y = 0, z = 40 }\n" +
                    "scene.Hero = e");
                EngineLoop.RunFrames(3);
                // With rings LOD_3, LOD_2 around row 2, column 1, row 0 and column 3 are 2 steps
                // out and hidden, the eight neighbours show 2, and the centre shows 3.
                Assert.Equal("----/222-/232-/222-", Grid(layers));

                lua.DoString("scene:ShowAllTerrainAsTemp()");
                EngineLoop.RunFrame();
                // ShowAllTerrainAsTemp shows all sixteen chunks at 3 until ClearTempTerrain
                // restores the ring layout.
                Assert.Equal("3333/3333/3333/3333", Grid(layers));
                lua.DoString("scene:ClearTempTerrain()");
                EngineLoop.RunFrame();
                Assert.Equal("----/222-/232-/222-", Grid(layers));
            }
        }

        [Fact]
        public void ChunksBeyondTheRingsAreHiddenAndTheFrameBudgetSpreadsTheSwitches()
        {
            GameObject hero = new GameObject("hero");
            hero.transform.position = new Vector3(8f, 0f, 8f);
            GameObject root;
            Renderer[,] layers;
            TerrainBehaviour tb = MakeTerrain(out root, out layers, hero.transform, new ELod[] { ELod.LOD_3, ELod.LOD_3 });
            tb.mChunkRefreshMaxNum = 4;

            EngineLoop.RunFrame();
            // Start queues the 3x3 block; one frame may spend only 4 renderer toggles.
            Assert.Equal(3, Level(layers, 0, 0));
            Assert.Equal(-1, Level(layers, 1, 1));

            EngineLoop.RunFrames(3);
            // Three frames later (1,1) has switched too, while (2,2) and (0,2), both two steps
            // out, stay hidden.
            Assert.Equal(3, Level(layers, 1, 1));
            Assert.Equal(-1, Level(layers, 2, 2));
            Assert.Equal(-1, Level(layers, 0, 2));
            Object.DestroyImmediate(root);
            Object.DestroyImmediate(hero);
        }

        [Fact]
        public void LowQualityShowsTheNearestBucketAsLod2AndStoryForcesEveryVisibleChunkHigh()
        {
            GameObject hero = new GameObject("hero");
            hero.transform.position = new Vector3(8f, 0f, 8f);
            GameObject root;
            Renderer[,] layers;
            TerrainBehaviour tb = MakeTerrain(out root, out layers, hero.transform, new ELod[] { ELod.LOD_3, ELod.LOD_1 });
            EngineLoop.RunFrames(2);

            // LowQualityNoLod3 shows the hero's own chunk at LOD_2 in place of LOD_3 and leaves
            // the outer ring at LOD_1.
            tb.ChunkVisibleUpdate(lodType.LowQualityNoLod3);
            EngineLoop.RunFrames(2);
            Assert.Equal(2, Level(layers, 0, 0));
            Assert.Equal(1, Level(layers, 1, 1));

            // isForceHigh lifts every visible chunk to 3 but does not reveal (2,2), which lies
            // beyond the two rings.
            tb.isForceHigh = true;
            EngineLoop.RunFrames(2);
            Assert.Equal(3, Level(layers, 0, 0));
            Assert.Equal(3, Level(layers, 1, 1));
            Assert.Equal(-1, Level(layers, 2, 2));
            Object.DestroyImmediate(root);
            Object.DestroyImmediate(hero);
        }
    }
}
