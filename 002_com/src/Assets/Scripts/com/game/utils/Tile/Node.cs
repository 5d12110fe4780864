/*
 * Grid cell for pathfinding: f, g and h hold the scores, parent leads back along a found path, and
 * links lists the neighbours. pt copies x and y once in the constructor, so later changes to x or
 * y leave pt stale.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile
{
    public class Node
    {
        public Node(int x, int y)
        {
            this.x = x;
            this.y = y;
            this.pt = new Vector2 { x = x, y = y };
        }

        // x 坐标
        public int x;
        // y 坐标
        public int y;
        // 地图点
        public Vector2 pt;
        // cost value # f=g+h
        public float f;
        // move-cost value
        public float g;
        // heuristic estimate - predict H  
        public float h;

        // 父节点
        public Node parent;
        // true for walkable
        public bool walkable = true;
        public int version = 1;
        // links list
        public List<Node> links = new List<Node>();
        // 是否初始完成连接，用于寻找最近的walkable位置
        public bool initLink = false;
    }
}
