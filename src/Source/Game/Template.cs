/*
 * Base class holding the listing text and resource grid that subclass constructors fill in.
 */
namespace Game {
  class Template
  {
    public short[,] resources;

    public string listing;

    public Template() {}
  }
}
