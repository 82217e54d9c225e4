/// <summary>
/// Selection of a file or folder row; a folder with some of its files selected is PartSelected.
/// </summary>
public enum SelectState
{
    UnSelected = 0,
    PartSelected = 1,
    Selected = 2,
    UnSelect = UnSelected,
}
