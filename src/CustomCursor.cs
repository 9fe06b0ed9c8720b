/*
 * Sets a texture cursor with its hotspot at the texture's center, and resets to the default cursor
 * when the pointer leaves this object.
 */
using UnityEngine;
 
public class CustomCursor : MonoBehaviour
{
    public Texture2D cursorTexture;
    public CursorMode cursorMode;
    private void Start()
    {
        Cursor.SetCursor(cursorTexture, new Vector2(cursorTexture.width / 2, cursorTexture.height / 2), cursorMode);
    }
 
    void OnMouseExit()
    {
        Cursor.SetCursor(null, Vector2.zero, cursorMode);
    }
}
