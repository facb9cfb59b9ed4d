/*
 * Pairs a fade direction flag with a display duration.
 */
namespace Game {
  class Fade {
    public bool fadeDirection;
    public short displayFor;

    public Fade(bool fadeDirection, short displayFor) {
      this.fadeDirection = fadeDirection;
      this.displayFor = displayFor;
    }
  }
}
