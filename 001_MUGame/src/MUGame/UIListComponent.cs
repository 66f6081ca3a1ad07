/*
 * Stores serialized list layout settings: orientation, whether items form a grid, and item size.
 * They are exposed as plain get/set properties with no checks or side effects.
 */
using UnityEngine;

namespace MUGame
{
    public class UIListComponent : MonoBehaviour
    {
        [SerializeField]
        private bool mIsVert;
        [SerializeField]
        private bool mIsGrid;
        [SerializeField]
        private Vector2 mItemSize;

        public bool IsVert
        {
            get { return mIsVert; }
            set { mIsVert = value; }
        }

        public bool IsGrid
        {
            get { return mIsGrid; }
            set { mIsGrid = value; }
        }

        public Vector2 ItemSize
        {
            get { return mItemSize; }
            set { mItemSize = value; }
        }
    }
}
