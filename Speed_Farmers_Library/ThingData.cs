/*
 * Holds a byte ID and a whole-number X and Y position, which the parameterless constructor leaves
 * at zero.
 */
namespace Speed_Farmers_Library
{
    public class ThingData
    {
        public byte ID { get; set; }
        public int XPosition { get; set; }
        public int YPosition { get; set; }

        public ThingData(byte ID, int XPosition, int YPosition)
        {
            this.ID = ID;
            this.XPosition = XPosition;
            this.YPosition = YPosition;
        }

        public ThingData()
        {
        }
    }
}
