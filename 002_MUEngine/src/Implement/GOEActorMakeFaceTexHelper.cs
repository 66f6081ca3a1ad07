/*
 * Builds a recoloured face texture from a template's source texture and a set of (type, id) keys,
 * each paired with one colour. ChangeFace validates the inputs and first asks the shared pool for
 * a texture already built from the same player name, keys and colours. Otherwise ProcCreateTexture
 * starts one mask load per usable key, and ProcBuildTexture runs once all of them have called
 * back. The build blends each mask into a copy of the source pixels, uploads the result, registers
 * it in the pool with one reference and passes it to the callback. The mTexDat field carries the
 * template data from ChangeFace to the later stages.
 */
using FaceMaker;
using MUEngine;
using System;
using UnityEngine;

namespace MUEngine.Implement
{
    internal class GOEActorMakeFaceTexHelper
    {
        /// <summary>
        /// Set at the start of each ChangeFace and read again when the loads complete, so the build
        /// sees the data of the latest call.
        /// </summary>
        private FaceTexData mTexDat = null;

        public void ChangeFace(
        FaceTexData tex_dat,
        FaceTexDataKey[] type_id,
        Color[] colors,
        Texture2D source,
        Action<Texture2D> callback)
        {
            mTexDat = tex_dat;

            // Keys and colours are paired by index, so unequal lengths are rejected with a null
            // result. Template data without entries or without per-type counts is rejected the
            // same way.
            if (type_id.Length != colors.Length)
            {
                callback(null);
                return;
            }

            if (null == mTexDat.data)
            {
                callback(null);
                return;
            }

            if (null == mTexDat.typeNum)
            {
                callback(null);
                return;
            }

            // A pool hit already carries a new reference for this caller, so no build or mask load
            // happens.
            Texture2D buftex = GOEActorMakeFaceDataPool.Instance.RequireTex(tex_dat, type_id, colors);
            if(null != buftex)
            {
                callback(buftex);
                return;
            }

            ProcCreateTexture(
                tex_dat,
                type_id,
                colors,
                source,
                callback
                );
        }

        private void ProcCreateTexture(
            FaceTexData tex_dat,
            FaceTexDataKey[] type_id,
            Color[] colors,
            Texture2D source,
            Action<Texture2D> callback
            )
        {            
            // Created with mipmaps; the Apply at the end of the build regenerates them.
            Texture2D ans = new Texture2D(source.width, source.height, TextureFormat.RGBA32, true);

            // Working copy of the source pixels, row-major from the bottom row. The masks are
            // blended into it, and it becomes the new texture's pixels.
            Color32[] vs = source.GetPixels32();

            // One slot per key, filled by that key's mask load. Slots for skipped keys stay unset,
            // and ProcBuildTexture applies the same skip test, so it never reads them.
            FaceTexDataVal[] vals = new FaceTexDataVal[type_id.Length];

            GroupFuncCallback group_callback = new GroupFuncCallback(()=>
                {
                    ProcBuildTexture(
                        ans,
                        vs,
                        type_id,
                        colors,
                        vals,
                        source,
                        callback
                        );
                }
                );

            // Every mask is registered with the group before any load starts, so a load that
            // finishes synchronously cannot complete the group early. Keys with id -1, or with an
            // id past their type's count, are skipped.
            Action[] funclist = new Action[type_id.Length];
            for (int idx = 0; idx < type_id.Length; idx++)
            {
                int type = type_id[idx].type;
                int id = type_id[idx].id;

                if (-1 != id && id < mTexDat.typeNum[type])
                {
                    funclist[idx] = group_callback.AddFunc();
                }
            }

            for (int idx = 0; idx < type_id.Length; idx++)
            {
                int type = type_id[idx].type;
                int id = type_id[idx].id;

                if (-1 != id && id < mTexDat.typeNum[type])
                {
                    int index = GetIndex(type, id);

                    FaceTexDataCore matchData = mTexDat.data[index];

                    // Copy of the loop index for the closure. A for-loop variable is shared across
                    // iterations, so without this copy every callback would write into the slot
                    // past the last key.
                    int buf_idx = idx;
                    Action sub_callback = funclist[buf_idx];
                    GetMask(tex_dat.PlayerName, matchData.texName, (FaceTexDataVal val) =>
                        {
                            vals[buf_idx] = val;
                            sub_callback();

                        });

                }
            }
        }
        private void ProcBuildTexture(
            Texture2D ans,
            Color32[] vs,
            FaceTexDataKey[] type_id,
            Color[] colors,
            FaceTexDataVal[] vals,
            Texture2D source,
            Action<Texture2D> callback
            )
        {
            // Keys are applied in array order, so where areas overlap, a later key's mask is
            // blended over the result of earlier ones.
            for (int idx = 0; idx < type_id.Length; idx++)
            {
                int type = type_id[idx].type;
                int id = type_id[idx].id;

                if (-1 != id)
                {
                    if (0 == mTexDat.typeNum[type])
                    {
                        continue;
                    }

                    if (mTexDat.typeNum[type] <= id)
                    {
                        continue;
                    }

                    // Same flat index as in ProcCreateTexture, so the region data matches the mask
                    // that was loaded.
                    int index = GetIndex(type, id);

                    FaceTexDataCore matchData = mTexDat.data[index];
                    FaceTexDataVal buf_val = vals[idx];

                    Color32[] mask_buffer = buf_val.colors;

                    // A null buffer means the mask failed to load; that key is left out and the
                    // remaining keys still apply.
                    if (null != mask_buffer)
                    {
                        if (0 == mask_buffer.Length)
                        {
                            continue;
                        }

                        // Offset holds the mask area as fractions of the source size: x and y
                        // bound the columns, z and w the rows. Example: a 512-wide source with
                        // Offset.x 0.25 and Offset.y 0.5 covers columns 128 to 255.
                        int xmin = Mathf.RoundToInt(source.width * matchData.Offset.x);
                        int xmax = Mathf.RoundToInt(source.width * matchData.Offset.y);
                        int ymin = Mathf.RoundToInt(source.height * matchData.Offset.z);
                        int ymax = Mathf.RoundToInt(source.height * matchData.Offset.w);

                        for (int x = xmin; x < xmax; x++)
                        {
                            for (int y = ymin; y < ymax; y++)
                            {
                                // Maps the pixel's position within the area onto the mask's size.
                                // Near xmax or ymax the rounded coordinate can reach the mask
                                // width or height, which GetPixBillinear clamps to the last column
                                // or row.
                                Color pixelColor = GetPixBillinear(mask_buffer, Mathf.RoundToInt((x - xmin) * 1.0f / (xmax - xmin) * buf_val.width), Mathf.RoundToInt((y - ymin) * 1.0f / (ymax - ymin) * buf_val.height), buf_val.width, buf_val.height);

                                Color ansColor = new Color();

                                // Overlay-style blend per channel: mask values below one half
                                // darken (2*m*c) and values above brighten (1 - 2*(1-m)*(1-c)).
                                // Example: colour 0.8 gives 0.4 for mask 0.25 and 0.9 for mask
                                // 0.75.
                                if (pixelColor.r < 0.5f)
                                {
                                    ansColor.r = pixelColor.r * colors[idx].r * 2.0f;
                                }
                                else
                                {
                                    ansColor.r = 1.0f - (1.0f - pixelColor.r) * (1.0f - colors[idx].r) * 2.0f;
                                }

                                if (pixelColor.g < 0.5f)
                                {
                                    ansColor.g = pixelColor.g * colors[idx].g * 2.0f;
                                }
                                else
                                {
                                    ansColor.g = 1.0f - (1.0f - pixelColor.g) * (1.0f - colors[idx].g) * 2.0f;
                                }

                                if (pixelColor.b < 0.5f)
                                {
                                    ansColor.b = pixelColor.b * colors[idx].b * 2.0f;
                                }
                                else
                                {
                                    ansColor.b = 1.0f - (1.0f - pixelColor.b) * (1.0f - colors[idx].b) * 2.0f;
                                }

                                // The mask's alpha decides how far the pixel moves toward the
                                // tinted colour: 0 keeps the source pixel and 1 replaces it.
                                vs[y * source.width + x] = Color.Lerp(vs[y * source.width + x], ansColor, pixelColor.a);
                            }
                        }
                    }
                }
            }

            // The upload happens once, after every key has been applied.
            ans.SetPixels32(vs);
            ans.Apply();

            // Registered with one reference, which passes to whoever receives the callback and
            // must be given back through ReturnTex.
            GOEActorMakeFaceDataPool.Instance.AddTex(mTexDat, type_id, colors, ans);

            callback(ans);
        }

