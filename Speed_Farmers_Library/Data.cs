/*
 * Lists the packet kinds as an int-backed enum numbered from zero in declaration order, so
 * reordering members changes their values.
 */
namespace Speed_Farmers_Library
{
    public static class Data
    {
        public enum PacketType : int
        {
            Login,
            Newplayer,
            PlayerPosition,
            AllPlayers,
            Position,
            HoldingItem,
            HoldingCrop,
            HoldingNull,
            Tile,
            Item,
            Crop
        }
    }
}
