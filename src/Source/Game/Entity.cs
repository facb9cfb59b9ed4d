/*
 * Stores an entity's name, x and z position and type byte, and converts it to and from a
 * comma-separated form. Serialise adds an "entity:" prefix and a trailing newline.
 */
using System;

namespace Game {
  class Entity
  {
    public byte type;

    public short x;
    public short z;

    public string name;

    public Entity(
      string name,
      short x,
      short z,
      byte type)
    {
      this.name = name;

      this.x = x;
      this.z = z;

      this.type = type;
    }

    public Entity(string serialisedEntity) {
      string[] splitEntity = serialisedEntity.Split(',');

      // The string constructor reads fields by position: name, x, z, type. If there are too few
      // fields, fields assigned before the error keep their values and the rest stay at their
      // defaults. For example, "tree,3" gives name "tree", x 3, z 0 and type 0. Format errors are
      // not caught.
      try {
        name = splitEntity[0];

        x = Int16.Parse(splitEntity[1]);
        z = Int16.Parse(splitEntity[2]);

        type = Byte.Parse(splitEntity[3]);
      }
      catch (IndexOutOfRangeException) {}
    }

    public string Serialise() {
      string str =
        "entity:"+
        name+","+
        x.ToString()+","+
        z.ToString()+","+
        type.ToString()+"\n";

      return str;
    }
  }
}
