/*
 * Calls Utils.SysUtil through the Lua bindings and checks string splitting, MD5, encryption, time
 * parsing and approximate comparison. Each test binds a new LuaState, runs a script that stores
 * its results in globals, reads them back and disposes the state in finally.
 */
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Tests.Lua
{
    public class SysUtilLuaTests
    {
        [Fact]
        public void SysUtil_from_Lua_splits_hashes_encrypts_and_compares()
        {
            LuaState L = new LuaState();
            LuaBinder.Bind(L);
            try
            {
                // SplitString keeps the empty field, so 'a,b,,c' gives four parts, and Lua indexes
                // from 1, so parts[2] is 'b'.
                L.DoString(@"
                    local S = Utils.SysUtil
                    local parts = S.SplitString('a,b,,c', ',')
                    r_count = #parts
                    r_second = parts[2]
                    r_md5 = S.GetMD5Str('abc', 32)
                    r_md5short = S.GetMD5Str('abc', 16)
                    local secret = S.Encrypt('hello 世界', 'key1')
                    r_secret = secret
                    r_plain = S.Decrypt(secret, 'key1')
                    r_stamp = S.StrToUnixTimestamp('2020-01-02 03:04:05')
                    r_eqv = S.IsEqual({x=1, y=2, z=3}, {x=1, y=2, z=3.00001})
                    r_neqv = S.IsEqual({x=1, y=2, z=3}, {x=1, y=2.5, z=3})
                    r_eqf = S.IsEqual(0.5, 0.6)
                ");
                Assert.Equal(4L, Convert.ToInt64(L["r_count"]));
                Assert.Equal("b", L["r_second"]);
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", L["r_md5"]);
                // The 16-character form is characters 8 to 23 of the 32-character hex string
                // above.
                Assert.Equal("3cd24fb0d6963f7d", L["r_md5short"]);
                Assert.NotEqual("hello 世界", L["r_secret"]);
                Assert.Equal("hello 世界", L["r_plain"]);
                // The date string is read as local time, so the expected seconds are built from a
                // local DateTime too.
                long expected = new DateTimeOffset(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Local)).ToUnixTimeSeconds();
                Assert.Equal(expected, Convert.ToInt64(L["r_stamp"]));
                // z differing by 0.00001 still counts as equal, y differing by 0.5 does not, and
                // the plain numbers 0.5 and 0.6 are unequal.
                Assert.Equal(true, L["r_eqv"]);
                Assert.Equal(false, L["r_neqv"]);
                Assert.Equal(false, L["r_eqf"]);
            }
            finally
            {
                L.Dispose();
            }
        }

        [Fact]
        public void Decrypt_with_the_wrong_key_raises_a_Lua_error()
        {
            LuaState L = new LuaState();
            LuaBinder.Bind(L);
            try
            {
                // Decrypting with another key raises a Lua error, so pcall returns false.
                L.DoString(@"
                    local S = Utils.SysUtil
                    local secret = S.Encrypt('payload', 'right')
                    r_ok = pcall(S.Decrypt, secret, 'wrong')
                ");
                Assert.Equal(false, L["r_ok"]);
            }
            finally
            {
                L.Dispose();
            }
        }
    }
}
