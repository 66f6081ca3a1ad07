/*
 * Static, writable engine defaults for movement speed and audio volume, plus an assignable
 * callback taking an entity and two strings.
 */
using System;

namespace MUEngine
{
    public class EngineDelegate
    {
        public static Action<Entity, string, string> OnActEvent;

        public static float DefaultMoveSpeed = 8;
        public static float MaxSoundVolume = 0.8f;
        public static float MaxBGMVolume = 0.8f;
        public static float VolumeDuration = 5;
    }
}
