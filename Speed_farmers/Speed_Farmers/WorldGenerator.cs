using Microsoft.Xna.Framework;
using Speed_Farmers.Regions;

namespace Speed_Farmers
{
    class WorldGenerator
    {
        /// <summary>
        /// Constructor has no effects.
        /// </summary>
        public WorldGenerator()
        {
        }
    }
}
