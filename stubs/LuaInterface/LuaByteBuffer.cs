// Stands in for ToLua's LuaInterface.LuaByteBuffer: bytes that reach Lua as a Lua string (embedded zeros kept).
namespace LuaInterface
{
    public struct LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buf)
        {
            buffer = buf;
        }
    }
}
