/*
 * Turns a press on this UI element into a jump request: one pointer is tracked per press, ignored
 * while the player is dead, and releasing that pointer on the element sets canJump and records how
 * far it moved, while dragging it off first cancels.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JumpButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private bool touched;
    private int pointerID;
    private Vector2 startPosition;
    private Vector2 deltaPosition;
    public Text deltaPositionText;
    public bool canJump;
    
    private void Awake()
    {
        touched = false;
    }

    void Start()
    {
        deltaPositionText.gameObject.SetActive(false);
        gameObject.SetActive(false);
        canJump = false;
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (!touched && !GameManager.instance.isDead)
        {
            touched = true;
            pointerID = data.pointerId;
            startPosition = data.position;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Releases from other pointers are ignored; canJump is cleared here only when the pointer
        // exits.
        if (data.pointerId == pointerID && touched == true)
        {
            canJump = true;

            touched = false;
            Vector2 position = data.position;
            deltaPosition = position - startPosition;
        } 
    }

    public void OnPointerExit(PointerEventData data)
    {
        if (data.pointerId == pointerID && touched == true)
        {
            touched = false;
            canJump = false;
        }
    }
}
