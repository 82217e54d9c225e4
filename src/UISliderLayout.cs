/// <summary>
/// Layout of a slider; no value is read by the scripts.
/// </summary>
public enum UISliderLayout
{
}
