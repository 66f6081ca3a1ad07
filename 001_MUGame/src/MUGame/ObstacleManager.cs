/*
 * Keeps the list of live gates in one instance created by the static constructor. Adding ignores a
 * config whose SN is already present. Removal by SN destroys the item's scene actor before
 * dropping the item, and ChangePlayerFlag passes a new player flag to every gate.
 */
using System.Collections.Generic;

namespace MUGame
{
    /// <summary>
    /// 开关门管理器
    /// </summary>
    public class ObstacleManager
    {
        static ObstacleManager()
        {
            Instance = new ObstacleManager();
        }

        public static ObstacleManager Instance { get; private set; }

        private List<ObstacleItem> allObstacles = new List<ObstacleItem>();

        public ObstacleManager()
        {
            
        }

        /// <summary>
        /// 添加开关门，加入场景
        /// </summary>
        /// <param name="config"></param>
        public void AddObstacle(ObstacleConfig config) 
        {
            // 检查是否有相同定义的开关门已经添加
            for (int i = 0; i < allObstacles.Count; i++)
            {
                // A repeated SN is ignored, so the first config for that SN stays in effect.
                if (allObstacles[i].SN == config.SN)
                {
                    return;
                }
            }

            ObstacleItem item = new ObstacleItem(config);
            this.allObstacles.Add(item);
        }

        /// <summary>
        /// 根据ID移除
        /// </summary>
        /// <param name="obstacleID"></param>
        public void RemoveObstacle(int obstacleID)
        {
            for(int i =0;i<allObstacles.Count;i++) 
            {
                ObstacleItem item = allObstacles[i];
                if (item.SN == obstacleID) 
                {
                    // Only the first item with a matching SN is removed; returning here also stops
                    // the loop before RemoveAt shifts the indexes.
                    item.Destroy();
                    allObstacles.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// 移除所有的开关门
        /// </summary>
        public void RemoveAllObstacles() 
        {
            while (allObstacles.Count > 0)
            {
                // Each item is destroyed before removal so its actor leaves the scene.
                this.allObstacles[0].Destroy();
                this.allObstacles.RemoveAt(0);
            }
        }

        public void ChangePlayerFlag(int flag)
        {
            for (int i = 0; i < allObstacles.Count; i++)
            {
               // Gates whose actors have not loaded yet cache this flag and apply it after
               // loading.
               this.allObstacles[i].UpdatePlayerFlag(flag);
            }
        }
    }
}
