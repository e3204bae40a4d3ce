/*
 * Holds a fixed set of game objects with names, kinds and numeric IDs, and looks them up by ID;
 * Initialize must run first, since the list is null until then.
 */
using Speed_Farmers.Objects;
using System.Collections.Generic;

namespace Speed_Farmers.Database
{
    public static class ObjectDatabase
    {
        public static List<GameObject> database;
        public static readonly GameObject GRASS = new GameObject("Grass", ObjectType.TILE, 0);
        public static readonly GameObject FIELD = new GameObject("Field", ObjectType.TILE_SIDE_CONNECTION, 1);
        public static readonly GameObject DIRT = new GameObject("Dirt", ObjectType.TILE, 2);
        public static readonly GameObject TEST = new GameObject("Test", ObjectType.TILE_CONNECTION, 255);
        public static readonly GameObject WOOD = new GameObject("Wood", ObjectType.ITEM, 254);
        private static int lastID;
        private static GameObject lastObject;

        public static void Initialize()
        {
            database = new List<GameObject>()
            {GRASS, FIELD, DIRT, TEST, WOOD};
        }

        public static GameObject FindObject(int ID)
        {
            // Linear scan that returns the first object with a matching ID, or GameObject's
            // default value when none matches.
            return database.Find(delegate (GameObject x) { return x.ID == ID; });
        }
    }
}
