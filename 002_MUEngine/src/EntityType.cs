namespace MUEngine
{
    /// <summary>
    /// Implicit values 0 to 6 follow member order; inserting one renumbers the rest.
    /// </summary>
    public enum EntityType
    {
        DefaultEntity = 0,          // 一般实体
        EffectEntity,               // 特效实体
        UIEffectEntity,             // UI特效实体
        ActEffectEntity,            // ACT特效实体
        ActBindEffectEntity,        // 角色绑定ACT特效实体
        ActorEntity,                // 角色实体
        ActorElementEnity,          // 角色组件实体
    };
}
