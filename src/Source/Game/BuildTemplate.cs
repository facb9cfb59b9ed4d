/*
 * Extends Template with a ground tile and an on-tile value. The constructor sets these and the
 * inherited listing and resources.
 */
namespace Game {
  class BuildTemplate : Template
  {
    public short groundTile;
    public short onTile;

    public BuildTemplate(
      string listing,
      short groundTile,
      short onTile,
      short[,] resources)
    {
      this.listing = listing;
      this.groundTile = groundTile;
      this.onTile = onTile;
      this.resources = resources;
    }
  }
}
