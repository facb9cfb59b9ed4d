/*
 * Extends Template with a result and a quantity. The constructor sets these and the inherited
 * listing and resources.
 */
namespace Game {
  class CraftingTemplate : Template
  {
    public short result;
    public short quantity;

    public CraftingTemplate(
      string listing,
      short result,
      short quantity,
      short[,] resources)
    {
      this.listing = listing;
      this.result = result;
      this.quantity = quantity;
      this.resources = resources;
    }
  }
}
