/*
 * Holds an avatar's name, three feature types and four colours, and writes them out as one
 * comma-separated line. There are two constructors: one takes numeric values directly, and the
 * other parses text with byte.Parse and short.Parse. Serialise puts the name first and then the
 * remaining fields in the same order as the constructor parameters. For example, "Ann" with values
 * 1 to 7 gives "Ann,1,2,3,4,5,6,7".
 */
namespace Game {
  class Avatar
  {
    public bool facingLeft;
    
    public byte hairType;
    public byte eyeType;
    public byte mouthType;

    public short skinColour;
    public short eyeColour;
    public short hairColour;
    public short mouthColour;
    
    public string name;

    public Avatar(
      string name,
      byte hairType,
      byte eyeType,
      byte mouthType,
      short skinColour,
      short eyeColour,
      short hairColour,
      short mouthColour
    ) {
      this.name = name;

      this.hairType = hairType;
      this.eyeType = eyeType;
      this.mouthType = mouthType;

      this.skinColour = skinColour;
      this.eyeColour = eyeColour;
      this.hairColour = hairColour;
      this.mouthColour = mouthColour;
    }

    public Avatar(
      string name,
      string hairType,
      string eyeType,
      string mouthType,
      string skinColour,
      string eyeColour,
      string hairColour,
      string mouthColour
    ) {
      this.name = name;

      // Parsing throws a FormatException for non-numeric text and an OverflowException for values
      // out of range. For example, "256" fails for the byte fields, and "40000" fails for the
      // short fields.
      this.hairType = byte.Parse(hairType);
      this.eyeType = byte.Parse(eyeType);
      this.mouthType = byte.Parse(mouthType);

      this.skinColour = short.Parse(skinColour);
      this.eyeColour = short.Parse(eyeColour);
      this.hairColour = short.Parse(hairColour);
      this.mouthColour = short.Parse(mouthColour);
    }

    public string Serialise() {
      return
        name                  + "," +
        hairType.ToString()   + "," +
        eyeType.ToString()    + "," +
        mouthType.ToString()  + "," +
        skinColour.ToString() + "," +
        eyeColour.ToString()  + "," +
        hairColour.ToString() + "," +
        mouthColour.ToString();
    }
  }
}
