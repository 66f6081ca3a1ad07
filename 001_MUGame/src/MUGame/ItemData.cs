namespace MUGame
{
    /// <summary>
    /// Position and size of one item of a laid-out list, and the range [min, max] it covers along
    /// the scroll axis.
    /// </summary>
    public class ItemData
    {
        public float x;
        public float y;
        public float width;
        public float height;
        public float min;
        public float max;
    }
}
