/// <summary>
/// A ship by its 1-based number; NoThing is no ship. The value is logged, not the name.
/// </summary>
public enum ShipType
{
    NoThing,
    Ship1,
    Ship2,
    Ship3,
    Ship4,
    Ship5,
    Ship6,
    Ship7,
    Ship8,
    Ship9,
    Ship10
}
