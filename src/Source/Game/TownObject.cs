/*
 * Holds an object type with integer x and y and a float z.
 */
namespace Game {
  class TownObject {
    public byte type;

    public int x;
    public int y;

    public float z;

    public TownObject(byte type, int x, int y, float z) {
      this.type = type;
      this.x = x;
      this.y = y;
      this.z = z;
    }
  }
}
