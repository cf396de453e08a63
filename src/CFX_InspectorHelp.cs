/*
 * Holds inspector help text; its lock flag is cleared from the context menu.
 */
using UnityEngine;

public class CFX_InspectorHelp : MonoBehaviour
{
    public bool Locked;
    public string Title;
    public string HelpText;
    public int MsgType;

    [ContextMenu("Unlock editing")]
    void Unlock()
    {
        Locked = false;
    }
}
