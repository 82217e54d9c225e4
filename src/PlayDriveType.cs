/// <summary>
/// The engine that plays the current video. AVPro and Normal name the AVPro engine too.
/// </summary>
public enum PlayDriveType
{
    AVPRO,
    UMP,
    AVPro = AVPRO,
    Normal = AVPRO,
}
