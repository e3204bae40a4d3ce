/*
 * Plain holder for two public strings, stoneSpawn and dirtSpawn, with no behavior.
 */
namespace Speed_farmers {
    class Shared {
        public string stoneSpawn;
        public string dirtSpawn;
    }
}
