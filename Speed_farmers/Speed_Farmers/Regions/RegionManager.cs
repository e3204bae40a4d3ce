/*
 * Keeps the list of world regions that overlap the camera view. Each Update first drops regions
 * whose world rectangle, mapped through the camera transform, lies wholly off the back buffer. It
 * then adds a region for each grid cell in view that has none yet. A dropped region is written to
 * a binary file under Content/Saves/Test only when that file does not exist. A new region is read
 * from such a file if one is present, and otherwise filled with random tiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Speed_Farmers.Database;
using Speed_Farmers.Objects;
using Speed_Farmers.Startup;

namespace Speed_Farmers.Regions
{
    class RegionManager
    {
        public List<Region> Regions { get; private set; } 

        public RegionManager()
        {
            Regions = new List<Region>();
        }

        public void Update(Camera camera)
        {
            List<Region> regionsToDelete = FindUnneededRegions(camera); //Deletes regions outside camera field
            foreach (Region region in regionsToDelete)
            {
                UnloadRegion(region);
            }

            List<Vector2> regionPositionsToLoad = FindNeededRegions(camera); //Adds new regions in camera field
            foreach (Vector2 newRegionPosition in regionPositionsToLoad)
            {
                LoadRegion(newRegionPosition);
            }
        }

        private void LoadRegion(Vector2 position) //Loads a region
        {
            Region region;

            Vector2 regionPosition = GetRegionPosition(position);

            // The file name holds the region's grid index, which is the position divided by
            // RealRegionSize (32 tiles × 8 = 256 units). For example, position (512, -256) gives
            // r_(2,-1).region.
            string mainPath = $"Content/Saves/Test/r_({position.X / Region.RealRegionSize},{position.Y / Region.RealRegionSize}).region";

            if (File.Exists(mainPath)) //Load from file = if file already exists
            {
                BinaryReader reader = new BinaryReader(File.Open(mainPath, FileMode.Open));

                // The reads must mirror SaveRegion exactly: the region X and Y as floats, then for
                // each tile an ID byte followed by its X and Y floats. The Region constructor
                // throws if the stored position is not a multiple of 256.
                region = new Region(new Vector2(reader.ReadSingle(), reader.ReadSingle()));
                for (int i = 0; i < region.Tiles.Length; i++)
                {
                    region.Tiles[i] = new Tile(ObjectDatabase.FindObject(reader.ReadByte()), new Vector2(reader.ReadSingle(), reader.ReadSingle())); //Loads a tile
                }

                reader.Close();
            }
            else //Generates a new region as no file exists yet
            {
                region = new Region(regionPosition);
                region.Fill(); //Fills random tiles
            }

            Regions.Add(region);
        }

        private void UnloadRegion(Region region)
        {
            Regions.Remove(region);

            // An existing file is left untouched, so a region's file keeps the tiles it had when
            // it was first unloaded.
            if (!File.Exists($"Content/Saves/Test/r_({region.Position.X / Region.RealRegionSize},{region.Position.Y / Region.RealRegionSize}).region")) //Only saves region when no file exists for it yet. (Sort of optimisation)
                SaveRegion(region);
        }

        private void SaveRegion(Region region)
        {
            BinaryWriter writer = new BinaryWriter(File.Create($"Content/Saves/Test/r_({region.Position.X / Region.RealRegionSize},{region.Position.Y / Region.RealRegionSize}).region"));
            writer.Write(region.Position.X);
            writer.Write(region.Position.Y);

            // Every slot holds a tile here, because Fill and the loader both set all 32 × 32
            // entries; a null slot would throw on tile.GameObj.
            foreach(Tile tile in region.Tiles)
            {
                writer.Write(tile.GameObj.ID);
                writer.Write(tile.Position.X);
                writer.Write(tile.Position.Y);
            }

            writer.Close();
        }

        private Vector2 GetRegionPosition(Vector2 position) //Returns region coordinates : world coordinates
        {
            Vector2 final;

            // Snaps down to the region grid, so negative positions move further negative. X = -10
            // gives floor(-10/256) = -1, which is -256; X = 300 gives 256.
            final.X = position.X % Region.RealRegionSize == 0 ? position.X : (int)Math.Floor(position.X / Region.RealRegionSize) * Region.RealRegionSize;
            final.Y = position.Y % Region.RealRegionSize == 0 ? position.Y : (int)Math.Floor(position.Y / Region.RealRegionSize) * Region.RealRegionSize;

            return final;
        }

        //Get Regions
        private List<Region> FindUnneededRegions(Camera camera)
        {
            // A region is unneeded when its screen-space top-left is at or past the right or
            // bottom edge, or its bottom-right corner is at or before the left or top edge.
            return Regions.FindAll(region => (Vector2.Transform(region.Position, camera.TransFormMatrix).X >= Assets.Graphics.PreferredBackBufferWidth || Vector2.Transform(region.Position + new Vector2(Region.RealRegionSize, Region.RealRegionSize), camera.TransFormMatrix).X <= 0 || Vector2.Transform(region.Position, camera.TransFormMatrix).Y >= Assets.Graphics.PreferredBackBufferHeight || Vector2.Transform(region.Position + new Vector2(Region.RealRegionSize, Region.RealRegionSize), camera.TransFormMatrix).Y <= 0));
        }

        private List<Vector2> FindNeededRegions(Camera camera)
        {
            List<Vector2> positions = new List<Vector2>();

            // Steps across the screen in cells one region wide at the current zoom. The two extra
            // columns and rows make sure partly visible regions at the right and bottom edges are
            // reached.
            for (int col = 0; col < (Assets.Graphics.PreferredBackBufferWidth / (Region.RealRegionSize * camera.Zoom)) + 2; col++) //Checks every region-size in x direction
            {
                for (int row = 0; row < (Assets.Graphics.PreferredBackBufferHeight / (Region.RealRegionSize * camera.Zoom)) + 2; row++) //Every region-size in y direction plus one for checking if south one is needed
                {
                    // Each screen-space cell corner is mapped back to world space with the
                    // inverted camera matrix, then snapped to the region grid.
                    Vector2 position = GetRegionPosition(Vector2.Transform(new Vector2(col * Region.RealRegionSize * camera.Zoom, row * Region.RealRegionSize * camera.Zoom), Matrix.Invert(camera.TransFormMatrix)));
                    Vector2 camPosition = Vector2.Transform(position, camera.TransFormMatrix);

                    if (!Regions.Any(region => region.Position == position) && camPosition.X < Assets.Graphics.PreferredBackBufferWidth && camPosition.Y < Assets.Graphics.PreferredBackBufferHeight) //Checks if none with the same position already exists. That the given is inside the camera field.
                        positions.Add(position);
                }
            }

            return positions;
        }
    }
}
