/*
 * A button handler that broadcasts the CloseAddFile event through VALREVIO_Events_Player when
 * clicked.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;

public class AddFileManager : MonoBehaviour
{
    public void OnClickCloseAddFile()
    {
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.CloseAddFile);
    }
}
