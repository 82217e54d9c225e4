using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a storage path and a reference to the file list manager; it has no behaviour of its own.
/// </summary>
public class FileFolder : MonoBehaviour
{
    private string storagePath;
    private FileListManager fileListManager;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
