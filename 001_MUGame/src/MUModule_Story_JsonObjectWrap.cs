/*
 * Registers MUModule.Story.JsonObject in Lua with tostring support only.
 */
using LuaInterface;

public class MUModule_Story_JsonObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MUModule.Story.JsonObject), typeof(object));
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}
}
