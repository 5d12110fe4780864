/*
 * Tracks which map tiles can be walked: a tile counts when its map value has the low bit set and
 * it has not been blocked at run time through setApplicationCheck. getNode folds the bounds test
 * and both checks into one null test.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.utils.Tile
{
    public class Grid
    {
        public static double STRAIGHT_COST = 1.0;
        public static double DIAG_COST = System.Math.Sqrt(2);

        private Node startNode;
        private Node endNode;
        public  int tileRow;
        public  int tileCol;
        private int type;

        protected Node[,] nodes;
        protected bool[,] applicationCheck;
	
	    public Grid(MapDataVo vo)
	    {
	        this.tileRow = vo.tileRow;
	        this.tileCol = vo.tileCol;
	        // Both arrays are indexed [x, y], while vo.tiles is read as [y, x].
	        this.nodes = new Node[this.tileCol,this.tileRow];
	        this.applicationCheck = new bool[this.tileCol, this.tileRow];
		    for(int j = 0; j < vo.tileCol; j ++)
		    {
			    for(int k = 0; k < vo.tileRow; k ++)
			    {
				    if((vo.tiles[k,j] & 1) == 1) 
				    {
					    this.nodes[j, k] = new Node(j, k);
				    }
			    }
		    }
	    }

        /// <summary>
        /// true 表示不能通行
        /// </summary>
        public void setApplicationCheck(int x,int y,bool value)
        {
            if (x >= 0 && x < tileCol && y>=0 && y < tileRow)
            {
                applicationCheck[x,y] = value;
            }
        }

        public Node getNode(int x, int y)
        {
            // Coordinates outside the grid give null, the same as a blocked tile.
            if (x >= 0 && x < tileCol && y >= 0 && y < tileRow)
            {
                if(applicationCheck[x,y])
                {
                    return null;
                }
                return nodes[x,y];
            }
            return null;
        }
    }
}
