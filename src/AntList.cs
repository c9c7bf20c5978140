/*
 * Simulates a swarm of ants, each a position and one of eight headings, that wander at random
 * inside a play rectangle and are removed when a player rectangle covers them. The constructor
 * scatters PlaidGame.numberOfAnts ants across the rectangle. Each call to haveAntsDoRandomMovement
 * turns or steps every ant once, reversing its heading at the border. checkForKilledAnts and
 * getPercentOfAntsLeft report on the shrinking list, and DrawAnts renders each ant as two points,
 * a white head and a black point one pixel along its heading offset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Plaid
{
    public class AntList
    {
        /// <summary>
        /// Live ants; entries are only removed, never added back, after construction.
        /// </summary>
        private List<Ant> antlist;
        /// <summary>
        /// Bounds used both for the starting positions and for the edge test during movement.
        /// </summary>
        private Rectangle areaOfPlay;

        public AntList(Rectangle areaOfPlay)
        {
            antlist = createAntList(areaOfPlay);
            this.areaOfPlay = areaOfPlay;
        }
        private static List<Ant> createAntList(Rectangle areaOfPlay)
        {
            List<Ant> antlist = new List<Ant>();
            Random initialPos = new Random();
            for (int i = 0; i < PlaidGame.numberOfAnts; i++)
            {
                // Random.Next excludes its upper bound, so x falls in X to X+Width-1 and y
                // likewise.
                int xPos = initialPos.Next(areaOfPlay.X, areaOfPlay.X + areaOfPlay.Width);
                int yPos = initialPos.Next(areaOfPlay.Y, areaOfPlay.Y + areaOfPlay.Height);
                // Heading 0 to 7, the eight compass steps that getTailPosition maps to offsets.
                int angle = initialPos.Next(8);
                Vector2 vectorHead = new Vector2(xPos, yPos);
                antlist.Add(new Ant(vectorHead, angle));
            }
            return antlist;
        }

        public void haveAntsDoRandomMovement()
        {
            foreach (Ant ant in antlist)
            {
                // Values 0 and 1 each have a one in four chance of turning; the other two values
                // give a one in two chance of stepping forward.
                int directionToMove = PlaidGame.rng.Next(4);
                if (directionToMove == 0)
                {
                    ant.angle++;
                    if (ant.angle >= 8)
                    {
                        // Wraps heading 8 back to 0 so the heading stays within 0 to 7.
                        ant.angle = ant.angle - 8;
                    }
                }
                else if (directionToMove == 1)
                {
                    ant.angle--;
                    if (ant.angle < 0)
                    { ant.angle = 7; }
                }
                else
                {
                    // Moves the head one pixel by the same offset that DrawAnts uses for the
                    // second point; a diagonal heading moves by one pixel on both axes.
                    ant.head = ant.head + getTailPosition(ant);
                    // Positions exactly on the left or top edge also count as outside. The ant is
                    // not moved back; it keeps the out-of-bounds position and its next forward
                    // step under the reversed heading brings it inward.
                    if (ant.head.X <= areaOfPlay.X || ant.head.X >= areaOfPlay.X + areaOfPlay.Width
                        || ant.head.Y <= areaOfPlay.Y || ant.head.Y >= areaOfPlay.Y + areaOfPlay.Height)
                    {
                        turnAntAround(ant);
                    }
                }
            }
        }
        private static void turnAntAround(Ant ant)
        {
            // Adding 4 gives the opposite heading, e.g. 6 (left) becomes 10, wrapped to 2 (right).
            ant.angle = ant.angle + 4;
            if (ant.angle >= 8)
            {
                ant.angle = ant.angle - 8;
            }
        }
        /// <summary>
        /// Plain mutable record; AntList changes head and angle directly.
        /// </summary>
        class Ant
        {
            public Vector2 head;
            public int angle;

            public Ant(Vector2 head, int angle)
            {
                this.head = head;
                this.angle = angle;
            }
        }
        /// <summary>
        /// Maps a heading to a unit offset, with y growing downward: 0 gives (0,1), 2 gives (1,0),
        /// 5 gives (-1,-1). A heading outside 0 to 7 would give (0,0).
        /// </summary>
        private static Vector2 getTailPosition(Ant ant)
        {
            int head_tail_x_offset = 0;
            int head_tail_y_offset = 0;
            if (ant.angle == 0)
            {
                head_tail_x_offset = 0;
                head_tail_y_offset = 1;
            }
            else if (ant.angle == 1)
            {
                head_tail_x_offset = 1;
                head_tail_y_offset = 1;
            }
            else if (ant.angle == 2)
            {
                head_tail_x_offset = 1;
                head_tail_y_offset = 0;
            }
            else if (ant.angle == 3)
            {
                head_tail_x_offset = 1;
                head_tail_y_offset = -1;
            }
            else if (ant.angle == 4)
            {
                head_tail_x_offset = 0;
                head_tail_y_offset = -1;
            }
            else if (ant.angle == 5)
            {
                head_tail_x_offset = -1;
                head_tail_y_offset = -1;
            }
            else if (ant.angle == 6)
            {
                head_tail_x_offset = -1;
                head_tail_y_offset = 0;
            }
            else if (ant.angle == 7)
            {

                head_tail_x_offset = -1;
                head_tail_y_offset = 1;
            }
            Vector2 tailPosition = new Vector2(head_tail_x_offset, head_tail_y_offset);
            return tailPosition;
        }
        /// <summary>
        /// Returns true if at least one ant was removed this call, letting the caller react once
        /// per frame.
        /// </summary>
        public Boolean checkForKilledAnts(Rectangle playerRectangle)
        {
            Boolean killedAnt = false;
            for (int i = 0; i < antlist.Count; i++)
            {
                // Each ant is treated as a 1x1 rectangle at its head truncated to whole pixels.
                if (playerRectangle.Intersects(new Rectangle((int)antlist[i].head.X, (int)antlist[i].head.Y, 1, 1)))
                {
                    antlist.Remove(antlist[i]);
                    // After removal the next ant shifts into index i, so stepping back keeps it
                    // from being skipped.
                    i--;
                    killedAnt = true;
                }
            }
            return killedAnt;
        }
        public double getPercentOfAntsLeft()
        {
            // Returns a fraction rather than a percentage: 250 ants left of 500 gives 0.5, rounded
            // to four decimals.
            return Math.Round(antlist.Count / (float)PlaidGame.numberOfAnts, 4);
        }
        public void DrawAnts(PrimitiveBatch primitiveBatch)
        {
            // A single point-list batch holds two vertices per ant.
            primitiveBatch.Begin(PrimitiveType.PointList);
            foreach (Ant ant in antlist)
            {
                primitiveBatch.AddVertex(ant.head, Color.White);
                primitiveBatch.AddVertex(ant.head + getTailPosition(ant), Color.Black);
            }
            primitiveBatch.End();
        }
    }
}
