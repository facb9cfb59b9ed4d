/*
 * Stores a town's name, x/z coordinates and type, and converts it to and from comma-separated
 * text.
 */
using System;

namespace Game
{
 internal class Town
 {
 public byte type;
 public short x;
 public short z;
 public String name;
 public Town(String name, short x, short z, byte type)
 {
 this.name = name;
 this.x = x;
 this.z = z;
 this.type = type;
 }
 /// <summary>
 /// If there are fewer than four fields, the fields before the missing one are set and the rest
 /// keep their default values.
 /// </summary>
 public Town(String serialisedTown)
 {
 String[] parse = serialisedTown.Split(',');
 try
 {
 this.name = parse[0];
 this.x = short.Parse(parse[1]);
 this.z = short.Parse(parse[2]);
 this.type = byte.Parse(parse[3]);
 }
 catch (IndexOutOfRangeException)
 {
 }
 }
 public String Serialise()
 {
 // For example, Mill at 10,-4 with type 2 gives "town:Mill,10,-4,2" and a newline.
 String serialisation = "town:" + this.name + "," + this.x.ToString() + "," + this.z.ToString() + "," + this.type.ToString() + "\n";
 return serialisation;
 }
 }

}
