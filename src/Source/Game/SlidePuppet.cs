/*
 * Holds an image with a float position and a velocity. The integer position arguments become
 * floats. The three-argument constructor sets the velocity to zero.
 */
namespace Game {
  class SlidePuppet {
    public short[,] image;

    public float x;
    public float y;

    public float vx;
    public float vy;

    public SlidePuppet(short[,] image, int x, int y) {
      Initialise(image,
        x, y,
        0.0f, 0.0f);
    }

    public SlidePuppet(short[,] image, int x, int y, float vx, float vy) {
      Initialise(image,
        x, y,
        vx, vy);
    }

    private void Initialise(short[,] image, int x, int y, float vx, float vy) {
      this.image = image;

      this.x = x;
      this.y = y;

      this.vx = vx;
      this.vy = vy;
    }
  }
}
