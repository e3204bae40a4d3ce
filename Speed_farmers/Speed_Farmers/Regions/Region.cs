using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Speed_Farmers.Database;
using Speed_Farmers.Objects;

namespace Speed_Farmers.Regions
{
    [Serializable]
    public class Region
    {
        public static readonly int regionSize = 32; //How many tiles in one dimension and region has
        private static readonly Random random = new Random();

        public Tile[] Tiles { get; set; }
        public List<Item> Items { get; set; }
        /// <summary>
        /// Uses the frame width for both axes of the region.
        /// </summary>
        public static int RealRegionSize { get { return regionSize * GameObject.framesize.X; } } //How many sizes takes one region in the world (in game units)
        public Vector2 Position { get; set; }

        public Region(Vector2 position)
        {
            // Regions must sit on a grid of RealRegionSize so they tile without overlap. With a
            // frame width of 16, RealRegionSize is 512, so (512, -1024) is accepted and (100, 0)
            // throws.
            if (position.X % RealRegionSize != 0 || position.Y % RealRegionSize != 0)
                throw new ArgumentException($"The given position {{ {position.X}, {position.Y} }} is not valid for a region.", nameof(position));

            Position = position;
            Tiles = new Tile[regionSize * regionSize];
            Items = new List<Item>();
        }

        public void Fill()
        {
            // Tiles are row-major: index i is column i % regionSize and row i / regionSize. For
            // example, i = 33 is column 1, row 1.
            for (int i = 0; i < regionSize * regionSize; i++) //place tiles for every coordinate in the region
            {
                // Next(0, 2) yields only 0 or 1, so every slot gets a tile and none stays null.
                switch (random.Next(0, 2))
                {
                    case 0: //places grass
                        Tiles[i] = new Tile(ObjectDatabase.GRASS, new Vector2(Position.X + GameObject.framesize.X * (i % regionSize), Position.Y + GameObject.framesize.Y * (int)Math.Floor((float)i / regionSize))); //First part is X Coordinate, second one is Y
                        break;
                    case 1: //places field
                        Tiles[i] = new Tile(ObjectDatabase.FIELD, new Vector2(Position.X + GameObject.framesize.X * (i % regionSize), Position.Y + GameObject.framesize.Y * (int)Math.Floor((float)i / regionSize)));
                        break;
                }
            }
        }
    }
}
