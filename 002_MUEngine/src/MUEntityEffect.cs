/*
 * An Entity whose only addition is marking itself as an effect entity.
 */
namespace MUEngine
{
    public class MUEntityEffect : Entity
    {
        public MUEntityEffect()
        {
            mEntityType = EntityType.EffectEntity;
        }
    }
}
