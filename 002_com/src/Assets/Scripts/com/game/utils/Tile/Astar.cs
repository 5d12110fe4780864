/*
 * Finds routes over the tile Grid with A*: FindPath snaps both endpoints to walkable tiles, then
 * pops the lowest-scoring open tile from a binary heap, closes it and opens or improves its up to
 * eight neighbours until the target is popped. Each opened tile gets a sequential id that indexes
 * the parallel lists xList, yList, fatherList, costList and scoreList, while openList keeps ids in
 * heap order and nodeList keys tile flags by y, then x. getPath follows fathers back and may
 * shorten the route through pathCheck. reset clears this state on each search, and Init must build
 * the Grid first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile
{
    public class Astar
    {
        /// <summary>
        /// These are keys, not values, of each tile's dictionary in nodeList: NODE_OPEN and
        /// NODE_CLOSE map to 1 while set, and NODE_ID maps to the tile's id.
        /// </summary>
        private const int NODE_OPEN = 0;
        private const int NODE_ID = 1;
        private const int NODE_CLOSE = 2;
        private const int COST_STRAIGHT = 10;
        private const int COST_DIAGONAL = 14;
        private Grid grid;
        private Node endNode;
        private Node startNode;
        private int cut;
        /// <summary>
        /// Min-heap of ids ordered by score and used 1-based: position n sits at openList[n - 1],
        /// and its children are 2n and 2n + 1.
        /// </summary>
        private List<int> openList;
        private int openCount;
        private Dictionary<int, Dictionary<int, Dictionary<int, int>>> nodeList;
        private List<int> xList;
        private List<int> yList;
        private List<int> fatherList;
        private List<int> costList;
        private List<int> scoreList;
        private int openId = -1;

        public Astar()
        {
            nodeList = new Dictionary<int, Dictionary<int, Dictionary<int, int>>>();
            xList = new List<int>();
            yList = new List<int>();
            fatherList = new List<int>();
            costList = new List<int>();
            scoreList = new List<int>();
            openList = new List<int>();
        }

        public void Init(MapDataVo vo)
        {
            reset();
            grid = new Grid(vo);
        }

        /*
		 * 开始为限制在一定范围内的单位和区域设置寻路结点
		 */

        public List<Vector2> FindPath(Vector2 start, Vector2 end, int cut = 2, bool pathOptimize = true)
        {
            reset();
            // Endpoints are truncated to tile coordinates, and a blocked one becomes the nearest
            // walkable tile within 20 rings; if either has none, the result is null.
            startNode = checkNode(start, 20);
            endNode = checkNode(end, 20);
            this.cut = cut;
            if (startNode == null || endNode == null)
            {
                return null;
            }
            // The start's father is id 0, which is itself; getPath stops on its coordinates, not
            // on this link.
            openNode(startNode.y, startNode.x, 0, 0, 0);
            int p;
            int tmpX;
            int tmpY;
            List<Node> ndList;
            int targetColumn = endNode.x;
            int targetRow = endNode.y;
            while (this.openCount > 0)
            {
                p = openList[0]; 	// first is always the smallest
                tmpX = xList[p];
                tmpY = yList[p];
                // closeNode also takes p off the heap, and the closed flag keeps p out of later
                // neighbour lists, so a popped tile is never reopened.
                closeNode(tmpY, tmpX);
                if (tmpX == targetColumn && tmpY == targetRow)	// found path
                {
                    return getPath(startNode.x, startNode.y, p, pathOptimize);
                }
                ndList = getArounds(tmpX, tmpY); 	// surrounding nodes

                int cost;
                int score;
                int nodeId;
                foreach (Node node in ndList)
                {
                    // Example: popping (2,3) with cost 20 toward (5,7), the diagonal neighbour
                    // (3,4) gets cost 34 and score 34 + (2 + 3) × 10 = 84; the straight neighbour
                    // (2,4) gets cost 30 and score 30 + 60 = 90.
                    cost = costList[p] + (node.x == tmpX || node.y == tmpY ? COST_STRAIGHT : COST_DIAGONAL);
                    score = cost + (Math.Abs(targetColumn - node.x) + Math.Abs(targetRow - node.y)) * COST_STRAIGHT;
                    // An open tile keeps its id; a cheaper route replaces its cost, score and
                    // father and lifts it from the heap position that getIndex finds by a linear
                    // search.
                    if (isOpen(node.y, node.x))
                    {
                        nodeId = nodeList[node.y][node.x][NODE_ID];
                        if (cost < costList[nodeId])
                        {
                            costList[nodeId] = cost;
                            scoreList[nodeId] = score;
                            fatherList[nodeId] = p;
                            aheadNode(getIndex(nodeId));
                        }
                    }
                    else
                    {
                        openNode(node.y, node.x, score, cost, p);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Follows fatherList from the target id to the tile at (startX, startY), inserting each
        /// point at the front so that pts runs from start to target.
        /// </summary>
        private List<Vector2> getPath(int startX, int startY, int currId, bool pathOptimize)
        {
            List<Vector2> pts = new List<Vector2>();
            int tempX = xList[currId];
            int tempY = yList[currId];
            pts.Add(grid.getNode(tempX, tempY).pt);

            while (tempX != startX || tempY != startY)
            {
                currId = fatherList[currId];
                tempX = xList[currId];
                tempY = yList[currId];
                pts.Insert(0, grid.getNode(tempX, tempY).pt);
            }

            // Smoothing scans candidates from the farthest back toward an anchor, which is first
            // the start, looking for the first point pathCheck reaches in a straight line; the
            // point next to the anchor is always accepted. That point becomes the anchor and i =
            // end restarts the scan, and because begin only grows, pts[end - 1] is eventually
            // accepted.
            if (pathOptimize)
            {
                List<Vector2> shortPts = new List<Vector2>();
                shortPts.Add(startNode.pt);
                int linkX = startNode.x;
                int linkY = startNode.y;
                int begin = 0;
                int end = pts.Count;
                // Example with cut 2: 10 points give end 8, so the route stops at pts[7] without
                // the last two tiles, target included; 3 points keep end 3 and the target; 4
                // points give end 2 and only pts[1].
                if (end > this.cut + 1)
                {
                    end -= this.cut;
                }
                bool flag = false;
                for (int i = end - 1; i > begin; i--)
                {
                    if (pathCheck(linkX, linkY, (int)pts[i].x, (int)pts[i].y) || i == begin + 1)
                    {
                        shortPts.Add(pts[i]);
                        if (i == end - 1)
                        {
                            flag = true;
                            break;
                        }
                        linkX = (int)pts[i].x;
                        linkY = (int)pts[i].y;
                        begin = i;
                        i = end;
                    }
                }
                // flag stays false only when start and target are the same tile and the loop never
                // runs; endNode.pt then keeps the result from being empty.
                if (!flag)
                {
                    shortPts.Add(endNode.pt);
                }

                if (shortPts.Count > 1)
                {
                    shortPts.RemoveAt(0);
                }
                return shortPts;
            }
            return pts;
        }

        /// <summary>
        /// Samples a segment given in world units every UNIT_SIZE / 5 and returns false at the
        /// first sample whose tile, the coordinate divided by UNIT_SIZE and truncated, is blocked
        /// or off the grid.
        /// </summary>
        public bool checkCanGo(float x1, float y1, float x2, float y2)
        {
			float UNIT_SIZE = 0.62225395f;
            float dx = x2 - x1;
            float dy = y2 - y1;
            // rate divides by the truncated length, so the sample at d == distance lands on the
            // end point; a segment shorter than one unit gives distance 0 and returns true without
            // any sample.
            int distance = (int)Math.Sqrt((y2 - y1) * (y2 - y1) + (x2 - x1) * (x2 - x1));
            float d = 0;
            float step = UNIT_SIZE / 5;
            while (true)
            {
                if ((d += step) > distance)
                {
                    return true;
                }
                float rate = d / distance;
                float py = rate * dy + y1;
                float px = rate * dx + x1;
                if ((dx > 0 && px > x2) || (dx < 0 && px < x2))
                {
                    px = x2;
                }
                if ((dy > 0 && py > y2) || (dy < 0 && py < y2))
                {
                    py = y2;
                }
                if (grid.getNode((int)(px / UNIT_SIZE), (int)(py / UNIT_SIZE)) == null)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Works like checkCanGo, but takes tile coordinates, moves each to its world centre (index
        /// × UNIT_SIZE plus half a tile) and steps half a tile.
        /// </summary>
        private bool pathCheck(float fx1, float fy1, float fx2, float fy2)
        {
            float UNIT_SIZE = 0.62225395f;
            float offset = UNIT_SIZE / 2;
            float x1 = fx1 * UNIT_SIZE + offset;
            float y1 = fy1 * UNIT_SIZE + offset;
            float x2 = fx2 * UNIT_SIZE + offset;
            float y2 = fy2 * UNIT_SIZE + offset;
            float dx = x2 - x1;
            float dy = y2 - y1;
            // Example: tiles (0,0) and (3,4) are 5 × 0.622 ≈ 3.11 units apart, so distance is 3
            // and nine samples at d = 0.31 … 2.80 map back to tiles; tiles less than about 1.6
            // tiles apart pass without a sample.
            int distance = (int)Math.Sqrt((y2 - y1) * (y2 - y1) + (x2 - x1) * (x2 - x1));
            float d = 0;
            float step = UNIT_SIZE / 2;
            while (true)
            {
                if ((d += step) > distance)
                {
                    return true;
                }
                float rate = d / distance;
                float py = rate * dy + y1;
                float px = rate * dx + x1;
                if ((dx > 0 && px > x2) || (dx < 0 && px < x2))
                {
                    px = x2;
                }
                if ((dy > 0 && py > y2) || (dy < 0 && py < y2))
                {
                    py = y2;
                }
                if (grid.getNode((int)(px / UNIT_SIZE), (int)(py / UNIT_SIZE)) == null)
                {
                    return false;
                }
            }
        }

        private int getIndex(int checkingId)
        {
            return openList.IndexOf(checkingId) + 1;
        }

        /*
		 * 设置一个坐标点是能通行的，或者不能通行
		 */

        public void setTileWalkable(int x, int y, bool value)
        {
            // Stores the inverse as the grid's blocking flag, which makes getNode, and so every
            // walkability test here, treat the tile as null.
            grid.setApplicationCheck(x, y, !value);
        }

        public bool getTileWalkable(int x, int y)
        {
            return grid.getNode(x, y) != null;
        }


        /*
		 * 获取一个坐标点 周围的所有坐标点
		 */

        private List<Node> getArounds(int row, int column)
        {
            // FindPath passes x as row and y as column; getNode takes (x, y) and isClosed takes
            // (y, x), so both read the same tile, and cRight, cLeft, cTop and cBtm test (x, y+1),
            // (x, y-1), (x+1, y) and (x-1, y).
            List<Node> nodes = new List<Node>();

            Node node;
            Boolean bo;
            int tempColumn = column + 1;
            int tempRow = row;
            node = grid.getNode(tempRow, tempColumn);
            Boolean cRight = (node != null);
            if (cRight && !isClosed(tempColumn, tempRow))
            {
                nodes.Add(node);
            }
            tempColumn = column - 1;
            tempRow = row;
            node = grid.getNode(tempRow, tempColumn);
            Boolean cLeft = (node != null);
            if (cLeft && !isClosed(tempColumn, tempRow))
            {
                nodes.Add(node);
            }

            tempColumn = column;
            tempRow = row + 1;
            node = grid.getNode(tempRow, tempColumn);
            Boolean cTop = (node != null);
            if (cTop && !isClosed(tempColumn, tempRow))
            {
                nodes.Add(node);
            }

            tempColumn = column;
            tempRow = row - 1;
            node = grid.getNode(tempRow, tempColumn);
            Boolean cBtm = (node != null);
            if (cBtm && !isClosed(tempColumn, tempRow))
            {
                nodes.Add(node);
            }
            // A diagonal is offered when either straight tile beside its corner is walkable, so a
            // move may pass one blocked corner but not two; the coordinates carry over between
            // blocks, visiting (x+1, y+1), (x+1, y-1), (x-1, y-1) and (x-1, y+1).
            tempColumn = column + 1;
            tempRow = row + 1;
            if (cRight || cTop)
            {
                if (!isClosed(tempColumn, tempRow))
                {
                    node = grid.getNode(tempRow, tempColumn);
                    bo = (node != null);
                    if (bo)
                    {
                        nodes.Add(node);
                    }

                }
            }

            tempColumn = column - 1;
            if (cLeft || cTop)
            {
                if (!isClosed(tempColumn, tempRow))
                {
                    node = grid.getNode(tempRow, tempColumn);
                    bo = (node != null);
                    if (bo)
                    {
                        nodes.Add(node);
                    }
                }
            }

            tempRow = row - 1;
            if (cLeft || cBtm)
            {
                if (!isClosed(tempColumn, tempRow))
                {
                    node = grid.getNode(tempRow, tempColumn);
                    bo = (node != null);
                    if (bo)
                    {
                        nodes.Add(node);
                    }
                }
            }

            tempColumn = column + 1;
            if (cRight || cBtm)
            {
                if (!isClosed(tempColumn, tempRow))
                {
                    node = grid.getNode(tempRow, tempColumn);
                    bo = (node != null);
                    if (bo)
                    {
                        nodes.Add(node);
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// A tile that was never opened has no entry and reads as neither closed nor open;
        /// closeNode resets NODE_OPEN to 0.
        /// </summary>
        private Boolean isClosed(int row, int column)
        {

            if (!nodeList.ContainsKey(row))
            {
                return false;
            }

            if (!nodeList[row].ContainsKey(column))
            {
                return false;
            }

            if (nodeList[row][column].ContainsKey(NODE_CLOSE) && nodeList[row][column][NODE_CLOSE] == 1)
            {
                return true;
            }

            return false;
        }

        private Boolean isOpen(int row, int column)
        {

            if (!nodeList.ContainsKey(row))
            {
                return false;
            }

            if (!nodeList[row].ContainsKey(column))
            {
                return false;
            }

            if (nodeList[row][column].ContainsKey(NODE_OPEN) && nodeList[row][column][NODE_OPEN] == 1)
            {
                return true;
            }

            return false;
        }

        /*
		 * 重设工作数据
		 */

        private void reset()
        {
            this.openId = -1;
            this.openCount = 0;
            xList.Clear();
            yList.Clear();
            nodeList.Clear();
            fatherList.Clear();
            costList.Clear();
            scoreList.Clear();
            openList.Clear();
        }

        /*
		 * 关闭结点
		 */

        private void closeNode(int row, int column)
        {

            // Pops the heap root, which is what FindPath passes in; the id stays in the parallel
            // lists so fatherList still reaches it, and backNode sinks the entry moved to the
            // root.
            this.openCount--;
            nodeList[row][column][NODE_OPEN] = 0;
            nodeList[row][column][NODE_CLOSE] = 1;
            if (openCount <= 0)		// if nodelist empty, reset worker data.
            {
                openCount = 0;
                openList.Clear();
                return;
            }
            openList[0] = openList[openList.Count - 1];
            openList.RemoveAt(openList.Count - 1);
            backNode();
        }

        /// <summary>
        /// Sift-down from position 1: each round compares the entry with its children at 2·idx and
        /// 2·idx + 1 up to openCount and swaps it with a lower-scoring one until neither child is
        /// lower; scores 9, 4, 6 at positions 1 to 3 swap the 9 and the 4.
        /// </summary>
        private void backNode()
        {
            int idx = 1;
            while (true)
            {
                int idx2 = idx;
                int tempIdx2;
                int idx21 = idx2 << 1;
                if (idx21 <= this.openCount)
                {
                    if (getScore(idx) > getScore(idx21))
                    {
                        idx = idx21;
                    }
                    idx21 += 1;
                    if (idx21 <= this.openCount)
                    {
                        if (getScore(idx) > getScore(idx21))
                        {
                            idx = idx21;
                        }
                    }
                }

                if (idx2 == idx)
                {
                    break;
                }

                tempIdx2 = openList[idx2 - 1];
                openList[idx2 - 1] = openList[idx - 1];
                openList[idx - 1] = tempIdx2;
            }
        }

        /*
		 * 打开一个还没有的点
		 * @param row   所在行
		 * @param column所在列
		 * @param score 评分数值
		 * @param cost  移动成本
		 * @param fatherNode 父节点
		 */

        private void openNode(int row, int column, int score, int cost, int fatherNode)
        {

            // Appends x, y, father, score and cost at the new id so that the five lists stay equal
            // in length, gives the tile fresh flags, and lifts the id from heap position
            // openCount.
            this.openId++;
            this.openCount++;

            openList.Add(openId);
            xList.Add(column);
            yList.Add(row);

            if (!nodeList.ContainsKey(row))
            {
                nodeList.Add(row, new Dictionary<int, Dictionary<int, int>>());
            }
            nodeList[row][column] = new Dictionary<int, int>();
            nodeList[row][column][NODE_OPEN] = 1;
            nodeList[row][column][NODE_ID] = openId;

            fatherList.Add(fatherNode);
            scoreList.Add(score);
            costList.Add(cost); // 移动成本

            aheadNode(openCount);
        }

        /// <summary>
        /// Sift-up: while the entry scores lower than its parent at index / 2 (for example 5, then
        /// 2, then 1), the two swap; an equal score stops it.
        /// </summary>
        private void aheadNode(int index)
        {
            int tempIdx;
            int parIdx;
            int tempScore = getScore(index);
            while (index > 1)
            {
                parIdx = index >> 1;
                if (tempScore < getScore(parIdx))
                {
                    tempIdx = openList[index - 1];
                    openList[index - 1] = openList[parIdx - 1];
                    openList[parIdx - 1] = tempIdx;
                    index = parIdx;
                }
                else
                {
                    break;
                }
            }
        }

        private int getScore(int index)
        {
            return scoreList[openList[index - 1]];
        }

        /// <summary>
        /// Returns a random walkable tile from the nearest ring, up to ring 3 around (x, y), that
        /// has one; the centre is not tested, and null means all three rings are blocked.
        /// </summary>
        public Node getArround(int x, int y)
        {
            Vector2 pt = new Vector2(x, y);
            for (int i = 1; i <= 3; i++)
            {
                List<Node> nodes = getOutLine(pt, i);
                if (nodes.Count > 0)
                {
                    int rnd = UnityEngine.Random.Range(0, nodes.Count);
                    return nodes[rnd];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the tile at endPt if it is walkable, else the first tile found in the nearest
        /// ring within cycle that has one (lowest x, then lowest y), or null.
        /// </summary>
        public Node checkNode(Vector2 endPt, int cycle = int.MaxValue)
        {
            Node node = grid.getNode((int)endPt.x, (int)endPt.y);
            if (node != null)
            {
                return node;
            }
            for (int i = 1; i <= cycle; i++)
            {
                List<Node> nodes = getOutLine(endPt, i);
                if (nodes.Count > 0)
                {
                    return nodes[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the square of side 2·cycle + 1 around pt and keeps walkable tiles at an x or y
        /// distance of exactly cycle, which is its border; pt (5,5) with cycle 1 checks 4 to 6 and
        /// keeps up to eight tiles.
        /// </summary>
        private List<Node> getOutLine(Vector2 pt, int cycle = 1)
        {
            List<Node> nodes = new List<Node>();
            for (int j = (int)(pt.x - cycle); j <= pt.x + cycle; j++)
            {
                for (int k = (int)(pt.y - cycle); k <= pt.y + cycle; k++)
                {
                    Node node = grid.getNode(j, k);
                    if (node != null)
                    {
                        int dx = Math.Abs((int)(node.x - pt.x));
                        int dy = Math.Abs((int)(node.y - pt.y));
                        if (dx == cycle || dy == cycle)
                        {
                            nodes.Add(node);
                        }
                    }
                }
            }
            return nodes;
        }
    }
}
