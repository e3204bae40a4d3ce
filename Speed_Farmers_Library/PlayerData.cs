/*
 * Holds one player's name, texture choice, byte ID and floating-point position, filled by the full
 * constructor or left at defaults by the empty one.
 */
namespace Speed_Farmers_Library
{
    public class PlayerData
    {
        public string Name { get; set; }
        public byte TextureType { get; set; }
        public byte ID { get; set; }
        public float XPosition { get; set; }
        public float YPosition { get; set; }
        /// <summary>
        /// Exposed as a limit for TextureType, though this class never checks against it.
        /// </summary>
        public static readonly int TextureTypeMax = 6;

        public PlayerData(string name, byte ID, byte textureType, float XPosition, float YPosition)
        {
            Name = name;
            this.ID = ID;
            TextureType = textureType;
            this.XPosition = XPosition;
            this.YPosition = YPosition;
        }

        public PlayerData()
        {
        }
    }
}
