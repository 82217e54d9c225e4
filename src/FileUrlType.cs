/// <summary>
/// Where a history entry lives: a local file or a streamed http url.
/// </summary>
public enum FileUrlType
{
    Local,
    Http,
}
