/// <summary>
/// Selects which transform property an adjuster acts on: position, rotation or scale.
/// </summary>
public enum TransformProperties
{
	Position,
	Rotaition,
	Scale
}