        private void GetMask(string actor_name, string tex_name,Action<FaceTexDataVal> callback)
        {
            FaceTexDataVal dat = new FaceTexDataVal();

            // Loaded at low priority, so the callback may arrive later; ProcCreateTexture waits on
            // the group for every key.
            MURoot.ResMgr.GetAsset(tex_name, (string texname, UnityEngine.Object res) =>
            {
                Texture2D tex = res as Texture2D;
                // Anything other than a Texture2D yields empty mask data instead of an error, so
                // the group still completes.
                if (null == tex)
                {
                    dat.colors = null;
                    dat.width = 0;
                    dat.height = 0;

                    callback(dat);
                    return;
                }

                dat.width=tex.width;
                dat.height=tex.height;

                // Pixels are copied into a managed array, so the asset can be released straight
                // after. GetPixels32 requires the texture to be readable on the CPU.
                dat.colors = tex.GetPixels32();

                MURoot.ResMgr.ReleaseAsset(texname, res);
                
                callback(dat);
            }, LoadPriority.Low);
        }

        /// <summary>
        /// Averages the pixel with its four direct neighbours, clamping each coordinate to the
        /// image. At an edge, the centre pixel is therefore counted again in place of the missing
        /// neighbour.
        /// </summary>
        private Color GetPixBillinear(Color32[] source, int x, int y, int width, int height)
        {
            Color colorSelf = source[Mathf.Min(height - 1, y) * width + Mathf.Min(width - 1, x)];
            Color colorTop = source[Mathf.Min(height - 1, y + 1) * width + Mathf.Min(width - 1, x)];
            Color colorRight = source[Mathf.Min(height - 1, y) * width + Mathf.Min(width - 1, x + 1)];
            Color colorBottom = source[Mathf.Max(0, y - 1) * width + Mathf.Min(width - 1, x)];
            Color colorLeft = source[Mathf.Min(height - 1, y) * width + Mathf.Max(0, x - 1)];

            return (colorSelf + colorTop + colorRight + colorBottom + colorLeft) / 5.0f;
        }


        /// <summary>
        /// Flattens (type, id) into an index into data by adding the counts of all earlier types.
        /// Example: typeNum {3, 2, 4} with type 2, id 1 gives 3 + 2 + 1 = 6.
        /// </summary>
        private int GetIndex(int type, int id)
        {
            int ans = 0;
            for (int i = 0; i < type; i++)
            {
                ans += mTexDat.typeNum[i];
            }
            ans += id;

            return ans;
        }
    }




}
