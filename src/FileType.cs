/// <summary>
/// Kind of a storage entry. The number is stored in HistroyPlayList.json and indexes the type
/// labels and icons, so the order is fixed.
/// </summary>
public enum FileType
{
    Disk,
    Forder,
    MP4,
    AVI,
    MOV,
    WMV,
    ThreeGP,
    MPG,
    ASF,
    MKV,
    FLV,
    RMVB,
    RM,
    TS,
    WEBM,
    M2TS,
    None,
}
