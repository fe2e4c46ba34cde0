/*
 * Drags DragTransform up and down with the pointer while the primary button is held, then glides
 * and springs it back into the rest range y 0..9 after release. Every physics step turns the
 * vertical pointer motion into world units through the main camera and moves the transform against
 * it. After release the last delta serves as a velocity that decays each step; when it reaches
 * zero, a position outside 0..9 moves back 0.15 per step and snaps to the edge. isani locks out
 * new drags until that finishes, and the whole update is skipped while GameManager.Self.candrag is
 * false.
 */
using UnityEngine;
using DG.Tweening;

public class DragManagerOne : MonoBehaviour
{
    public Transform DragTransform;
    /// <summary>
    /// Set on the first held step and cleared only when the settle completes, keeping the release
    /// branch active through the glide.
    /// </summary>
    private bool isDrag;
    /// <summary>
    /// True from release until the settle ends; pointer input is ignored meanwhile.
    /// </summary>
    private bool isani;
    /// <summary>
    /// World y delta of the latest sample, reused after release as the glide velocity.
    /// </summary>
    private float offesty;
    /// <summary>
    /// Screen position of the last applied sample; zero stands for none, so the next held step only
    /// stores a position.
    /// </summary>
    private Vector3 LastMousePos = Vector3.zero;
    private int DragDivisor = 1;


    // Use this for initialization
    public void Start()
    {
        DragTransform.position = Vector3.zero;
    }

    public void FixedUpdate()
    {
        if (!GameManager.Self.candrag)
        {
            return;
        }

        if (!isani)
        {
            if (Input.GetMouseButton(0))
            {
                if (!isDrag)
                {

                    // Starting a new press forgets the previous sample, so the first held step
                    // does not move the view.
                    LastMousePos = Vector3.zero;
                }
                isDrag = true;

                if (LastMousePos == Vector3.zero)
                {
                    Vector3 NowMousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
                    LastMousePos = NowMousePos;
                }
                else
                {

                    Vector3 NowMousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);

                    Vector3 WorldLastMousePos = Camera.main.ScreenToWorldPoint(LastMousePos);
                    Vector3 WorldNowMousePos = Camera.main.ScreenToWorldPoint(NowMousePos);
                    offesty = WorldNowMousePos.y - WorldLastMousePos.y;

                    // DragDivisor is 1, so this division leaves the delta unchanged.
                    offesty = offesty / DragDivisor;

                    if (offesty > 0.005f || offesty < -0.005f)
                    {
                        // Dragging may overshoot the rest range 0..9 by up to 1.5 units on each
                        // side: a step that would end beyond that is dropped, so the view can
                        // still be dragged back.
                        if (DragTransform.position.y - offesty < 10.5f)
                        {
                            if (DragTransform.position.y - offesty > -1.5f)
                            {
                                DragTransform.position = new Vector3(DragTransform.position.x, DragTransform.position.y - offesty);
                            }
                        }
                        // Only advanced after a move past the threshold, so small motions add up
                        // over steps until they exceed 0.005 world units.
                        LastMousePos = NowMousePos;
                    }
                }
            }
        }

        // Keeping the button down during a glide pauses it: isani skips the input block and this
        // one needs the button released.
        if (!Input.GetMouseButton(0))
        {
            if (isDrag)
            {
                isani = true;
                if (offesty != 0)
                {
                    // Each step divides the velocity by 1.1; 0.1 drops below 0.02 after 17 steps.
                    offesty = offesty / 1.1f;

                    if (Mathf.Abs(offesty) < 0.02f)
                    {
                        offesty = 0;
                    }
                    else
                    {
                        // Gliding halts at the rest edges rather than pushing further out.
                        if (DragTransform.position.y < 0 || DragTransform.position.y > 9)
                        {
                            offesty = 0;
                        }
                        else
                        {
                            DragTransform.position = new Vector3(DragTransform.position.x, DragTransform.position.y - offesty);
                        }

                    }
                }
                else
                {
                    // From y = -1.0, seven steps of 0.15 give 0.05, which snaps to 0; x and z also
                    // become 0.
                    if (DragTransform.position.y < 0)
                    {
                        DragTransform.position = new Vector3(0, DragTransform.position.y + 0.15f, 0);
                        if (DragTransform.position.y >= 0)
                        {
                            DragTransform.position = new Vector3(0, 0, 0);
                            isDrag = false;
                            isani = false;
                        }
                    }
                    else if (DragTransform.position.y > 9)
                    {
                        DragTransform.position = new Vector3(0, DragTransform.position.y - 0.15f, 0);
                        if (DragTransform.position.y <= 9)
                        {
                            DragTransform.position = new Vector3(0, 9, 0);
                            isDrag = false;
                            isani = false;
                        }
                    }
                    else
                    {
                        // Inside 0..9 already, so the settle finishes and dragging is possible
                        // again.
                        isDrag = false;
                        isani = false;
                    }
                }

            }
        }
    }
}
