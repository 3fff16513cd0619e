/// <summary>
/// Driving controls; RCC_MobileButtons stores the choice, Button by default.
/// </summary>
public enum eCONTROLS
{
    None,
    Steering,
    Button
}
