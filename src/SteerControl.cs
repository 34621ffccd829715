/// <summary>
/// Lists the three steering modes, matching GameUI's switch buttons.
/// </summary>
public enum SteerControl
{
	Buttons,
	Acceleration,
	Wheel
}
