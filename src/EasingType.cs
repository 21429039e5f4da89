/// <summary>
/// Easing curves numbered 0 to 6, from Step through polynomial degrees up to Quintic.
/// </summary>
public enum EasingType {
	Step,
	Linear,
	Sine,
	Quadratic,
	Cubic,
	Quartic,
	Quintic
}
