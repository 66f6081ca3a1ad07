namespace MUEngine.Implement
{
    /// <summary>
    /// A component container that stands for a loaded resource; Destroy ends it and its components.
    /// </summary>
    public class ObjectRes : ComponentObject
    {
        public virtual void Destroy()
        {
            LifeOver = true;
            OnDestroy();
        }
    }
}
